/*
 * Collects player input into public flags that other player components read, and that this
 * component never consumes itself. Update tests each touch against on-screen GUITexture buttons
 * and sets or clears fire, zoom, reload, jump and weapon-switch state. BtnInput and DisableInput
 * set and clear the same flags from named UI button events. Zomm forces zoom off while a menu or
 * end-of-level screen object is active. The static isFire flag is set by the Shoot event and is
 * not reset anywhere in this class.
 */
using UnityEngine;
using UnityEngine.UI; // Required for UI Components.

public class InputControl : MonoBehaviour {
	
	[HideInInspector]
	public float deadzone = 0.25f; // Joystick deadzone for 360 controllers.

	[HideInInspector]
	public bool fireHold;
	[HideInInspector]
	public bool reloadPress;
	[HideInInspector]
	public bool fireModePress;
	[HideInInspector]
	public bool jumpHold;
	[HideInInspector]
	public bool jumpPress;
	[HideInInspector]
	public bool crouchHold;
	[HideInInspector]
	public bool proneHold;
	[HideInInspector]
	public bool sprintHold;
	[HideInInspector]
	public bool zoomHold;
	[HideInInspector]
	public bool leanLeftHold;
	[HideInInspector]
	public bool leanRightHold;
	[HideInInspector]
	public bool useHold;
	[HideInInspector]
	public bool holsterPress;
	[HideInInspector]
	public bool dropPress;
	[HideInInspector]
	public bool bulletTimePress;
	[HideInInspector]
	public bool moveHold;
	[HideInInspector]
	public bool movePress;
	[HideInInspector]
	public bool throwHold;
	[HideInInspector]
	public bool helpPress;
	[HideInInspector]
	public bool pausePress;
	[HideInInspector]
	public bool restartHold;
	[HideInInspector]
	public bool exitHold;
	[HideInInspector]
	public bool selectNextPress;
	[HideInInspector]
	public bool selectPrevPress;
	[HideInInspector]
	public bool selectWeap1Press;
	[HideInInspector]
	public bool selectWeap2Press;
	[HideInInspector]
	public bool selectWeap3Press;
	[HideInInspector]
	public bool selectWeap4Press;
	[HideInInspector]
	public bool selectWeap5Press;
	[HideInInspector]
	public bool selectWeap6Press;
	[HideInInspector]
	public bool selectWeap7Press;
	[HideInInspector]
	public bool selectWeap8Press;
	[HideInInspector]
	public bool selectWeap9Press;
	[HideInInspector]
	public bool selectWeap0Press;
	[HideInInspector]
	public float mouseWheel;

	[HideInInspector]
	public bool leftHold;
	[HideInInspector]
	public bool rightHold;
	[HideInInspector]
	public bool forwardHold;
	[HideInInspector]
	public bool backHold;
	[HideInInspector]
	public float moveXButton;
	[HideInInspector]
	public float moveYButton;
	private Vector2 moveInput;
	private Vector2 lookInput;
	[HideInInspector]
	public float moveX, moveY;
	[HideInInspector]
	public float lookX, lookY;

	[HideInInspector]
	public bool xboxDpadLeftHold;
	[HideInInspector]
	public bool xboxDpadRightHold;
	[HideInInspector]
	public bool xboxDpadUpHold;
	[HideInInspector]
	public bool xboxDpadDownHold;
	[HideInInspector]
	public bool xboxDpadLeftPress;
	[HideInInspector]
	public bool xboxDpadRightPress;
	[HideInInspector]
	public bool xboxDpadUpPress;
	[HideInInspector]
	public bool xboxDpadDownPress;
	
	bool xbdpLstate;
	bool xbdpRstate;
	bool xbdpUstate;
	bool xbdpDstate;
	
	public GUITexture firebtn_GUI;
	public GUITexture zoombtn_GUI;
	public GUITexture switchbtn_GUI;
	public GUITexture reloadbtn_GUI;
	public GUITexture jumpbtn_GUI;
	public GUITexture weaponShop_GUI;

	// The fingers that pressed these buttons: only that finger's end releases the button.
	int fireFinger = -1;
	int zoomFinger = -1;
	int reloadFinger = -1;

	public static bool isFire = false;
	public gamecmanager gamecmanager;
	public GameObject weaponstore;

	void Start()
	{
		// Requires an active scene object named "Stats" that carries a gamecmanager component, or
		// this lookup fails at start.
		gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
	}

	void Update ()
	{
		if (Input.touchCount>0)
		{
			// Every touch is checked against every button separately, so several fingers can hold
			// different buttons in the same frame.
			foreach (Touch myTouch in Input.touches)
			{ 
					// Only a touch that begins over the button counts. Its fingerId is stored so
					// that only that finger lifting clears firing. For example, if finger 0 holds
					// fire and finger 1 taps zoom and lifts, fireHold stays true.
					if (myTouch.phase == TouchPhase.Began && firebtn_GUI.HitTest(myTouch.position))
					{
						fireHold = true; //enable shooting
						fireFinger = myTouch.fingerId;
					}
					else if (myTouch.phase == TouchPhase.Ended && myTouch.fingerId == fireFinger)
					{
						fireHold = false; //disable shooting
					}
					
					if (myTouch.phase == TouchPhase.Began && zoombtn_GUI.HitTest( myTouch.position))
					{
						zoomHold = true; //enable scoping
						zoomFinger = myTouch.fingerId;
					}
					else if (myTouch.phase == TouchPhase.Ended && myTouch.fingerId == zoomFinger)
					{
						zoomHold = false; //disable scoping
					}

					// A switch press is reported as a positive mouse-wheel value of 0.1. No finger
					// is stored, so the end of any touch resets it to 0.
					if (myTouch.phase == TouchPhase.Began && switchbtn_GUI.HitTest(myTouch.position))
					{
						mouseWheel = 0.1f; //enable change weapon
					}
					else if (myTouch.phase == TouchPhase.Ended)
					{
						mouseWheel = 0f;   //disable change weapon
					}

					// Despite its name, reloadPress stays true until the same finger lifts, just
					// like fireHold.
					if (myTouch.phase == TouchPhase.Began && reloadbtn_GUI.HitTest(myTouch.position))
					{
						reloadPress = true;
						reloadFinger = myTouch.fingerId;
					}
					else if (myTouch.phase == TouchPhase.Ended && myTouch.fingerId == reloadFinger)
					{
						reloadPress = false;
					}

					//jump
					if (myTouch.phase == TouchPhase.Began && jumpbtn_GUI.HitTest(myTouch.position))
					{
						jumpPress = true;
					}
					else if (myTouch.phase == TouchPhase.Ended)
					{
						jumpPress = false;
					}

					//if open weapon shop set isActive true
					if (myTouch.phase == TouchPhase.Began && weaponShop_GUI.HitTest(myTouch.position))
					{
						// Touching the shop button only activates the store object, and nothing in
						// this class deactivates it.
						weaponstore.SetActive(true);
					}
					else if (myTouch.phase == TouchPhase.Ended)
					{
						jumpPress = false;
					}
			}
		}
	}

	/// <summary>
	/// Names must match exactly and are case-sensitive, including the lowercase "reload". Any
	/// unmatched name changes nothing. Each name is expected to be paired with the same name in
	/// DisableInput.
	/// </summary>
	public void BtnInput(string name)
	{
		if (name == "Shoot")
		{
			fireHold = true;	//enable shooting
			// isFire is static, so it is shared by all instances, and DisableInput leaves it set.
			isFire = true;
		}
		else if (name == "Zoom")
		{
			zoomHold = true;	//enable scoping
		}
		else if (name == "Jump")
		{
			jumpPress = true;	//enable jump
		}
		else if (name == "reload")
		{
			reloadPress = true;
		}
		else if (name == "Switch")
		{
			mouseWheel = 0.1f;	  //enable change weapon
		}
	}

	/// <summary>
	/// Each branch clears only the flag that BtnInput set for the same name.
	/// </summary>
	public void DisableInput(string name)
	{
		if (name == "Shoot")
		{
			fireHold = false;	  //diable shooting
		}
		else if (name == "Zoom")
		{
			zoomHold = false;	  //disable scoping
		}

		else if (name == "reload")
		{
			reloadPress = false;
		}

		else if (name == "Jump")
		{
			jumpPress = false;	  //disable jumping
		}
		else if (name == "Switch")
		{
			mouseWheel = 0f;	   //disable Change weapon
		}
	}


	/// <summary>
	/// GameObject.Find returns only active objects, so zoom is cleared while any of the four named
	/// screens is showing and left alone otherwise.
	/// </summary>
	public void Zomm()
	{
		if (GameObject.Find("PauseMenu") || GameObject.Find("GameOver") || GameObject.Find("LevelComplete") || GameObject.Find("GameComp"))
		{
			if(zoomHold == true)
			{
				zoomHold = false;
			}
		}
	}

}
