// Builds the game's scenes in place of their Unity scene files and registers them with the frame
// loop. Each public field of a scene's script is filled with a child object named after the field.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static void Register() {
		Engine.Scenes["Game"] = Game;
		Engine.Scenes["NewLearn"] = NewLearn;
		// BeginScene is only an empty object carrying its script; loading it still clears every
		// earlier object that is not persistent.
		Engine.Scenes["BeginScene"] = () => new GameObject("BeginScene").AddComponent<BeginScene>();
	}

	/// <summary>
	/// The order matters, because Fill sets only fields that are still null: GameScreen is filled
	/// first so that its m_Mask exists, and the buttons get that same mask before their own Fill,
	/// which then leaves it alone.
	/// </summary>
	static void Game() {
		GameObject canvas = new GameObject("Canvas");
		GameScreen screen = canvas.AddComponent<GameScreen>();
		Fill(screen);
		GameButtonEvent buttons = canvas.AddComponent<GameButtonEvent>();
		buttons.m_Mask = screen.m_Mask;
		// The tests point AD_URL at a local server; without it, a fixed default address is used.
		buttons.textureUrl = Environment.GetEnvironmentVariable("AD_URL") ?? "http://127.0.0.1:8080/ad.png";
		Fill(buttons);
		// m_WinScreen already exists from GameScreen's Fill; here it gets its script, and that
		// script's own fields are filled.
		Fill(screen.m_WinScreen.AddComponent<WinScreen>());
		screen.m_OverScreen.AddComponent<OverScreen>().m_Tips = new GameObject[] {
			Child(screen.m_OverScreen, "m_Tips0"), Child(screen.m_OverScreen, "m_Tips1") };
		screen.m_Hand.gameObject.AddComponent<Hand>();
		// These start hidden, and they must be switched off after building because Fill creates
		// every child active.
		foreach (GameObject hidden in new GameObject[] { screen.m_OverScreen, screen.m_BuyScreen,
				screen.m_WinScreen, screen.m_PauseScreen2, screen.m_TongScreen, buttons.m_PauseScreen,
				screen.m_Hand.gameObject, screen.m_HandClick.gameObject, buttons.m_ADImage.gameObject }) {
			hidden.SetActive(false);
		}

		// Engine.Step removes only non-persistent objects before running a builder, so an Audio
		// that is still found here survived the load and is kept instead of being duplicated.
		if (UnityEngine.Object.FindObjectOfType<Audio>() == null) {
			GameObject music = new GameObject("Music");
			music.AddComponent<Audio>().m_Music = music.AddComponent<AudioSource>();
		}
		GameObject cloud = new GameObject("Cloud");
		cloud.transform.position = new Vector3(0, 3, 0);
		cloud.AddComponent<AnimalMove>();
		GameObject piece = new GameObject("Animal");
		piece.transform.position = new Vector3(1, 2, 0);
		piece.AddComponent<SpriteRenderer>();
		piece.AddComponent<Animal>().m_SName = "yang";
		new GameObject("Gold").AddComponent<Gold>();
		new GameObject("Hinder").AddComponent<Hinder>();
	}

	static void NewLearn() {
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.pixelWidth = 640;
		camera.pixelHeight = 1136;
		Fill(new GameObject("Canvas").AddComponent<Learn>());
	}

	/// <summary>
	/// Only public instance fields that are still null are set. A GameObject field gets a child
	/// named after the field, and a Component field gets such a child carrying a new component of
	/// that type, which is filled in turn. Arrays and other types stay null, which is why m_Tips is
	/// set by hand.
	/// </summary>
	static void Fill(Component owner) {
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(owner) != null) {
				continue;
			}
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue(owner, Child(owner.gameObject, field.Name));
			} else if (typeof(Component).IsAssignableFrom(field.FieldType)) {
				Component part = Child(owner.gameObject, field.Name).AddComponent(field.FieldType);
				Fill(part);
				field.SetValue(owner, part);
			}
		}
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
}
