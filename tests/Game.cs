using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and gameManager keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, fresh script statics and an empty save, with the example's scenes.</summary>
public abstract class Game
{
	static readonly List<(FieldInfo field, object value)> initial = new List<(FieldInfo, object)>();

	static Game()
	{
		foreach (Type type in typeof(gameManager).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					initial.Add((field, Copy(field.GetValue(null))));
	}

	static object Copy(object value) => value is Array array ? array.Clone() : value;

	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "drone-" + Guid.NewGuid() + ".txt"));
		Restart();
	}

	/// <summary>As a new start of the program: the saved game stays.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		foreach (var (field, value) in initial)
			field.SetValue(null, Copy(value));
		Scenes.Register();
	}

	/// <summary>From the splash to the main menu, ready for clicks.</summary>
	protected void ToMenu()
	{
		Engine.Start();
		Engine.Run(4.5f);
		Assert.Equal("menuInit", Application.loadedLevelName);
	}

	protected static GameObject Find(string path)
	{
		GameObject found = Program.Find(path);
		Assert.True(found != null, "no active object " + path);
		return found;
	}

	protected static void Click(string path)
	{
		Engine.Click(Find(path));
	}

	/// <summary>Saves the game as it stands, then continues it from the menu into the hangar.</summary>
	protected void ToHangar()
	{
		gameManager.saveGame();
		ToMenu();
		Click("continueGame");
		Engine.Run(1.5f);
		Assert.Equal("hangar", Application.loadedLevelName);
	}

	/// <summary>Clicks, then waits out the half second in which the menus take no clicks.</summary>
	protected static void Press(string path)
	{
		Click(path);
		Engine.Run(0.6f);
	}

	protected static string Text(string path)
	{
		return Find(path).GetComponent<TextMesh>().text;
	}
}
