using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the scenes, starts scene 0 and plays the commands typed on standard input,
/// one a line, until quit or the end of input. It prints what a player would see, the page's calls and,
/// on standard error, the log.
/// </summary>
public static class Program
{
	static readonly string[] shown = { "Player", "inimigo", "peao", "tanque" };

	public static void Main(string[] args)
	{
		int kongregate = Array.IndexOf(args, "--kongregate");
		Scenes.Register();
		Page.handler = kongregate >= 0 && kongregate + 1 < args.Length ? Portal(args[kongregate + 1]) : Print;
		Engine.Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Do(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	static void Print(string call)
	{
		Console.WriteLine("page: " + call);
	}

	/// <summary>The page as the portal: it answers the game's initAPI request with the player's "id|name|token".</summary>
	public static Action<string> Portal(string userInfo)
	{
		return call =>
		{
			Print(call);
			Match request = Regex.Match(call, @"initAPI\('([^']*)', '([^']*)'\)");
			if (request.Success)
				GameObject.Find(request.Groups[1].Value).SendMessage(request.Groups[2].Value, userInfo);
		};
	}

	/// <summary>The active object of that name, or "PARENT/NAME" where names repeat.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject o in Engine.Objects)
			if (o.active && o.name == names[names.Length - 1] && (names.Length == 1 || o.transform.parent && o.transform.parent.name == names[0]))
				return o;
		return null;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Do(string[] words)
	{
		if (words.Length == 0)
			return;
		if (words[0] == "click" && words.Length == 2 && Find(words[1]) != null)
			Engine.Click(Find(words[1]));
		else if (words[0] == "click" && words.Length == 2)
			Console.WriteLine("no object " + words[1]);
		else if (words[0] == "axis" && words.Length >= 3)
			Input.SetAxis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1]));
		else if (words[0] == "mouse" && words.Length == 3)
			Input.SetMousePosition(Number(words[1]), Number(words[2]));
		else if (words[0] == "wait" && words.Length == 2)
			Engine.Run(Number(words[1]));
		else if (words[0] == "show")
			Show();
		else
			Console.WriteLine("unknown command: " + string.Join(" ", words));
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject o in Engine.Objects)
			if (o.active && o.GetComponent<TextMesh>() != null)
				Console.WriteLine(o.name + ": " + o.GetComponent<TextMesh>().text);
		Camera camera = Camera.main;
		foreach (GameObject o in Engine.Objects)
			if (o.active && camera != null && Array.IndexOf(shown, o.tag) >= 0)
			{
				Vector3 point = camera.WorldToScreenPoint(o.transform.position);
				Console.WriteLine(o.tag + " " + o.name + " at " + Math.Round(point.x) + " " + Math.Round(point.y));
			}
	}
}
