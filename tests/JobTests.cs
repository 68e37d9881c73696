// One test a job of shared/jobs.md.
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	/// <summary>
	/// Expected record when a store details page opens; J3 and J8 both check for it, so both Rate
	/// buttons must open the same page.
	/// </summary>
	const string StorePage = "url: https://play.google.com/store/apps/details?id=com.examplegames.warship.battle.fury";

	[Fact]
	public void J1_IntroPlaysTheStoryThenShowsTheMainMenu()
	{
		// With the story flag unset, scene 0 starts the intro, which shows the story, its message
		// box and the skip button and records Music1.
		Load(0);
		Assert.True(Shows("Story") && Shows("MsgBox") && Shows("SkipBtn"));
		Assert.True(Recorded("sound: Music1"));
		// The waits bracket each change: main music is absent at 29.6 s and present at 29.8 s.
		Wait(29.6f);
		Assert.False(Shows("mainmusic"));
		Wait(0.2f);
		Assert.True(Shows("mainmusic"));
		// Cumulative time is 29.8 + 23.1 = 52.9 s with the story flag still false, then 53.1 s
		// with it set, so the intro ends inside that 0.2 s window.
		Wait(23.1f);
		Assert.False(gamecmanager.story);
		Wait(0.2f);
		Assert.True(gamecmanager.story);
		Assert.False(Shows("Story") || Shows("MsgBox"));
		Assert.True(Shows("MainMenu"));
		Click("play");
		Assert.True(Shows("LevelSlection") && !Shows("MainMenu"));
	}

	[Fact]
	public void J2_SkipShowsTheMainMenuAndLaterVisitsSkipTheIntro()
	{
		Load(0);
		// Skip ends the intro at once and sets the story flag that later loads of scene 0 read.
		Click("Skip");
		Assert.True(gamecmanager.story);
		Assert.False(Shows("Story") || Shows("MsgBox") || Shows("SkipBtn"));
		Assert.True(Shows("MainMenu"));
		// Records are cleared so that the Music1 check below only sees the second load.
		EngineHost.records.Clear();
		Load(0);
		Assert.False(Shows("Story") || Shows("SkipBtn") || Recorded("sound: Music1"));
		Assert.True(Shows("MainMenu") && Shows("mainmusic"));
	}

	[Fact]
	public void J3_MainMenuOpensTheStoreAndTheLevelSelection()
	{
		// Setting the story flag before loading skips the intro, and the sound preference of 1
		// makes each button click record a sound.
		gamecmanager.story = true;
		PlayerPrefs.SetInt("sound", 1);
		Load(0);
		Click("More");
		Click("Rate");
		Assert.True(Recorded("url: https://play.google.com/store/apps/developer?id=Example+Games") && Recorded(StorePage));
		Click("play");
		Assert.True(Shows("LevelSlection") && !Shows("MainMenu"));
		// More, Rate and play each record one click sound, giving 3.
		Assert.Equal(3, EngineHost.records.FindAll(r => r == "sound: click").Count);
		// On the level selection, Escape goes back to the main menu instead of quitting.
		Escape();
		Assert.True(Shows("MainMenu") && !Shows("LevelSlection"));
		Assert.False(EngineHost.quit);
		// With the sound preference at 0, the same play button records no click sound.
		PlayerPrefs.SetInt("sound", 0);
		EngineHost.records.Clear();
		Click("play");
		Assert.DoesNotContain("sound: click", EngineHost.records);
	}

	[Fact]
	public void J4_LevelSelectionStartsOpenLevelsOnly()
	{
		gamecmanager.story = true;
		Load(0);
		Click("play");
		// Level 3 is still locked, so clicking it keeps scene 0 loaded and the selection open.
		Click("3");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shows("LevelSlection"));
		Click("1");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("0/2", Manager.totalkill.text);
		// Level 1 starts at 60 s, and one frame has already run, so the timer shows 00:59.
		Assert.Equal("00:59", Manager.timer.text);

		// Completing level 2 (wave at the 30 s mark, target 4) unlocks level 3, whose target is 6.
		Level(2);
		Wait(30.1f);
		Kill(4);
		Click("Main");
		Click("play");
		Click("3");
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal("0/6", Manager.totalkill.text);
	}

	[Fact]
	public void J5_LevelStartFollowsTheLevel()
	{
		// Each row holds a level's starting time in seconds and its kill target.
		int[,] settings = { { 60, 2 }, { 90, 4 }, { 90, 6 }, { 110, 8 }, { 130, 10 }, { 100, 12 } };
		for (int level = 1; level <= 6; level++)
		{
			Level(level);
			for (int other = 1; other <= 6; other++)
				Assert.Equal(other == level, Shows("Level" + other));
			// Level() has already run one frame, so time left is the start value minus one frame
			// time, for example 60 - FrameTime for level 1.
			Assert.Equal(settings[level - 1, 0] - Program.FrameTime, Manager.timeleft, 3);
			Assert.Equal("0/" + settings[level - 1, 1], Manager.totalkill.text);
		}
		// Level 6 is the last one loaded; its start message hides between 4.9 s and 5.1 s, and 100
		// - 5.1 = 94.9 s shows as 01:34.
		Wait(4.9f);
		Assert.True(Shows("MsgBox"));
		Wait(0.2f);
		Assert.False(Shows("MsgBox"));
		Assert.Equal("01:34", Manager.timer.text);
	}

	[Fact]
	public void J6_WaveAndCutInComeAtTheMark()
	{
		Level(3);
		// Level 3's wave arrives between 34.9 s and 35.1 s, together with the ship cut-in camera,
		// the second background music and the animation sound.
		Wait(34.9f);
		Assert.False(Shows("Spawn3") || Shows("ship1") || Shows("Camera2") || Shows("Bgmusic2"));
		Wait(0.2f);
		Assert.True(Shows("Spawn3") && Shows("ship1") && Shows("ship2") && Shows("Camera2") && Manager.switchcam.enabled);
		Assert.True(Shows("Bgmusic2") && !Shows("Bgmusic"));
		Assert.True(Recorded("sound: animsound"));
		// The cut-in camera and switch are off 6 s later and stay off 5 s after that.
		Wait(6);
		Assert.False(Shows("Camera2") || Manager.switchcam.enabled);
		Wait(5);
		Assert.False(Shows("Camera2"));
	}

	[Fact]
	public void J7_KillsReachingTheTargetCompleteTheLevel()
	{
		Level(1);
		// Level 1's first wave appears near the 33 s mark; kills before it do not count.
		Wait(33.1f);
		Kill(1);
		Assert.Equal("1/2", Manager.totalkill.text);
		// A kill also sets the patrolling enemy's Attack flag and records the death sound.
		Assert.True(Enemy<wayPoints1>("Enemy").Attack && Recorded("sound: EnemyDie"));
		Kill(1);
		Assert.True(Shows("LevelComplete"));
		Assert.False(Shows("HUD") || Shows("Joystick"));
		// Finishing level 1 stores the unlock key for level 2, and the completion screen freezes
		// time.
		Assert.Equal(1, PlayerPrefs.GetInt("_Level_Comp_2"));
		Assert.Equal(0, Time.timeScale);
		// Next loads level 2 with target 4 and puts time scale back to 1.
		Click("Next");
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal("0/4", Manager.totalkill.text);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void J8_FinishingLevelSixShowsGameComplete()
	{
		Level(6);
		// Level 6's wave comes at the 50 s mark, and its target is 12.
		Wait(50.1f);
		Kill(12);
		// The game complete screen comes with a delay: absent 2.8 s after the last kill, shown at
		// 3.1 s, and the level complete screen never appears.
		Wait(2.8f);
		Assert.False(Shows("GameComp") || Shows("LevelComplete"));
		Wait(0.3f);
		Assert.True(Shows("GameComp"));
		Assert.False(Shows("HUD") || Shows("Joystick"));
		Assert.Equal(0, Time.timeScale);
		Click("Rate");
		Assert.True(Recorded(StorePage));
	}

	[Fact]
	public void J9_TimeRunningOutLosesTheLevel()
	{
		Level(1);
		// Zoom is held before time runs out to check that losing clears it.
		PlayerInput.BtnInput("Zoom");
		// Level 1's 60 s run out between 59.9 s and 60.1 s.
		Wait(59.9f);
		Assert.False(Shows("GameOver"));
		Wait(0.2f);
		Assert.True(Shows("GameOver"));
		// On a loss the kill text is replaced by 00, and an interstitial request is logged.
		Assert.Equal("00", Manager.totalkill.text);
		Assert.True(Recorded("log: AdmobInterstitial: interstitial requested (stand-in, no ad shown)"));
		Assert.False(Shows("HUD") || Shows("Joystick") || PlayerInput.zoomHold);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void J10_PauseFreezesAndBlocksDamageUntilResume()
	{
		Level(1);
		Click("Pause");
		Assert.True(Shows("PauseMenu") && !Shows("HUD"));
		// Pausing sets time scale to 0, so a 1 s wait leaves time left unchanged.
		Assert.Equal(0, Time.timeScale);
		float left = Manager.timeleft;
		Wait(1);
		Assert.Equal(left, Manager.timeleft);
		// Damage while paused is ignored: HP stays at 1.
		Manager.DecreasePlayerHp(0.5f);
		Assert.Equal(1, Manager.PlayerHP.value);
		Click("Resume");
		Assert.False(Shows("PauseMenu"));
		Assert.True(Shows("HUD") && Shows("Joystick") && Shows("Bgmusic"));
		Assert.Equal(1, Time.timeScale);
		// After resume the same 0.5 hit lands, leaving 0.5.
		Manager.DecreasePlayerHp(0.5f);
		Assert.Equal(0.5f, Manager.PlayerHP.value, 3);
	}

	[Fact]
	public void J11_DamageGoesThroughTheGateAndFlashesBlood()
	{
		Level(1);
		// The first hit clears the Damaged gate, so the second is refused and HP is 0.75, not 0.5.
		Manager.DecreasePlayerHp(0.25f);
		Manager.DecreasePlayerHp(0.25f);
		Assert.Equal(0.75f, Manager.PlayerHP.value, 3);
		// Reopening the gate by hand lets the third hit through.
		gamecmanager.Damaged = true;
		Manager.DecreasePlayerHp(0.25f);
		Assert.Equal(0.5f, Manager.CurrentHP, 3);
		bool[] blood = new bool[5];
		// Samples fall at cumulative times 0.46, 0.54, 1.36, 1.44 and 1.54 s; blood shows at the
		// first and fourth only.
		float[] marks = { 0.46f, 0.08f, 0.82f, 0.08f, 0.1f };
		for (int i = 0; i < marks.Length; i++)
		{
			Wait(marks[i]);
			blood[i] = Shows("Blood");
		}
		Assert.Equal(new[] { true, false, false, true, false }, blood);
	}

	[Fact]
	public void J12_TouchesOnTheButtonsSetAndClearTheFlags()
	{
		Level(1);
		// Fingers 0 to 5 touch six screen points; between them they hold fire, zoom and reload,
		// press jump, step the weapon wheel and open the weapon store.
		float[,] buttons = { { 750, 100 }, { 750, 250 }, { 600, 100 }, { 600, 250 }, { 450, 100 }, { 100, 450 } };
		for (int i = 0; i < 6; i++)
			EngineHost.Touch(new Vector2(buttons[i, 0], buttons[i, 1]), TouchPhase.Began, i);
		Program.Frames(1);
		InputControl input = PlayerInput;
		Assert.True(input.fireHold && input.zoomHold && input.reloadPress && input.jumpPress && Shows("WeaponStore"));
		Assert.Equal(0.1f, input.mouseWheel);
		// An Ended touch on finger 6, which never began, still resets jump and the wheel but
		// leaves the held flags set.
		EngineHost.Touch(new Vector2(0, 0), TouchPhase.Ended, 6);
		Program.Frames(1);
		Assert.True(input.fireHold && input.zoomHold && input.reloadPress);
		Assert.False(input.jumpPress);
		Assert.Equal(0, input.mouseWheel);
		// Only ending fingers 0, 1 and 3 releases fire, zoom and reload.
		foreach (int finger in new[] { 0, 1, 3 })
			EngineHost.Touch(new Vector2(0, 0), TouchPhase.Ended, finger);
		Program.Frames(1);
		Assert.False(input.fireHold || input.zoomHold || input.reloadPress);
	}

	[Fact]
	public void J13_ButtonInputSetsAndClearsTheFlags()
	{
		Level(1);
		InputControl input = PlayerInput;
		// The same flags are driven by button names; Switch steps the wheel by 0.1 and Shoot also
		// sets the static isFire.
		string[] names = { "Shoot", "Zoom", "Jump", "reload", "Switch" };
		foreach (string name in names) input.BtnInput(name);
		Assert.True(input.fireHold && input.zoomHold && input.jumpPress && input.reloadPress && InputControl.isFire);
		Assert.Equal(0.1f, input.mouseWheel);
		foreach (string name in names) input.DisableInput(name);
		Assert.False(input.fireHold || input.zoomHold || input.jumpPress || input.reloadPress);
		Assert.Equal(0, input.mouseWheel);
	}

	[Fact]
	public void J14_ZoomDropsOnlyWhileAScreenShows()
	{
		Level(1);
		InputControl input = PlayerInput;
		input.BtnInput("Zoom");
		// Zomm keeps zoom while no screen shows; once the pause menu shows, it drops zoom.
		input.Zomm();
		Assert.True(input.zoomHold);
		Click("Pause");
		input.Zomm();
		Assert.False(input.zoomHold);
	}

	[Fact]
	public void J15_LeanColliderPassesDamageToThePlayer()
	{
		Level(1);
		// 12 damage sent to the lean collider leaves the player at 88 hit points.
		GameObject.Find("LeanCollider").SendMessage("ApplyDamage", 12f);
		Assert.Equal(88, GameObject.Find("!!!FPS Player").GetComponent<FPSPlayer>().hitPoints);
	}

	[Fact]
	public void J16_PatrollingEnemyTurnsOnThePlayerInTheBox()
	{
		Level(1);
		Wait(33.1f);
		var enemy = Enemy<wayPoints1>("Enemy");
		Vector3 point = enemy.Points[0].transform.position;
		// After 1 s the patrol is about 3 units closer to its first point and plays Combat_mode.
		float distance = Vector3.Distance(enemy.transform.position, point);
		Wait(1);
		Assert.Equal("Combat_mode", Playing(enemy));
		Assert.InRange(Vector3.Distance(enemy.transform.position, point), distance - 3.1f, distance - 2.9f);
		Collider box = GameObject.Find("Box").GetComponent<Collider>();
		// A trigger from Box turns only this enemy on the player: cannon on, facing the origin,
		// firing, and 0.05 HP off within 1 s. The other enemy, activated at the same time, stays
		// normal.
		enemy.gameObject.SendMessage("OnTriggerEnter", box);
		GameObject other = Manager.Spawn1Enemy[1];
		other.SetActive(true);
		Wait(1);
		Assert.True(Part(enemy, "Cannon").activeSelf && Facing(enemy, Vector3.zero));
		Assert.Equal("Fire_standing", Playing(enemy));
		Assert.Equal(0.95f, Manager.PlayerHP.value, 3);
		var patrolling = Part(other.transform, "Enemy").GetComponent<wayPoints1>();
		Assert.True(enemy.Attack && patrolling.normal && !patrolling.Attack);
		other.SetActive(false);
		// Leaving the box restores the animation, and DontMoveTowardsPlayer returns the enemy to
		// normal on the next frame with no further damage.
		enemy.gameObject.SendMessage("OnTriggerExit", box);
		Assert.Equal("Combat_mode", Playing(enemy));
		enemy.DontMoveTowardsPlayer();
		Program.Frames(1);
		Assert.True(enemy.normal && !enemy.Attack);
		Assert.Equal(0.95f, Manager.PlayerHP.value, 3);
	}

	[Fact]
	public void J17_SoldierFiresOnceOnEachArrivalThenRunsOn()
	{
		Level(1);
		Wait(33.1f);
		var soldier = Enemy<wayPoints12>("SoldierNPC");
		// On arrival the soldier fires standing at the origin, holds its place for 2.9 s and takes
		// 0.1 HP; by 3.1 s it runs on with the cannon off.
		Assert.True(WaitFor(() => Part(soldier, "Cannon").activeSelf, 5));
		Assert.Equal("Fire_standing", Playing(soldier));
		Assert.True(Facing(soldier, Vector3.zero));
		Vector3 at = soldier.transform.position;
		Wait(2.9f);
		Assert.Equal(at, soldier.transform.position);
		Assert.Equal(0.9f, Manager.PlayerHP.value, 3);
		Wait(0.2f);
		Assert.Equal("Run", Playing(soldier));
		Assert.False(Part(soldier, "Cannon").activeSelf);
		Assert.NotEqual(at, soldier.transform.position);
	}

	[Fact]
	public void J18_TankDrivesItsPointsAndWrapsFacingThePlayer()
	{
		Level(1);
		Wait(33.1f);
		var tank = Enemy<wayPoints2>("tank");
		// The tank reaches point 1, then wraps back to point 0 facing the origin.
		Assert.True(WaitFor(() => tank.currentPoint == tank.Points[1], 5));
		Assert.True(WaitFor(() => tank.currentPoint == tank.Points[0], 5));
		Assert.True(Facing(tank, Vector3.zero));
		ParticleEmitter spume = tank.engineSpume.particleEmitter;
		int emitted = spume.emitted;
		// Its engine spume emits exactly 3 particles each frame.
		Program.Frames(3);
		Assert.Equal(emitted + 3, spume.emitted);
		Assert.True(spume.minEmission == 3 && spume.maxEmission == 3);
	}

	[Fact]
	public void J19_ChaserRunsAtThePlayerThenFires()
	{
		Level(1);
		Wait(34);
		var chaser = Enemy<wayPoints3>("Chaser");
		Assert.Equal("Run", Playing(chaser));
		// The chaser runs, then fires once it is between 5 units and its stop distance from the
		// origin.
		Assert.True(WaitFor(() => Playing(chaser) == "Fire_standing", 15));
		Assert.InRange(Vector3.Distance(chaser.transform.position, Vector3.zero), 5, chaser.stop);
	}

	[Fact]
	public void J20_HeliDropsItsSoldierThenFliesOn()
	{
		Level(1);
		Wait(33.1f);
		var heli = Enemy<wayPointsHeli>("Heli");
		Assert.True(heli.cam1.activeSelf && !heli.Soldier.activeSelf);
		// When the soldier drops, the rope and second camera switch on a frame later.
		Assert.True(WaitFor(() => heli.Soldier.activeSelf, 10));
		Program.Frames(1);
		Assert.True(heli.Rope.activeSelf && heli.cam2.activeSelf && !heli.cam1.activeSelf);
		Vector3 drop = heli.transform.position;
		// The heli hovers: the first camera does not return within 4.8 s but does within the next
		// 0.4 s.
		Assert.False(WaitFor(() => heli.cam1.activeSelf, 4.8f));
		Assert.True(WaitFor(() => heli.cam1.activeSelf, 0.4f));
		Wait(1);
		Vector3 next = heli.Points[1].transform.position;
		// One second later it is 2.8 to 3.1 units closer to point 1, which it reaches with the
		// second camera on before wrapping to point 0.
		Assert.InRange(Vector3.Distance(heli.transform.position, next), Vector3.Distance(drop, next) - 3.1f, Vector3.Distance(drop, next) - 2.8f);
		Assert.True(WaitFor(() => heli.cam2.activeSelf && Vector3.Distance(heli.transform.position, next) <= heli.stop, 10));
		Assert.True(WaitFor(() => heli.currentPoint == heli.Points[0] && heli.cam1.activeSelf, 5.5f));
	}
}
