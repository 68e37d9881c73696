// The start: does Unity's part for the game. It builds the scenes (Scenes.cs), starts at scene 0,
// runs the frames at a fixed frame time and takes typed commands, one a line, printing after each
// what a player would see. End of input ends the run.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float FrameTime = 0.02f;

	const string Usage = "commands: wait SECONDS | click NAME | press NAME | release NAME | touch X Y began|ended [FINGER] | escape"
		+ " | kill | hit AMOUNT | box enter|exit | retreat | pref KEY VALUE | show";

	public static void Main()
	{
		Scenes.Register();
		EngineHost.LoadLevel(0);
		Frames(1);
		Print();
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				if (!Run(words)) Console.WriteLine(Usage);
			}
			catch (FormatException)
			{
				Console.WriteLine(Usage);
			}
			catch (Exception e)
			{
				// As in Unity, a script's exception is logged and play goes on.
				Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
			}
			Print();
		}
	}

	/// <summary>Runs frames; when the last one loads a scene, one more runs so that the new scene has started.</summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineHost.quit; i++)
			if (EngineHost.Step(FrameTime) && i == count - 1) count++;
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
	static gamecmanager Manager { get { return GameObject.Find("Stats").GetComponent<gamecmanager>(); } }
	static GameObject Player { get { return GameObject.Find("!!!FPS Player"); } }

	/// <summary>Does one command: the engine's part, or the part of outside code not in this repo.</summary>
	static bool Run(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : null;
		GameObject flesh = GameObject.FindWithTag("Flesh");
		switch (words[0])
		{
			case "wait" when arg != null:
				Frames((int)Math.Round(Number(arg) / FrameTime));
				return true;
			case "show":
				Show();
				return true;
			case "pref" when words.Length == 3:
				PlayerPrefs.SetInt(arg, int.Parse(words[2]));
				return true;
			case "click" when arg != null:
				Manager.BtnAction(arg);
				break;
			case "press" when arg != null && Player:
				Player.GetComponent<InputControl>().BtnInput(arg);
				break;
			case "release" when arg != null && Player:
				Player.GetComponent<InputControl>().DisableInput(arg);
				break;
			case "touch" when words.Length == 4 && Enum.TryParse(words[3], true, out TouchPhase phase):
				EngineHost.Touch(new Vector2(Number(arg), Number(words[2])), phase);
				break;
			case "escape":
				EngineHost.Key(KeyCode.Escape);
				break;
			case "kill" when Application.loadedLevel == 1:
				// What the weapon code does when an enemy dies.
				Manager.ChkTarget();
				break;
			case "hit" when arg != null && GameObject.Find("LeanCollider"):
				// An enemy bullet on the lean collider.
				GameObject.Find("LeanCollider").SendMessage("ApplyDamage", Number(arg));
				break;
			case "box" when flesh && (arg == "enter" || arg == "exit"):
				// The physics engine's trigger call on the wayPoints1 enemy that meets the box.
				flesh.SendMessage(arg == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.FindWithTag("box").GetComponent<Collider>());
				break;
			case "retreat" when flesh:
				// The player leaves the enemy's area.
				flesh.SendMessage("DontMoveTowardsPlayer");
				break;
			default:
				return false;
		}
		Frames(1);
		return true;
	}

	static string Open(GameObject o) { return o.activeSelf ? "on" : "off"; }

	static void Print()
	{
		string open = string.Join(" ", Enumerable.Range(1, 6).Where(n => n == 1 || PlayerPrefs.GetInt("_Level_Comp_" + n) == 1));
		Console.Write("scene " + Application.loadedLevel + " | timeScale " + Time.timeScale + " | story " + gamecmanager.story
			+ " | level " + PlayerPrefs.GetInt("level") + " | open levels " + open);
		GameObject stats = GameObject.Find("Stats");
		if (Application.loadedLevel == 1 && stats)
		{
			var manager = stats.GetComponent<gamecmanager>();
			Console.Write(" | timer " + manager.timer.text + " | kills " + manager.totalkill.text + " | HP " + manager.PlayerHP.value.ToString("0.##", CultureInfo.InvariantCulture)
				+ " | player hit points " + Player.GetComponent<FPSPlayer>().hitPoints);
			var input = Player.GetComponent<InputControl>();
			Console.Write("\ninput: fire " + input.fireHold + ", zoom " + input.zoomHold + ", switch " + input.mouseWheel
				+ ", reload " + input.reloadPress + ", jump " + input.jumpPress + ", isFire " + InputControl.isFire);
		}
		var showing = EngineHost.sceneObjects.Where(o => o.transform.parent == null && o.activeSelf).Select(o => o.name);
		Console.WriteLine("\nshowing: " + string.Join(", ", showing));
		foreach (var record in EngineHost.records.GroupBy(r => r))
			Console.WriteLine("  " + record.Key + (record.Count() > 1 ? " (x" + record.Count() + ")" : ""));
		EngineHost.records.Clear();
	}

	/// <summary>The enemies of the active spawn group: place, parts and what their models play.</summary>
	static void Show()
	{
		foreach (GameObject group in EngineHost.sceneObjects.Where(o => o.name.StartsWith("Spawn") && o.activeSelf))
			foreach (Transform enemy in group.transform)
			{
				if (!enemy.GetComponent<MonoBehaviour>()) continue;
				Console.Write(enemy.gameObject.name + " at " + enemy.position + ":");
				foreach (Transform part in enemy)
				{
					Animation model = part.GetComponent<Animation>();
					ParticleEmitter spume = part.GetComponent<ParticleEmitter>();
					Console.Write(" " + part.gameObject.name + " " + (model ? model.playing : spume
						? "emission " + spume.minEmission + "-" + spume.maxEmission + ", " + spume.emitted + " emitted" : Open(part.gameObject)) + ";");
				}
				wayPoints1 patrol = enemy.GetComponent<wayPoints1>();
				wayPointsHeli heli = enemy.GetComponent<wayPointsHeli>();
				Console.WriteLine(patrol ? " normal " + patrol.normal + ", Attack " + patrol.Attack : heli ? " waithere " + heli.waithere : "");
			}
	}
}
