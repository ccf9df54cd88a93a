// The host: plays Unity's part for the game. It holds the "Menu" and "Level" scenes and the prefabs
// that the scripts load by name, all blank, and runs frames with the input it is given.
using System;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>Registers the prefabs and scenes, loads the menu and runs until it is drawn.</summary>
	public static void Start() {
		foreach (string name in "ground sky mountain tree1 tree2 tree3 car1 car2 car3 car4".Split(' ')) {
			Prefab(name);
		}
		for (int i = 0; i <= 5; i++) {
			Prefab("ball " + i);
		}
		Prefab("coinSound").AddComponent<AudioSource>();
		Prefab("JumpSound").AddComponent<AudioSource>();
		Prefab("finish", "finish").AddComponent<Collider>();
		GameObject coin = Prefab("coin", "coin");
		coin.AddComponent<Collider>();
		coin.AddComponent<EnableAnimated>().turnOn = true;
		GameObject face = new GameObject("coin");
		face.transform.parent = coin.transform;
		face.AddComponent<Renderer>();
		face.AddComponent<Animated>();
		// Prefabs are templates outside the scene.
		Application.objects.Clear();

		Application.scenes["Menu"] = () => new GameObject("Menu").AddComponent<Menu>();
		Application.scenes["Level"] = Level;
		Application.LoadLevel("Menu");
		Wait(2);
	}

	static GameObject Prefab(string name, string tag = "Untagged") {
		GameObject prefab = new GameObject(name);
		prefab.tag = tag;
		Resources.prefabs[name] = prefab;
		return prefab;
	}

	/// <summary>A camera, and the car above the first platform with one child part to merge.</summary>
	static void Level() {
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 5f, -20f);
		GameObject car = new GameObject("car");
		car.transform.position = new Vector3(0f, 2f, 0f);
		car.AddComponent<Rigidbody>();
		car.AddComponent<MeshCollider>();
		car.AddComponent<MeshFilter>().mesh = Triangle();
		car.AddComponent<Renderer>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Drive>();
		GameObject wheel = new GameObject("wheel");
		wheel.transform.parent = car.transform;
		wheel.transform.localPosition = new Vector3(1f, -0.5f, 0f);
		wheel.AddComponent<MeshFilter>().mesh = Triangle();
	}

	static Mesh Triangle() {
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f) };
		mesh.triangles = new int[] { 0, 1, 2 };
		return mesh;
	}

	/// <summary>A touch at screen pixel x, y from the top left, held for frames.</summary>
	public static void Tap(float x, float y, int frames = 1) {
		Touch touch = new Touch();
		touch.position = new Vector2(x, Screen.height - y);
		Hold(frames, new Touch[] { touch }, new KeyCode[0]);
	}

	public static void Key(KeyCode key, int frames = 1) {
		Hold(frames, new Touch[0], new KeyCode[] { key });
	}

	public static void Wait(int frames) {
		Hold(frames, new Touch[0], new KeyCode[0]);
	}

	static void Hold(int frames, Touch[] touches, KeyCode[] keys) {
		Input.touches = touches;
		Input.keys = keys;
		for (int i = 0; i < frames && !Application.hasQuit; i++) {
			Input.began = i == 0;
			Application.Frame();
		}
		Input.touches = new Touch[0];
		Input.keys = new KeyCode[0];
	}

	/// <summary>The car meets the nearest object with the tag, as the physics engine would tell it.</summary>
	public static void Hit(string tag) {
		GameObject car = Application.objects.FirstOrDefault(o => o.GetComponent<Drive>() != null);
		GameObject other = car == null ? null : Application.objects.Where(o => o.CompareTag(tag)).OrderBy(o => (o.transform.position - car.transform.position).magnitude).FirstOrDefault();
		if (other == null) {
			Console.WriteLine("Nothing tagged " + tag + " to meet");
			return;
		}
		car.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		Wait(1);
	}

	/// <summary>Prints what the last frame drew and each scene object with its position.</summary>
	public static void Look() {
		foreach (var drawn in GUI.drawn) {
			Console.WriteLine("drawn \"" + drawn.what + "\" " + drawn.rect + " " + drawn.color);
		}
		foreach (GameObject go in Application.objects) {
			Console.WriteLine(go.name + " " + go.transform.position);
		}
	}
}
