// Plays Unity's part: loads the scenes, runs the frames, feeds the gamepads from standard input.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	public static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene ("MainMenu");
		Engine.Frame ();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			Play (line, true);
			Console.WriteLine (Status ());
		}
	}

	// A line: a number of frames, then what the players do during them
	public static void Play (string line, bool realTime) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		Input.axes.Clear ();
		for (int i = 1; i < words.Length; i++) {
			string[] pair = words [i].Split ('=');
			if (pair [0] == "pads") {
				Input.joysticks = new string [int.Parse (pair [1])];
			} else if (pair [0] == "click") {
				Button button = GameObject.Find (pair [1]).GetComponent<Button> ();
				if (button.interactable)
					button.onClick.Invoke ();
			} else if (pair.Length == 2) {
				Input.axes [pair [0]] = float.Parse (pair [1], CultureInfo.InvariantCulture);
			} else {
				Input.buttonsDown.Add (pair [0]);
			}
		}
		Stopwatch clock = Stopwatch.StartNew ();
		for (int frame = 1; words.Length > 0 && frame <= int.Parse (words [0]) && !Application.hasQuit; frame++) {
			Engine.Frame ();
			if (realTime)
				Thread.Sleep (Math.Max (0, frame * 1000 / 60 - (int)clock.ElapsedMilliseconds));
		}
	}

	// The scene's name and the cells of the monster and of each minion
	public static string Status () {
		string status = SceneManager.GetActiveScene ().name;
		GameObject monster = GameObject.Find ("Monster");
		if (monster)
			status += " monster " + Cell (monster);
		foreach (GameObject minion in GameObject.FindGameObjectsWithTag ("Minion"))
			status += " minion " + Cell (minion);
		return status;
	}

	static string Cell (GameObject pawn) {
		return "(" + Math.Round (pawn.transform.position.x) + ", " + Math.Round (pawn.transform.position.y) + ")";
	}
}
