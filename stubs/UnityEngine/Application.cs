// Stands in for the Unity engine: time, input, logging, level loading, saved settings and the hosting page.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Seconds of the last frame, scaled by timeScale.</summary>
		public static float deltaTime => Engine.deltaTime;
		public static float time => (float)Engine.time;

		public static float timeScale
		{
			get => Engine.timeScale;
			set => Engine.timeScale = value;
		}
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 mouse = new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2, 0);

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static Vector3 mousePosition => mouse;
		public static void ResetInputAxes() => axes.Clear();

		/// <summary>For the host: the value an axis reads until it is set again or reset.</summary>
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		/// <summary>For the host: the mouse position in pixels.</summary>
		public static void SetMousePosition(float x, float y) => mouse = new Vector3(x, y, 0);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("exception: " + exception);
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static int targetFrameRate;

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene, at the end of the frame.</summary>
		public static void LoadLevel(string name) => Queue(name, false);

		/// <summary>Builds the scene beside what is there, at the end of the frame.</summary>
		public static void LoadLevelAdditive(string name) => Queue(name, true);

		static void Queue(string name, bool additive)
		{
			int index = Engine.scenes.FindIndex(scene => scene.name == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the scene list");
			else
				Engine.loads.Add((index, additive));
		}

		public static void ExternalEval(string script) => Page.Receive(script);

		public static void ExternalCall(string functionName, params object[] args)
		{
			Page.Receive(functionName + "(" + string.Join(", ", args.Select(Page.Literal)) + ")");
		}
	}

	/// <summary>
	/// Stands in for the web page that hosts the player, and through it the portal (sign-in and stats),
	/// which is not rebuilt: it records every call and hands it to the host's handler. With no handler
	/// nothing answers, as outside the portal.
	/// </summary>
	public static class Page
	{
		public static readonly List<string> calls = new List<string>();
		public static Action<string> handler;

		internal static void Receive(string call)
		{
			calls.Add(call);
			handler?.Invoke(call);
		}

		internal static string Literal(object value)
		{
			return value is string text ? "\"" + text + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Kept in a plain text file, named by the PLAYERPREFS variable or playerprefs.txt in the working directory.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;

		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		public static int GetInt(string key) => Values().TryGetValue(key, out object value) && value is int number ? number : 0;
		public static string GetString(string key) => Values().TryGetValue(key, out object value) && value is string text ? text : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		static Dictionary<string, object> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split(' ', 3);
						if (parts.Length == 3)
							values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
					}
			}
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = value;
			File.WriteAllLines(FilePath, values.Select(pair => (pair.Value is int ? "int " : "string ") + pair.Key + " " + pair.Value));
		}
	}
}
