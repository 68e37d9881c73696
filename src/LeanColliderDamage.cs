/*
 * Passes damage taken by a leaning collider on to the player's FPSPlayer, which is found through
 * the main camera.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour {
	FPSPlayer FPSPlayerComponent;
	// Use this for initialization

	void Start(){
		FPSPlayerComponent =    Camera.main.GetComponent<CameraKick>().playerObj.GetComponent<FPSPlayer>();
	}


	public void ApplyDamage(float damage){
		FPSPlayerComponent.ApplyDamage(damage);
	}

}
