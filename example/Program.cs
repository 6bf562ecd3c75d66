using System;
using System.Globalization;
using UnityEngine;

//The start: saved values from the command line as key=value, then the menu scene, one typed command a line
public static class Program {
	public static void Main(string[] args) {
		//A whole number is saved as an int, a number with a point as a float, anything else as a string
		foreach (string arg in args) {
			string[] pair = arg.Split(new[] { '=' }, 2);
			if (int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)) {
				PlayerPrefs.SetInt(pair[0], number);
			} else if (float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float time)) {
				PlayerPrefs.SetFloat(pair[0], time);
			} else {
				PlayerPrefs.SetString(pair[0], pair[1]);
			}
		}
		bool quit = false;
		Application.quitting += () => quit = true;
		MenuScene scene = new MenuScene();
		scene.Start();
		scene.Show();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			scene.Press(line);
			if (!quit) {
				scene.Show();
			}
		}
	}
}
