// Stand-in for the Unity engine: time, screen, input, the immediate-mode GUI (recorded, not drawn),
// saved settings, the application and the log, which is standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double elapsed;

		public static float time => (float)elapsed;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> buttonsDown = new HashSet<string>();
		internal static bool mouseDown, mouseUp;
		internal static Vector2 mousePoint;

		/// <summary>True only in the frame in which the key was pressed.</summary>
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static bool anyKeyDown => keysDown.Count > 0 || mouseDown;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	/// <summary>What one GUI call showed: the renderer's stand-in.</summary>
	public class Drawn
	{
		public string kind, what;
		public Rect rect;
		public Color color;

		public override string ToString() => string.Format("{0} {1} {2}{3}", kind, rect, what, color.a < 1 ? string.Format(" alpha {0:0.00}", color.a) : "");
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static Color color;

		internal static void Reset()
		{
			skin = null;
			matrix = Matrix4x4.identity;
			color = Color.white;
		}

		static Rect Record(string kind, Rect position, string what)
		{
			Rect onScreen = matrix.Apply(position);
			Host.current.drawn.Add(new Drawn { kind = kind, rect = onScreen, what = what, color = color });
			return onScreen;
		}

		public static void DrawTexture(Rect position, Texture image) => Record("texture", position, image ? image.name : "none");

		public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, text);

		/// <summary>True in the frame in which the mouse is released inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) => Record("button", position, style.name).Contains(Input.mousePoint) && Input.mouseUp;
	}

	/// <summary>Settings kept in a file, so that they survive a restart once saved.</summary>
	public static class PlayerPrefs
	{
		internal static string path;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string[] entry in File.ReadAllLines(file).Select(line => line.Split('\t')).Where(e => e.Length == 3))
					values[entry[0]] = entry[1] == "int" ? (object)int.Parse(entry[2]) : entry[2];
		}

		public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int ? (int)value : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string ? (string)value : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;

		public static void Save() => File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));

		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		/// <summary>The current scene ends and the host makes the scene of that index at the end of the frame.</summary>
		public static void LoadLevel(int index) => Host.current.levelToLoad = index;

		/// <summary>The settings are written, as Unity writes them on quitting, and the host's loop ends.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.current.quit = true;
		}

		/// <summary>Opens nothing: the address goes to the log.</summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);

		// Editor drawings: nothing here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder of the asked type, named after the path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
			placeholder.name = path;
			return placeholder;
		}
	}
}
