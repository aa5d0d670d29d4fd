// The host's part: starts the game at scene 0 on the engine stand-in and runs its frame loop, reading a
// player's commands from standard input, one a line, and printing what the player would see after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>An optional argument starts every level that many game seconds ahead, as the time traveller's futureTime.</summary>
	public static void Main(string[] args)
	{
		Start("game.prefs", args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0);
		Console.Write(Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Run(line.Trim()));
	}

	/// <summary>Loads scene 0 with the settings kept at that path, and runs its first frame.</summary>
	public static void Start(string prefsPath, float futureTime = 0)
	{
		Scenes.futureTime = futureTime;
		PlayerPrefs.path = prefsPath;
		PlayerPrefs.Reload();
		Scenes.Register();
		Engine.LoadLevel(Scenes.names[0]);
		Engine.Frame();
	}

	/// <summary>Runs one command, then frames for a tenth of a second (or the time waited), and tells what is seen.</summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ', 3);
		string rest = command.Length > words[0].Length ? command.Substring(words[0].Length + 1) : "";
		float seconds = 0.1f;
		try
		{
			switch (words[0])
			{
				case "Jump": case "Reset": Input.Press(words[0]); break;
				case "click": GUI.Click(rest); break;
				case "type": GUI.pendingText = rest; break;
				case "slide": GUI.pendingSliders[int.Parse(words[1])] = float.Parse(words[2], CultureInfo.InvariantCulture); break;
				case "wait": seconds = float.Parse(rest, CultureInfo.InvariantCulture); break;
				case "menu":
					if (!(GameObject.Find(words[1]) is GameObject target) || !Engine.RunMenuItem(target, words[2])) return "no such object or menu item\n";
					break;
				default:
					if (!Enum.TryParse(words[0], out KeyCode key)) return "unknown command: " + command + "\n";
					Input.Press(key);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return "unknown command: " + command + "\n"; }
		for (int frame = 0; frame < Math.Round(seconds / Engine.frameTime) && !Engine.quit; frame++)
		{
			Engine.Frame();
			// Frames run faster than real time; a web request is let finish before game time goes on.
			for (int waited = 0; WWW.pending > 0 && waited < 1100; waited++) System.Threading.Thread.Sleep(10);
		}
		return Show();
	}

	/// <summary>The scene, the GUI controls drawn, the visible texts, sounds played, URLs opened and, in a level, the ball's state.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder("== " + Engine.loadedLevel + (Engine.quit ? " (quit)" : "") + "\n");
		foreach (GUIControl c in GUI.controls) s.Append("  ").Append(c).Append('\n');
		foreach (string t in Engine.Texts()) s.Append("  text: ").Append(t).Append('\n');
		if (Engine.sounds.Count > 0) s.Append("  sounds: ").Append(string.Join(", ", Engine.sounds)).Append('\n');
		foreach (string u in Engine.openedUrls) s.Append("  opened: ").Append(u).Append('\n');
		Engine.sounds.Clear();
		Engine.openedUrls.Clear();
		GameObject player = GameObject.Find("Player");
		if (player != null)
		{
			PlayerStateScript state = player.GetComponent<PlayerStateScript>();
			s.Append(string.Format(CultureInfo.InvariantCulture, "  score {0} x{1}  white {2:0.00}  black {3:0.00}{7}  health {4}  ball {5} at {6}\n",
				GlobalScript.score, state.bonus, state.whiteEnergy, state.blackEnergy, state.health, state.colorStateScript.colorState, player.transform.position,
				state.whiteAlert || state.blackAlert ? "  ENERGY ALERT" : ""));
		}
		return s.ToString();
	}
}
