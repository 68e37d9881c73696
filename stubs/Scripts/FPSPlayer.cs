// Stand-in for the player script of the FPS package the game was built on (not in this repo):
// only what the game's scripts call.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100.0f;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
	}
}
