using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	/// <summary>From the menu into the battle, with the game set up as the test needs; the drone has landed and fitted its guns.</summary>
	protected void ToBattle(Action setup)
	{
		ToMenu();
		setup();
		Application.LoadLevel("main");
		Engine.Run(0.5f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	protected static GameObject Drone => Find("drone");

	/// <summary>Stops the wave: the spawners go idle and the enemies already out are removed.</summary>
	protected static void Quiet()
	{
		foreach (GameObject spawner in GameObject.FindGameObjectsWithTag("Finish"))
			spawner.active = false;
		foreach (string tag in new[] { "inimigo", "peao", "tanque" })
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(tag))
				UnityEngine.Object.Destroy(enemy.transform.root.gameObject);
		Engine.Step();
	}

	/// <summary>The enemy prefab of that kind, in the spawners' order.</summary>
	protected static GameObject Enemy(int kind) => Engine.Objects.First(o => o.name == "insta1").GetComponent<insta>().enemies[kind];

	/// <summary>The projectile prefab that a gun or enemy prefab fires.</summary>
	protected static GameObject Projectile(GameObject shooter)
	{
		MonoBehaviour script = shooter.GetComponent<MonoBehaviour>();
		return (GameObject)script.GetType().GetField("bala").GetValue(script);
	}

	protected static GameObject At(GameObject prefab, Vector3 position) => (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);

	/// <summary>A copy of enemy prefab kind at x, z, in the given state.</summary>
	protected static GameObject Spawn(int kind, float x, float z, string state)
	{
		GameObject enemy = At(Enemy(kind), new Vector3(x, Enemy(kind).transform.position.y, z));
		foreach (MonoBehaviour script in Scripts(enemy))
			script.GetType().GetField("state")?.SetValue(script, state);
		return enemy;
	}

	/// <summary>The script on the object and on each object under it; each enemy part carries one.</summary>
	protected static IEnumerable<MonoBehaviour> Scripts(GameObject root)
	{
		if (root.GetComponent<MonoBehaviour>() != null)
			yield return root.GetComponent<MonoBehaviour>();
		foreach (Transform child in root.transform)
			foreach (MonoBehaviour script in Scripts(child.gameObject))
				yield return script;
	}

	/// <summary>How many objects of that name appear in the next seconds.</summary>
	protected static int Fired(string name, float seconds)
	{
		HashSet<GameObject> seen = new HashSet<GameObject>(Engine.Objects.Where(o => o.name == name));
		int before = seen.Count;
		for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++)
		{
			Engine.Step();
			seen.UnionWith(Engine.Objects.Where(o => o.name == name));
		}
		return seen.Count - before;
	}
}
