using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example host builds it, from a fresh install, and reads what it prints and
/// draws.
/// </summary>
public abstract class GameTest {
	readonly StringWriter output = new StringWriter();

	protected GameTest() {
		File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Restart();
	}

	// Every static field of the game and the engine, with the value it first holds.
	static readonly (FieldInfo field, object value)[] firstValues = typeof(Menu).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>Starts the program anew: every static takes its first value, and lists and tables start empty.</summary>
	protected void Restart() {
		foreach (var (field, value) in firstValues) {
			field.SetValue(null, value is ICollection && !(value is Array) ? Activator.CreateInstance(value.GetType()) : value);
		}
		UnityEngine.Random.seed = 1;
		Console.SetOut(output);
		Host.Start();
	}

	protected string printed { get { return output.ToString(); } }

	protected static Drive car { get { return Application.objects.Select(o => o.GetComponent<Drive>()).First(d => d != null); } }

	protected static int Count(string name) {
		return Application.objects.Count(o => o.name == name);
	}

	protected static bool Drawn(string what, Color color) {
		return GUI.drawn.Any(d => d.what == what && d.color.Equals(color));
	}

	// Screen points, from the top left, inside the game's areas.
	protected static void TapPlay() { Host.Tap(640, 288); }
	protected static void TapExit() { Host.Tap(640, 430); }
	protected static void TapBack() { Host.Tap(100, 90); }
	protected static void TapResultButton() { Host.Tap(640, 500); }
	protected static void TapJumpUpgrade() { Host.Tap(250, 330); }

	/// <summary>Play on the main screen, then car 2.</summary>
	protected static void ToLevelScreen() {
		TapPlay();
		Host.Tap(840, 260);
	}

	/// <summary>The level screen's play area, then two frames of driving.</summary>
	protected static void StartLevel() {
		ToLevelScreen();
		Host.Tap(1190, 630);
		Host.Wait(2);
	}

	protected static void MoveCar(float x, float y) {
		car.transform.position = new Vector3(x, y, 0f);
		Host.Wait(1);
	}
}
