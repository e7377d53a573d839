// Stand-in for the game engine (a host that is not rebuilt): values, input, drawing, assets and
// saved settings, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity = new Quaternion();
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"{x},{y},{width},{height}");
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}
	}

	/// <summary>Starts from a fixed seed each time the host resets, so a run repeats.</summary>
	public static class Random
	{
		internal static System.Random numbers = new System.Random(1);

		public static int Range(int min, int max)
		{
			return numbers.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)numbers.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		/// <summary>Advances 0.02 s a step.</summary>
		public static float time;
	}

	/// <summary>The pointer as the host sets it: one button, no touches.</summary>
	public static class Input
	{
		public static int touchCount;
		public static Vector3 mousePosition;
		public static bool held;

		public static bool GetMouseButton(int button)
		{
			return held;
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
	}

	/// <summary>Keeps what was drawn in the current step, one line an item, for the host to show.</summary>
	public static class GUI
	{
		public static List<string> drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			drawn.Add("gui " + (image == null ? "none" : image.name) + " " + position);
		}

		public static void Label(Rect position, string text)
		{
			drawn.Add("label " + text + " " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// A text file under the output's Resources/ loads as a TextAsset; any other name as a blank
	/// Texture2D of that name (the art is not here).
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				if (File.Exists(file)) asset = new TextAsset { name = path, text = File.ReadAllText(file) };
				else asset = new Texture2D { name = path };
				loaded[path] = asset;
			}
			return asset;
		}
	}

	/// <summary>Keeps its values in memory and, when the host names a file, loads and saves them there.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, float> values = new Dictionary<string, float>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] pair = line.Split('=');
				values[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static float GetFloat(string key)
		{
			return values.TryGetValue(key, out float value) ? value : 0;
		}

		public static int GetInt(string key)
		{
			return (int)GetFloat(key);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, float> pair in values)
				lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static void SetInt(string key, int value)
		{
			SetFloat(key, value);
		}
	}
}
