// The start: builds the scene, runs the engine loop and reads typed commands, one a line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class FrontEnd
{
	public static void Main()
	{
		Scene.Build("PlayerPrefs.txt");
		Host.Step();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Run(line));
	}

	/// <summary>Runs one command, in screen pixels with y up, and returns what it prints.</summary>
	public static string Run(string command)
	{
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.Length == 0 ? "" : word[0])
		{
			case "tap":
				Run("down " + word[1] + " " + word[2]);
				return Run("up");
			case "down":
			case "move":
				Input.mousePosition = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0);
				Input.held = true;
				break;
			case "up":
				Input.held = false;
				break;
			case "wait":
				for (int i = int.Parse(word[1]); i > 0 && !Host.quit; i--) Host.Step();
				return "";
			case "look":
				return Look();
			default:
				return "commands: tap X Y, down X Y, move X Y, up, wait N, look, quit\n";
		}
		if (!Host.quit) Host.Step();
		return "";
	}

	/// <summary>
	/// The camera, what GUI drew in the last step, each object in view with an enabled renderer
	/// and the sounds playing.
	/// </summary>
	static string Look()
	{
		StringBuilder text = new StringBuilder();
		Camera view = GameObject.FindWithTag("MainCamera").camera;
		text.AppendLine(FormattableString.Invariant($"camera {view.transform.position.x} {view.transform.position.y}"));
		foreach (string item in GUI.drawn) text.AppendLine(item);
		foreach (GameObject item in Host.objects)
		{
			Vector3 spot = view.WorldToScreenPoint(item.transform.position);
			if (item.renderer != null && item.renderer.enabled && spot.x >= 0 && spot.x <= 600 && spot.y >= 0 && spot.y <= 1024 && spot.z > 0)
				text.AppendLine("object " + item.name + " " + item.renderer.material.mainTexture?.name + " " + Math.Round(spot.x) + "," + Math.Round(spot.y));
		}
		foreach (GameObject item in Host.objects)
			if (item.audio != null && item.audio.isPlaying && !item.audio.mute) text.AppendLine("sound " + item.name);
		return text.ToString();
	}
}
