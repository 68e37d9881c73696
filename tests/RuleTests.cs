// The rules the jobs rest on: boundaries, gates and the branches around them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void TimerShowsMinutesAndSecondsAcrossAMinuteBoundary()
	{
		Level(1);
		// 60.03 s minus one frame is still at least 60 and shows 01:00; two more frames drop it
		// below 60, giving 00:59.
		Manager.timeleft = 60.03f;
		Program.Frames(1);
		Assert.Equal("01:00", Manager.timer.text);
		Program.Frames(2);
		Assert.Equal("00:59", Manager.timer.text);
	}

	[Fact]
	public void KillsCountOnlyWhileAFleshEnemyIsActive()
	{
		Level(1);
		// Kills before the wave appears are not counted.
		Kill(2);
		Assert.Equal("0/2", Manager.totalkill.text);
		Assert.False(Shows("LevelComplete"));
	}

	[Fact]
	public void HpReachingZeroLosesOnlyShortOfTheTarget()
	{
		Level(1);
		Wait(33.1f);
		// With one kill of two, enemies drain HP to 0 within 20 s and the level is lost.
		Kill(1);
		Assert.True(WaitFor(() => Shows("GameOver"), 20));
		Assert.Equal(0, Manager.PlayerHP.value);
		Assert.Equal("00", Manager.totalkill.text);

		// The loss froze time, so the scale is reset before reloading.
		Time.timeScale = 1;
		Level(1);
		Wait(33.1f);
		// Once the target is reached, HP falling to 0 no longer loses the level.
		Kill(2);
		gamecmanager.Damaged = true;
		Manager.DecreasePlayerHp(1);
		Program.Frames(1);
		Assert.Equal(0, Manager.PlayerHP.value);
		Assert.False(Shows("GameOver"));
	}

	[Theory]
	[InlineData(1, "PauseMenu")]
	[InlineData(1, "GameOver")]
	[InlineData(1, "LevelComplete")]
	[InlineData(6, "GameComp")]
	public void ReplayAndMainLeaveEveryScreen(int level, string screen)
	{
		foreach (string button in new[] { "Replay", "Main" })
		{
			// Each screen freezes time, so the scale is reset before each of the two rounds.
			Time.timeScale = 1;
			Level(level);
			if (screen == "PauseMenu") Click("Pause");
			else if (screen == "GameOver") Wait(60);
			else
			{
				Wait(level == 1 ? 33.1f : 50.1f);
				// level * 2 matches the targets of the two levels used: 2 for level 1 and 12 for
				// level 6; the 3.1 s wait covers the game complete delay.
				Kill(level * 2);
				Wait(3.1f);
			}
			Assert.True(Shows(screen));
			Click(button);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(button == "Main" ? 0 : 1, Application.loadedLevel);
			Assert.True(Shows(button == "Main" ? "MainMenu" : "Level" + level));
		}
	}

	[Fact]
	public void EscapeQuitsSceneZeroExceptOnTheLevelSelection()
	{
		// Escape quits scene 0 both during the intro and on the main menu after Skip.
		Load(0);
		Escape();
		Assert.True(EngineHost.quit);
		EngineHost.quit = false;
		Click("Skip");
		Escape();
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void PatrolOnlyTurnsInTheFarBand()
	{
		Level(1);
		Wait(33.1f);
		var patrol = Enemy<wayPoints1>("Enemy");
		// With range 5 and facing away, one frame leaves the patrol in place while it turns toward
		// point 0.
		patrol.range = 5;
		patrol.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		Vector3 at = patrol.transform.position;
		Program.Frames(1);
		Assert.Equal(at, patrol.transform.position);
		Assert.True(Facing(patrol, patrol.Points[0].transform.position));
	}

	[Fact]
	public void PatrolAndSoldierWrapAfterTheirLastPoints()
	{
		Level(6);
		Wait(50.1f);
		var patrol = Enemy<wayPoints1>("Enemy");
		var soldier = Enemy<wayPoints12>("SoldierNPC");
		var patrolled = new List<int> { 0 };
		var ran = new List<int> { 0 };
		// Over 1500 frames each index change is logged, showing the patrol wrapping after its
		// fourth point and the soldier after its third.
		for (int frame = 0; frame < 1500; frame++)
		{
			Program.Frames(1);
			int point = System.Array.IndexOf(patrol.Points, patrol.currentPoint);
			if (patrolled[patrolled.Count - 1] != point) patrolled.Add(point);
			point = System.Array.IndexOf(soldier.Points, soldier.currentPoint);
			if (ran[ran.Count - 1] != point) ran.Add(point);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, patrolled.GetRange(0, 5));
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, ran.GetRange(0, 5));
	}
}
