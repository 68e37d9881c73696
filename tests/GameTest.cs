// Runs the start's own scenes through the engine stand-in, acting as the start's commands do.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	/// <summary>
	/// PlayerPrefs, static fields and Time.timeScale survive scene loads, so each test resets them
	/// first. The assembly attribute keeps tests from running at once on this shared state.
	/// </summary>
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		gamecmanager.story = false;
		InputControl.isFire = false;
		Time.timeScale = 1;
		EngineHost.quit = false;
		EngineHost.records.Clear();
		Scenes.Register();
	}

	protected static void Load(int scene)
	{
		// The frame after building runs each new script's Start and then Update.
		EngineHost.LoadLevel(scene);
		Program.Frames(1);
	}

	protected static void Level(int level)
	{
		// The level is stored before the game scene loads, so the scene's scripts see it when they
		// start.
		PlayerPrefs.SetInt("level", level);
		Load(1);
	}

	/// <summary>
	/// Rounded to whole frames, for example 0.5 seconds is 25 frames of 0.02.
	/// </summary>
	protected static void Wait(float seconds) { Program.Frames((int)Math.Round(seconds / Program.FrameTime)); }

	/// <summary>Steps frames until the condition holds; false if it does not within the time.</summary>
	protected static bool WaitFor(Func<bool> condition, float seconds)
	{
		// The condition is checked after each frame, so a condition already true still costs one
		// frame.
		for (float t = 0; t < seconds; t += Program.FrameTime)
		{
			Program.Frames(1);
			if (condition()) return true;
		}
		return false;
	}

	protected static gamecmanager Manager { get { return GameObject.Find("Stats").GetComponent<gamecmanager>(); } }
	protected static InputControl PlayerInput { get { return GameObject.Find("!!!FPS Player").GetComponent<InputControl>(); } }
	protected static T Enemy<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static GameObject Part(Component enemy, string name)
	{
		foreach (Transform part in enemy.transform)
			if (part.gameObject.name == name) return part.gameObject;
		return null;
	}

	protected static string Playing(Component enemy) { return Part(enemy, "Model").animation.playing; }
	protected static bool Facing(Component enemy, Vector3 target)
	{
		Vector3 to = target - enemy.transform.position;
		// Both sides are unit vectors. A target at the enemy's own position divides by zero, the
		// distance is NaN and the result is false.
		return Vector3.Distance(enemy.transform.forward, to * (1 / to.magnitude)) < 0.01f;
	}

	/// <summary>
	/// Only objects active in the hierarchy count as shown.
	/// </summary>
	protected static bool Shows(string name) { return GameObject.Find(name); }
	protected static bool Recorded(string line) { return EngineHost.records.Contains(line); }

	protected static void Click(string name)
	{
		Manager.BtnAction(name);
		Program.Frames(1);
	}

	protected static void Escape()
	{
		EngineHost.Key(KeyCode.Escape);
		Program.Frames(1);
	}

	protected static void Kill(int count)
	{
		// Each kill gets its own frame, so the manager can react between kills.
		for (int i = 0; i < count; i++)
		{
			Manager.ChkTarget();
			Program.Frames(1);
		}
	}
}
