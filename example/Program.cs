using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the host: loads scene 0, then reads commands from standard input, one a line, until the input
/// ends or the game quits, and after each prints the loaded scene and what the screen showed.
/// </summary>
public static class Program
{
	const string Usage = "commands: frames N | click X Y | key NAME | fire";

	public static void Main()
	{
		Host host = new Host(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlayerPrefs.txt"));
		Scenes.AddTo(host);
		host.LoadLevel(0);
		host.Step();
		Show(host);
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				switch (words[0])
				{
					case "frames":
						host.Step(int.Parse(words[1]));
						break;
					case "click":
						// Pressed in one frame, released in the next; the third shows what it did.
						host.Click(float.Parse(words[1]), float.Parse(words[2]));
						host.Step(3);
						break;
					case "key":
						host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
						host.Step();
						break;
					case "fire":
						host.PressButton("Fire1");
						host.Step();
						break;
					default:
						Console.WriteLine(Usage);
						continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine(Usage);
				continue;
			}
			Show(host);
		}
		// Unity writes the settings when the game closes.
		PlayerPrefs.Save();
	}

	static void Show(Host host)
	{
		Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (Drawn item in host.drawn)
			Console.WriteLine("  " + item);
	}
}
