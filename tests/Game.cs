using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

// Statics live across scenes (as in Unity), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's scenes and commands, as a user would.</summary>
static class Game
{
	/// <summary>
	/// A fresh start of the program: every static of the game and of the engine back to its first
	/// value, and PlayerPrefs in a file of this test's own (holding the given "key type value" lines).
	/// </summary>
	public static string Start(params string[] prefs)
	{
		var file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs.Select(p => p.Replace(' ', '\t')));
		Restart(file);
		return file;
	}

	static object[][] firstValues;

	public static void Restart(string prefsFile)
	{
		if (firstValues == null)
			firstValues = typeof(Menu).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())
				.Where(t => !t.IsGenericTypeDefinition)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.Select(f => new[] { f, f.GetValue(null) }).ToArray();
		foreach (var pair in firstValues)
		{
			var field = (FieldInfo)pair[0];
			var clear = pair[1] == null ? null : pair[1].GetType().GetMethod("Clear", Type.EmptyTypes);
			if (clear != null)
				clear.Invoke(pair[1], null);
			field.SetValue(null, pair[1]);
		}
		Player.Start(prefsFile);
	}

	/// <summary>Runs the commands; fails on a line the example skips.</summary>
	public static string Do(params string[] lines)
	{
		var printed = string.Concat(lines.Select(Player.Run));
		Assert.DoesNotContain("? ", printed);
		return printed;
	}

	public static string Show() { return Player.Run("show"); }

	public static string Text(string name) { return Obj(name).GetComponent<GUIText>().text; }

	public static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }

	/// <summary>From the shop through the menus and the loading scene into a level (1-15).</summary>
	public static void ToLevel(int level)
	{
		Do("tap butRace");
		if (level > 12)
			Do("tap free", "tap lvl" + (level - 12));
		else
			Do("tap race", level > 6 ? "tap next" : "wait 0", "tap lvl" + level);
		Do("wait 2");
		Assert.Equal(level + 5, Engine.loadedLevel);
	}

	public static VehicleControl Car { get { return Obj("Car").GetComponent<VehicleControl>(); } }

	/// <summary>The four wheel colliders, front right, front left, back right, back left.</summary>
	public static WheelCollider[] Wheels
	{
		get { return Engine.Objects.Select(o => o.GetComponent<WheelCollider>()).Where(w => w != null).ToArray(); }
	}

	public static string Saved(string prefsFile) { return File.ReadAllText(prefsFile); }
}
