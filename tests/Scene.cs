using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// What a player sees of the scene that Program.Load built, and what is saved.
static class Scene {

	public static GameObject Find(string name) {
		return Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	public static T Find<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	public static string Shown(GameObject o) {
		Sprite sprite = o.GetComponent<SpriteRenderer>().sprite;
		return sprite == null ? null : sprite.texture.name;
	}

	public static string Saved(string key) {
		return File.ReadAllLines("PlayerPrefs.txt").First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
	}

	/// Loads the scene with the game running (time scale 1), then runs its first frame.
	public static void Start(string scene) {
		Time.timeScale = 1;
		Program.Load(scene);
		Program.Wait(1 / 60f);
	}
}
