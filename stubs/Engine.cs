// Stand-in for the Unity player: the frame loop, scenes, input, the immediate GUI, resources and
// saved preferences. The host registers the scenes and prefabs, sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		/// <summary>The host's scene builders by name, and every object of the running scene.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool hasQuit;
		static string levelToLoad;

		public static void LoadLevel(string name) {
			levelToLoad = name;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Open URL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Quit");
			Send("OnApplicationQuit");
			PlayerPrefs.Save();
			hasQuit = true;
		}

		/// <summary>Sends a message to every object of the running scene.</summary>
		public static void Send(string methodName, params object[] args) {
			foreach (GameObject go in objects.ToArray()) {
				go.SendMessage(methodName, args);
			}
		}

		/// <summary>
		/// One frame in Unity's order: Start for behaviours that have not started, physics, Update,
		/// OnGUI; then destroyed objects leave and a level asked for replaces the scene.
		/// </summary>
		public static void Frame() {
			MonoBehaviour[] behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start", new object[0]);
				}
			}
			foreach (Rigidbody body in objects.SelectMany(o => o.components.OfType<Rigidbody>()).ToArray()) {
				body.transform.position += body.velocity * Time.deltaTime;
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled) behaviour.Call("Update", new object[0]);
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled) behaviour.Call("OnGUI", new object[0]);
			}
			objects.RemoveAll(o => o.destroyed);
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				objects.Clear();
				Console.WriteLine("Load scene " + name);
				scenes[name]();
			}
		}
	}

	public struct Touch {
		/// <summary>In screen pixels, y from the bottom.</summary>
		public Vector2 position;
	}

	public static class Input {
		/// <summary>Set by the host: what is held this frame, and whether the hold begins on it.</summary>
		public static Touch[] touches = new Touch[0];
		public static KeyCode[] keys = new KeyCode[0];
		public static bool began;

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return began && keys.Contains(key);
		}
	}

	public static class GUI {
		/// <summary>What the last frame drew: texture name or text, rect and text colour.</summary>
		public static List<(string what, Rect rect, Color color)> drawn = new List<(string what, Rect rect, Color color)>();

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add((image.name, position, Color.white));
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			drawn.Add((text, position, style.normal.textColor));
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return Button(position, image.name, style);
		}

		/// <summary>True on the frame a touch begins inside the rect (GUI rects have y from the top).</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			drawn.Add((text, position, style.normal.textColor));
			return Input.began && Input.touches.Any(t => position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public static GUIStyle none = new GUIStyle();

		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState(), focused = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();

		public GUIStyle() {
		}

		/// <summary>A copy with states of its own, so that it changes alone.</summary>
		public GUIStyle(GUIStyle other) {
			normal.textColor = other.normal.textColor;
			active.textColor = other.active.textColor;
			hover.textColor = other.hover.textColor;
			focused.textColor = other.focused.textColor;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			padding.right = other.padding.right;
			padding.bottom = other.padding.bottom;
		}
	}

	public static class Resources {
		/// <summary>Templates outside the scene, registered by the host under their names.</summary>
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>The prefab of that name, else a blank texture: there is no art.</summary>
		public static Object Load(string path) {
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			Texture texture = new Texture();
			texture.name = path;
			return texture;
		}
	}

	/// <summary>Kept as lines in a file beside the program: read at first use, written on Save and on quit.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> saved;

		static Dictionary<string, string> values {
			get {
				if (saved == null) {
					saved = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return saved;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue) {
			return values.ContainsKey(key) ? values[key] : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
