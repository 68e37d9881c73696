/*
 * Runs both the menu scene and the game scene from one component, branching on
 * Application.loadedLevel. In scene 0 it plays the intro voice, counts the intro down and routes
 * Escape. In later scenes it takes the time limit and kill target from the "level" PlayerPref,
 * counts the timer down, starts that level's enemy group and camera cut, and ends the round on
 * time-out or empty health. Enemy scripts report hits through DecreasePlayerHp, which subtracts
 * only while the static Damaged flag is open, and ChkTarget counts kills and opens the
 * level-complete or game-complete screen. BtnAction routes every UI button by which named panel is
 * active, while PlayerPrefs and the static story flag carry progress across scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class gamecmanager : MonoBehaviour {
    public Text mymsg;
    public GameObject mymsgbox;
    /// <summary>
    /// Starts each scene load at its serialized value; ChkTarget raises it by one, and the win
    /// checks compare it for equality with each level's target.
    /// </summary>
    public int kill_count; //for keep track how much we kill
    public Text totalkill; //mentioning how much we should kill
    public int targettoKill;
    public float timeleft; // for Timer
    public Text timer;
    public GameObject player; // for detecting player
    public Slider PlayerHP;
    public float StartHP = 1.0f;
    /// <summary>
    /// Reset to StartHP in the game scene and copied into the PlayerHP slider on each hit; with the
    /// default of 1.0, a single 1.0 hit empties the bar.
    /// </summary>
    public float CurrentHP;
    /// <summary>
    /// Static, so every enemy script shares it: DecreasePlayerHp applies a hit only while it is
    /// true and then closes it, so a caller must set it to true before each hit it wants to land.
    /// </summary>
    public static bool Damaged;
    public GameObject playerblood;
    /// <summary>
    /// Entry i holds level i+1; Start activates only the entry for the saved level.
    /// </summary>
    public GameObject[] levels;//for activation levels
    public GameObject[] PlayerPos; //for changing postion of player
    public GameObject[] Menues; // for HUD disabling 
    public GameObject HUD;
    public GameObject joystick;
    public GameObject[] Spawn1Enemy;

    public Camera switchcam;
    public GameObject Camera2;
    /// <summary>
    /// Latch for CamSwitching: false at scene start and true from the first call on. Update calls
    /// CamSwitching every frame while a spawn condition holds, so this keeps the camera cut and
    /// music swap to once per load.
    /// </summary>
    public bool cam;
    public AudioClip clickSound;
    public AudioClip PlayerDie;
    public AudioClip animsound;
    public AudioClip EnemyDie;

    public GameObject Bgmusic;
    public GameObject Bgmusic2;

    //**********AnimationCam***********
    public GameObject ship1;
    public GameObject ship2;
    /// <summary>
    /// Intro countdown in seconds, decremented only in scene 0; when it reaches zero the menu
    /// replaces the intro unless story is already true.
    /// </summary>
    public float Anim_Time = 53.0f;
    /// <summary>
    /// Set by a loss and by Pause, and cleared by Resume and Start; while it is true the loss block
    /// cannot run again and DecreasePlayerHp ignores hits.
    /// </summary>
    public bool GameOver;

    //***********For Playing Male Voice***********
    public static bool story;
    public AudioClip Music1;
    public GameObject mainmusic;

    //**********for male Msg**********
    public GameObject SkipBtn;
    public GameObject MsgBox;
    // Use this for initialization
    void Start()
    {

        // Scene 0 is the menu; every other scene index takes the game branch.
        if (Application.loadedLevel == 0)
        {

            Debug.Log("story =" + story);
            // Until the intro has ended or been skipped, the intro voice starts now and
            // mainmusicplay brings the menu music in 29.7 seconds later.
            if (story == false)
            {
                mainmusic.SetActive(false);
                audio.PlayOneShot(Music1);
                mainmusicplay();
            }
            if (story == true)
            {
                // When story is already true, the player is returning from a level: the intro is
                // skipped, Menues[0] is shown, the other two panels are hidden, and the message
                // box and skip button are hidden too.
                LoadMenu(0);
                UnLoadMenu(1);
                UnLoadMenu(2);
                MsgBox.SetActive(false);
                SkipBtn.SetActive(false);
            }
        }
        else
        {
            // Resets the per-round flags, music, cut cameras and health; Damaged is static, so it
            // is reopened here so that the first hit of the round lands.
            cam = false;
            Damaged = true;
            GameOver = false;
            Bgmusic.SetActive(true);
            Bgmusic2.SetActive(false);
            Camera2.SetActive(false);
            ship1.SetActive(false);
            ship2.SetActive(false);
            switchcam.enabled = false;
            CurrentHP = StartHP;
            playerblood.SetActive(false); //for disabling player blood particle system
            //**********enable only selecting level*********
            for (int i = 0; i < levels.Length; i++)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved level no entry
                // matches and every level object stays inactive; level 3 activates levels[2] only.
                if (i == PlayerPrefs.GetInt("level") - 1)
                {
                    levels[i].SetActive(true);
                }
                else
                {
                    levels[i].SetActive(false);
                }
            }

            // Only scene 1 sets timings. Each level pairs a time limit with a kill target that
            // ChkTarget's thresholds must match: 60 s/2, 90 s/4, 90 s/6, 110 s/8, 130 s/10 and 100
            // s/12 kills.
            if (Application.loadedLevel == 1) {  // game scene cases
                //*******************settings for the level1*********************
                if (PlayerPrefs.GetInt("level") == 1)
                {
                    timeleft = 60; //for setting time of the level
                    targettoKill = 2; //for setting targets to kill
                    // Shows progress as kills/target, e.g. "0/2" at the start of level 1 with
                    // kill_count at 0.
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString(); //for Text indicating current target and target killed
                }
                //*******************settings for the level2*********************
                else if (PlayerPrefs.GetInt("level") == 2)
                {
                    timeleft = 90;
                    targettoKill = 4;
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
                }
                //*******************settings for the level3*********************
                else if (PlayerPrefs.GetInt("level") == 3)
                {
                    timeleft = 90;
                    targettoKill = 6;
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
                }
                //*******************settings for the level4*********************
                else if (PlayerPrefs.GetInt("level") == 4)
                {
                    timeleft = 110; 
                    targettoKill = 8; 
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString(); 
                }
                //*******************settings for the level5*********************
                else if (PlayerPrefs.GetInt("level") == 5)
                {
                    timeleft = 130; 
                    targettoKill = 10; 
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString(); 
                }
                //*******************settings for the level6*********************
                else if (PlayerPrefs.GetInt("level") == 6)
                {
                    timeleft = 100; 
                    targettoKill = 12;
                    totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString(); 
                }
            }

            if (Application.loadedLevel > 0) 
            {
                mymsg.text = string.Empty;
                // Clears the message text and removes its box five seconds after the level starts.
                Destroy(mymsgbox.gameObject, 5);
            }
        }
    }
	// Update is called once per frame 
	void Update () {
        #region On Load Scene
        //*************enabling male voice now***************************
        if (Application.loadedLevel == 0)
        {
            // Time.deltaTime is scaled, so a Time.timeScale of 0 pauses this countdown.
            Anim_Time -= Time.deltaTime;

            // Anim_Time starts at 53 seconds. Once it reaches zero, this block runs once, unless
            // the intro has already ended or been skipped.
            if (Anim_Time <= 0 && story == false)
            {
                
                // Setting story first stops this from repeating on later frames and makes later
                // visits to scene 0 skip the intro.
                story = true;
                MsgBox.SetActive(false);
                Debug.Log("destroy msgbox");
                LoadMainMenu();
            }
        }


        if (Application.loadedLevel == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // GameObject.Find returns only active objects, so this asks whether the level
                // selection panel is showing: if it is, Escape backs out to Menues[0]; if not, it
                // quits the app.
                if (GameObject.Find("LevelSlection"))
                {
                    LoadMenu(0); // for loading HUD
                    UnLoadMenu(1); //for unloading CAM
                }
                else
                {
                    Application.Quit();
                }
               
            
            }
            // Everything after this point is game-scene logic, so the menu scene stops here.
            return;
        }
        #endregion
        #region For Game Scene
        // Because deltaTime is scaled, the timer stops whenever timeScale is 0, as it is on pause,
        // loss and level complete.
        timeleft -= Time.deltaTime;// for getting time right
        // Splits the seconds for display: 75.4 gives minutes 1 and seconds floor(75.4 - 60) = 15,
        // which is shown as "01:15".
        float minutes=Mathf.Floor(timeleft/60);
        float seconds=Mathf.Floor(timeleft-minutes * 60);
        timer.text=string.Format("{00:00}:{01:00}",minutes,seconds); // for showing time right
         
    
        //******************enabling enemy spawn level wise******************      
        if (PlayerPrefs.GetInt("level") == 1 && timeleft <= 30 - 3 && kill_count != 2) { 
            Spawn1Enemy[0].SetActive(true);
            CamSwitching();
        }
        else if (PlayerPrefs.GetInt("level") == 2 && timeleft <= 60 && kill_count != 4) { 
            Spawn1Enemy[1].SetActive(true); 
            ship1.SetActive(true); 
            CamSwitching();
        }
        else if (PlayerPrefs.GetInt("level") == 3 && timeleft <= 60 - 5 && kill_count != 6) {
            Spawn1Enemy[2].SetActive(true);
            ship1.SetActive(true); 
            ship2.SetActive(true); 
            CamSwitching();
        }
        else if (PlayerPrefs.GetInt("level") == 4 && timeleft <= 60 - 5 && kill_count != 8) {
            Spawn1Enemy[3].SetActive(true);
            ship1.SetActive(true); 
            ship2.SetActive(true); 
            CamSwitching();
        }
        else if (PlayerPrefs.GetInt("level") == 5 && timeleft <= 60 - 10 && kill_count != 10) {
            Spawn1Enemy[4].SetActive(true);
            ship1.SetActive(true); 
            ship2.SetActive(true); 
            CamSwitching();
        }
        else if (PlayerPrefs.GetInt("level") == 6 && timeleft <= 60 - 10 && kill_count != 12) {
            Spawn1Enemy[5].SetActive(true);
            ship1.SetActive(true); 
            ship2.SetActive(true); 
            CamSwitching();
        }

        //*******************Lost This Level***********************************
        if (timeleft <= 0 || PlayerHP.value <= 0)
        {
            // A loss needs time-out or an empty slider while the kill target is unmet; a kill
            // count exactly equal to the target blocks this branch even at zero time.
            if (targettoKill != kill_count)
            {
                // GameOver keeps the loss sequence to a single run; after it, timeScale 0 also
                // stops the timer.
                if (!GameOver)
                {
                    GameOver = true;
                    minutes = 0;
                    seconds = 0;
                    audio.PlayOneShot(PlayerDie);
                    timer.text = string.Format("{00:00}:{01:00}", minutes, seconds); // for showing time right
                    totalkill.text = "00";
                    Bgmusic2.SetActive(false);
                    Bgmusic.SetActive(false);
                    // Shows Menues[1], then creates an object that carries the AdmobInterstitial
                    // component, added by its type name, and hides the controls before freezing
                    // time.
                    LoadMenu(1);
                    GameObject admob = new GameObject("Admobads");
                    admob.AddComponent("AdmobInterstitial");
                    Debug.Log("interstitialAD");
                    HUD.SetActive(false);
                    joystick.SetActive(false);
                    // Find needs an active object with exactly this name; SendMessage then calls
                    // its Zomm method.
                    GameObject.Find("!!!FPS Player").SendMessage("Zomm");
                    // Time.timeScale is global and outlives scene loads, which is why each button
                    // that leaves this state sets it back to 1.
                    Time.timeScale = 0;
                }
            }
        }
#endregion
    }
   
    /// <summary>
    /// SetActiveRecursively switches the panel and all of its children. In the game scene, Pause
    /// shows index 0, a loss shows 1, level complete shows 2 and game complete shows 3.
    /// </summary>
    void LoadMenu(int index) // for loading HUD
    {
        Menues[index].SetActiveRecursively(true);
    }

    void UnLoadMenu(int index)// for unloading HUD
    {
        Menues[index].SetActiveRecursively(false);
    }

    void click()
    {
        // GetInt returns 0 for an unset key, so clicks stay silent until "sound" has been saved as
        // 1.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            audio.PlayOneShot(clickSound);
        }
    }

    public void ChkTarget() // for increasing score and Spawning new enemy after getting destroyed
    {
        // Counts a kill only while some object tagged Flesh exists, and tells the first such
        // object found to attack the player.
        if(GameObject.FindWithTag("Flesh")){
            audio.PlayOneShot(EnemyDie);
            kill_count++;
            totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString(); // for keeping track of killed enemies
            GameObject.FindWithTag("Flesh").SendMessage("MoveTowardsPlayer");//for making Enemy to be angry when we shoot at him
        }
        //***********for spawning random enemy in the level*********************
        if (PlayerPrefs.GetInt("level") == 1)
        {
            // Each threshold equals the target set in Start. The equality test fires only on the
            // call that reaches it, so calls past the target start nothing.
            if (kill_count == 2)
            {
                StartCoroutine(ShowLevelComplete());
            }
        }
        else if (PlayerPrefs.GetInt("level") == 2)
        {
            if (kill_count == 4)
            {
                StartCoroutine(ShowLevelComplete());
            }
        }
        else if (PlayerPrefs.GetInt("level") == 3)
        {
            if (kill_count == 6)
            {
                StartCoroutine(ShowLevelComplete());
            }
        }
        else if (PlayerPrefs.GetInt("level") == 4)
        {
            if (kill_count == 8)
            {
                StartCoroutine(ShowLevelComplete());
            }
        }
        else if (PlayerPrefs.GetInt("level") == 5)
        {
            if (kill_count == 10)
            {
                StartCoroutine(ShowLevelComplete());
            }
        }
        else if (PlayerPrefs.GetInt("level") == 6)
        {
            if (kill_count == 12)
            {
                StartCoroutine(ShowGameComplete()); // the last level shows the game-complete screen
            }
        }
        
    }

    
    public void BtnAction(string name)// common function for handling buttons on any screen
    {
        // The blocks below are separate ifs, not else-ifs, so every block whose named panel is
        // active and whose name matches runs for the same call; the active panel decides what
        // shared names such as Main and Replay do.
        if (GameObject.Find("MainMenu")) // for code on menu screen
        {
            if (name == "play")
            {
                click();
                LoadMenu(1);
                UnLoadMenu(0);
                // Play sets timeScale back to 1, undoing a freeze carried over from a previous
                // scene.
                Time.timeScale = 1;
            }
            else if (name == "More") // For redirecting to Play store
            {
                click();
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
            }

            else if (name == "Rate")// For redirecting to Play store
            {
                click();
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.warship.battle.fury");
            }
        }
        //*************LevelSlection*************
        if (GameObject.Find("LevelSlection")) // level buttons are named by their number; level 1 is always open
        {
            int level;
            // The button name is read as a level number: level 3 opens only if _Level_Comp_3 is 1,
            // which LevelUnlock writes when level 2 is finished. A name that is not a number fails
            // the parse and is ignored here.
            if (int.TryParse(name, out level) && (level == 1 || PlayerPrefs.GetInt("_Level_Comp_" + level) == 1))
            {
                click();
                // The level is saved before the load because the game scene's Start reads "level"
                // to choose the timings and the active level object.
                PlayerPrefs.SetInt("level", level);
                Time.timeScale = 1;
                Application.LoadLevel("LoadingScene");
            }
        }
        if (name == "Pause")
        {
            click();
            HUD.SetActive(false);
            // Setting GameOver during a pause stops the loss check and makes DecreasePlayerHp
            // ignore hits until Resume clears it.
            GameOver = true;
            joystick.SetActive(false);
            GameObject admob = new GameObject("Admobads");
            admob.AddComponent("AdmobInterstitial");
            Bgmusic2.SetActive(false);
            Bgmusic.SetActive(false);
            LoadMenu(0);
            Time.timeScale = 0;
        }
        if (name == "Skip")
        {
            SkipBtn.SetActive(false);
            click();
            // Marks the intro as finished, so the Anim_Time countdown no longer switches menus and
            // later visits to scene 0 skip the intro.
            story = true;
            Debug.Log("story ="+story);
            MsgBox.SetActive(false);
            UnLoadMenu(2);
            LoadMenu(0);
            Time.timeScale = 1;
        }
       //*************PauseMenu***************
        if (GameObject.Find("PauseMenu"))
        {
            // Turns Bgmusic off for any button pressed while this panel is active; Replay and
            // Resume turn it back on.
            Bgmusic.SetActive(false);
            if (name == "Replay")
            {
                click();
                Bgmusic.SetActive(true);
                Bgmusic2.SetActive(true);
                Application.LoadLevel("LoadingScene");
                Time.timeScale = 1;
                WaittoShows();
            }
            else if (name == "Main")
            {
                click();
                // Main sets story before loading scene 0, so that scene's Start skips the intro.
                story = true;
                Application.LoadLevel(0);
                Debug.Log("story =" + story);
                Time.timeScale = 1;
            }
            else if (name == "Resume")
            {
                click();
                Bgmusic.SetActive(true);
                Bgmusic2.SetActive(true);
                Time.timeScale = 1;
                // Clearing GameOver turns the loss check and damage back on.
                GameOver = false;
                UnLoadMenu(0);
                HUD.SetActive(true);
                joystick.SetActive(true);
            }
        }
        //***********GameOver**********
        if (GameObject.Find("GameOver"))
        {
            Bgmusic.SetActive(false);
            Bgmusic2.SetActive(false);
            if (name == "Replay")
            {
                click();
                Bgmusic.SetActive(true);
                Application.LoadLevel("LoadingScene");
                Time.timeScale = 1;
                WaittoShows();
            }
            else if (name == "Main")
            {
                click();
                story = true;
                Application.LoadLevel(0);
                Time.timeScale = 1;
            }
        }

        //*************levelcompleted*************
        if (GameObject.Find("LevelComplete"))
        {
            Bgmusic.SetActive(false);
            Bgmusic2.SetActive(false);
            if (name == "Next")
            {
                click();
                Time.timeScale = 1;
                // Raises the saved level by one, e.g. from 2 to 3, before reloading through
                // LoadingScene.
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
                Application.LoadLevel("LoadingScene");
            }
            else if (name == "Main")
            {
                click();
                story = true;
                Application.LoadLevel(0);
                Time.timeScale = 1;
            }
            else if (name == "Replay")
            {
                click();
                Bgmusic.SetActive(true);
                Application.LoadLevel("LoadingScene");
                Time.timeScale=1;
                WaittoShows();
            }
        }
        //*************gamecomplete************
        if (GameObject.Find("GameComp"))
        {
            Bgmusic.SetActive(false);
            Bgmusic2.SetActive(false);
            if (name == "Rate")
            {
                click();
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.warship.battle.fury");
            }
            else if (name == "Main")
            {
                click();
                story = true;
                Application.LoadLevel(0);
                Time.timeScale = 1;
            }
            else if (name == "Replay")
            {
                click();
                Bgmusic.SetActive(true);
                Application.LoadLevel("LoadingScene");
                Time.timeScale = 1;
                WaittoShows();
            }
        }
    }
    //*********for decreasing player health on any enemy attack by its heath point***********
    public void DecreasePlayerHp(float amount)
    {
        // A paused or lost round takes no damage.
        if (GameOver) { return;}
        // Lands one hit only while the gate is open, then closes it either way: with CurrentHP at
        // 1.0 and amount 0.25 the slider drops to 0.75, and later calls change nothing until a
        // caller sets Damaged to true again.
        if (Damaged) {
            CurrentHP -= amount;
            // Update's loss check reads this slider, so a value of 0 here ends the round on the
            // next frame.
            PlayerHP.value =CurrentHP;
            BloodEfctWait();
        }
        Damaged = false;
        
    }
    public void BloodEfctWait(){
        StartCoroutine(BloodEffect());
    }
    //********For showing levelComplete Screen********
    IEnumerator ShowLevelComplete() 
    {
        // All of this runs as soon as StartCoroutine is called, because the coroutine's only yield
        // comes last.
        LoadMenu(2); // loading CAM
        GameObject admob = new GameObject("Admobads");
        admob.AddComponent("AdmobInterstitial");
        HUD.SetActive(false);
        joystick.SetActive(false);
        LevelUnlock(); // for unlocking the next level
        Time.timeScale = 0;
        Bgmusic.SetActive(false);
        Bgmusic2.SetActive(false);
        yield return new WaitForSeconds(2);
    }
    IEnumerator BloodEffect()
    {
        // Flashes the blood effect twice: 0.5 s on, 0.9 s off, 0.1 s on, then off, and the
        // coroutine ends 0.9 s later, 2.4 s in all.
        playerblood.SetActive(true);
        yield return new WaitForSeconds(.5f);
        playerblood.SetActive(false);
        yield return new WaitForSeconds(.9f);
        playerblood.SetActive(true);
        yield return new WaitForSeconds(.1f);
        playerblood.SetActive(false);
        yield return new WaitForSeconds(.9f);
    }
    
    void LevelUnlock() // for marking current completing to be completed
    {
        // Unlocks the level after the one just finished: finishing level 2 sets _Level_Comp_3 to
        // 1, the key that level selection checks.
        int nextLevel = PlayerPrefs.GetInt("level");
        nextLevel += 1;
        PlayerPrefs.SetInt("_Level_Comp_"+nextLevel, 1);
        Debug.Log(PlayerPrefs.GetInt("_Level_Comp"));
    }
     //*********reactivation of camera*********
    public void CamSwitching(){
        if (!cam){ 
            cam = true;
            StartCoroutine(CamSwitchings());
            // Swaps Bgmusic for Bgmusic2 as the cut starts.
            Bgmusic.SetActive(false);
            Bgmusic2.SetActive(true);
        }
        
    }
    //************functioning of switiching cam after gamestart*************
    IEnumerator CamSwitchings()
    {
        // Turns on the second camera and plays the cut sound for 6 seconds of scaled time, then
        // switches both off again; setting cam again keeps the latch closed, so the cut does not
        // repeat in this scene load.
        Camera2.SetActive(true);
        switchcam.enabled = true;
        audio.PlayOneShot(animsound);
        yield return new WaitForSeconds(6);
        cam = true;
        switchcam.enabled = false;
        Camera2.SetActive(false);
        
    }
    public void WaittoShows()
    {
       StartCoroutine(WaittoShow());
    }
    IEnumerator WaittoShow()
    {

        // Brings back the HUD and joystick after two seconds of scaled time.
        yield return new WaitForSeconds(2);
        HUD.SetActive(true);
        joystick.SetActive(true);

    }
    IEnumerator ShowGameComplete()
    {
        // Creates the ad object at once, but the final panel appears only after three seconds of
        // scaled time, and time freezes after that.
        GameObject admob = new GameObject("Admobads");
        admob.AddComponent("AdmobInterstitial");
        yield return new WaitForSeconds(3);
        LoadMenu(3);
        HUD.SetActive(false);
        joystick.SetActive(false);
        Bgmusic2.SetActive(false);
        Time.timeScale = 0;

    }
    public void mainmusicplay()
    {
        StartCoroutine(timetoplaysound());
    }
    IEnumerator timetoplaysound()
    {

        // Turns on the menu music 29.7 seconds after the intro voice starts.
        yield return new WaitForSeconds(29.7f);
        mainmusic.SetActive(true);
    }
    public void LoadMainMenu()
    {
        Debug.Log("time is over");
        // Hides Menues[2] and shows Menues[0], the same switch that Skip makes.
        UnLoadMenu(2);
        LoadMenu(0);
        SkipBtn.SetActive(false);
    }
}
