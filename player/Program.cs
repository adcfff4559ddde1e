// The start: plays the Unity player's part. Loads the scene named by the argument (default "Game"),
// then runs the commands read from stdin, one a line (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the game from the console: Main loads a scene and hands each stdin line to Run, which
/// either runs a built-in command (wait, load, show) or reaches a member of a game type by
/// reflection.
/// </summary>
public static class Program {

	/// <summary>
	/// An exception from any command is caught for that line only, so a bad command prints one
	/// message and reading goes on until stdin ends.
	/// </summary>
	public static void Main(string[] args) {
		Load(args.Length > 0 ? args[0] : "Game");
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				// GetBaseException unwraps the TargetInvocationException that method.Invoke
				// throws, so the script's own message is printed.
				Console.WriteLine(e.GetBaseException().Message);
			}
		}
	}

	/// Loads the scene at the end of a frame of no time, as Application.LoadLevel does; its scripts
	/// start with the next frame.
	public static void Load(string scene) {
		// Registering again on each load only overwrites the same three dictionary entries.
		Scenes.Register();
		Application.LoadLevel(scene);
		// LoadLevel only marks the level as pending; without this zero-length step the scene would
		// not be built until the next wait.
		Engine.Step(0);
	}

	/// Runs frames of 1/60 s for that many seconds.
	public static void Wait(float seconds) {
		// Seconds are rounded to whole frames: 0.05 s gives 3 frames, 0.45 s gives 27, and 0.008 s
		// gives none.
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
			Engine.Step(1 / 60f);
		}
	}

	/// <summary>
	/// Besides wait, load and show, the first word is Type.Member; for example,
	/// WinScreen.SetHelpNum 3 7 calls that method with 3 and 7, X.F = 5 sets a field or property,
	/// and X.F alone prints it.
	/// </summary>
	static void Run(string[] words) {
		if (words.Length == 0) {
			return;
		}
		if (words[0] == "wait" || words[0] == "load") {
			if (words.Length != 2) {
				throw new Exception(words[0] + " takes one argument");
			}
			if (words[0] == "wait") {
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else {
				Load(words[1]);
			}
			return;
		}
		if (words[0] == "show") {
			Show();
			return;
		}
		// dot > 0 rejects both a missing dot and a leading one; FindType takes the first type with
		// that short name in the assembly that holds Engine.
		int dot = words[0].IndexOf('.');
		Type type = dot > 0 ? Engine.FindType(words[0].Substring(0, dot)) : null;
		if (type == null) {
			throw new Exception("unknown command or type: " + words[0]);
		}
		string name = words[0].Substring(dot + 1);
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
		// The first public method of that name with at least as many parameters as arguments given
		// is chosen, and missing trailing arguments must have defaults. Generic methods are
		// skipped because they cannot be invoked without type arguments.
		MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod
			&& m.GetParameters().Length >= words.Length - 1);
		FieldInfo field = type.GetField(name, flags);
		PropertyInfo property = type.GetProperty(name, flags);
		if (method == null && field == null && property == null) {
			throw new Exception(type.Name + " has no member " + name);
		}
		// A method wins over a field or property of the same name; for an instance member the
		// target is the first matching component on an object active in the hierarchy, in creation
		// order.
		bool isStatic = method != null ? method.IsStatic : field != null ? field.IsStatic : property.GetMethod.IsStatic;
		object target = isStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (!isStatic && target == null) {
			throw new Exception("no " + type.Name + " in the scene");
		}
		if (method != null) {
			// Each argument word is parsed to its parameter's type; SetHelpNum 3 gives 3 for hc
			// and then throws, because c has no default.
			object[] args = method.GetParameters().Select((p, i) => i + 1 < words.Length ? Parse(words[i + 1], p.ParameterType)
				: p.HasDefaultValue ? p.DefaultValue : throw new Exception(name + " takes " + method.GetParameters().Length + " arguments")).ToArray();
			object result = method.Invoke(target, args);
			if (method.ReturnType != typeof(void)) {
				Console.WriteLine(Text(result));
			}
		} else if (words.Length == 3 && words[1] == "=") {
			Type fieldType = field != null ? field.FieldType : property.PropertyType;
			if (field != null) {
				field.SetValue(target, Parse(words[2], fieldType));
			} else {
				property.SetValue(target, Parse(words[2], fieldType));
			}
		} else {
			Console.WriteLine(Text(field != null ? field.GetValue(target) : property.GetValue(target)));
		}
	}

	/// <summary>
	/// A Vector3 is written x,y,z with no spaces, e.g. 1,2.5,0; other types go through
	/// Convert.ChangeType, so an enum parameter cannot be given.
	/// </summary>
	static object Parse(string text, Type type) {
		if (type == typeof(Vector3)) {
			float[] v = text.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Collections print as their items joined by spaces, recursively; strings are excluded because
	/// they are enumerable too. For example, an int[] {1, 2} prints 1 2.
	/// </summary>
	static string Text(object value) {
		if (value is IEnumerable && !(value is string)) {
			return string.Join(" ", ((IEnumerable)value).Cast<object>().Select(Text));
		}
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// Each active object with its position, scale and what it shows; then the level and time scale.
	static void Show() {
		// Objects are listed in creation order, and the filter skips hidden screens together with
		// all their children.
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy)) {
			string line = PathOf(o.transform) + " " + o.transform.position + " scale " + o.transform.localScale;
			foreach (Component c in o.GetComponents<Component>()) {
				line += Shows(c);
			}
			Console.WriteLine(line);
		}
		Console.WriteLine("level " + Application.loadedLevelName + ", timeScale " + Text(Time.timeScale));
	}

	/// <summary>
	/// For example, m_Tips0 under the over screen prints Canvas/m_OverScreen/m_Tips0, because
	/// Scenes names each child after its field.
	/// </summary>
	static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// Each component adds at most one fragment, and components of other types add nothing.
	/// </summary>
	static string Shows(Component c) {
		if (c is SpriteRenderer) {
			return " sprite=" + TextureOf(((SpriteRenderer)c).sprite);
		}
		if (c is UnityEngine.UI.Image) {
			UnityEngine.UI.Image image = (UnityEngine.UI.Image)c;
			return " image enabled=" + image.enabled + " sprite=" + TextureOf(image.sprite);
		}
		if (c is UnityEngine.UI.Text) {
			return " text=\"" + ((UnityEngine.UI.Text)c).text + "\"";
		}
		if (c is UnityEngine.UI.Button) {
			return " button interactable=" + ((UnityEngine.UI.Button)c).interactable;
		}
		if (c is AudioSource) {
			return " music playing=" + ((AudioSource)c).isPlaying;
		}
		return "";
	}

	static string TextureOf(Sprite sprite) {
		return sprite == null ? "none" : sprite.texture.name;
	}
}
