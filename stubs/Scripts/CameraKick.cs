// Stand-in for the camera script of the FPS package the game was built on (not in this repo):
// only the field the game's scripts read.
using UnityEngine;

public class CameraKick : MonoBehaviour {
	public GameObject playerObj;
}
