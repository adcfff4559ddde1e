// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): only the members that
// the game's scripts call. Nothing is drawn; objects, components, time and saved values are kept so
// that the scripts run as in the Unity player. The frame loop that drives them is stubs/Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string m_Name;
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>
		/// In this stub only the public fields of the root's components are copied, shallowly,
		/// while children and rotation are dropped; Unity clones the whole hierarchy and points
		/// references to the original's own parts at the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.components.Skip(1)) {
				Component added = copy.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					f.SetValue(added, f.GetValue(c));
				}
			}
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			Engine.destroys.Add((obj, Time.now + t));
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.Objects) {
				Component found = go.activeInHierarchy ? go.components.FirstOrDefault(type.IsInstanceOfType) : null;
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		bool m_Active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy {
			get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			m_Active = value;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	/// Positions are world positions; a child keeps its offset from its parent and follows it.
	public class Transform : Component {
		Vector3 m_Local;
		Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// In this stub a child's position is only its parent's position plus its offset; in
			// Unity the parent's rotation and scale also apply.
			get { return m_Parent == null ? m_Local : m_Parent.position + m_Local; }
			set { m_Local = m_Parent == null ? value : value - m_Parent.position; }
		}
		public Transform parent { get { return m_Parent; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform p) {
			Vector3 world = position;
			if (m_Parent != null) {
				m_Parent.children.Remove(this);
			}
			m_Parent = p;
			if (p != null) {
				p.children.Add(this);
			}
			position = world;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// Calls the method of that name, private ones too, after that many seconds of game time.
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.now + time));
		}

		/// Drops the pending Invokes of that method on this script.
		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		/// Runs the routine to its first yield now, then one step a frame from the next frame on.
		public void StartCoroutine(IEnumerator routine) {
			// The engine here never looks at what a routine yields, so a WaitForSeconds lasts one
			// frame in this stub, whereas Unity waits the given time.
			if (routine.MoveNext()) {
				Engine.coroutines.Add((this, routine, Engine.frame));
			}
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }

		/// The size is read from the PNG header (IHDR); the pixels are not decoded.
		internal static Texture2D FromPng(byte[] png, string name) {
			return new Texture2D { name = name, width = BigEndian(png, 16), height = BigEndian(png, 20) };
		}

		static int BigEndian(byte[] b, int i) {
			return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			// This stub drops rect and pivot, which in Unity set the sprite's area and origin.
			return new Sprite { texture = texture };
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public int sortingOrder;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public int pixelWidth, pixelHeight;

		/// <summary>
		/// This stub returns the first active Camera; Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	/// Resources/PATH.png gives a Texture2D, Resources/PATH.prefab a GameObject outside the scene
	/// with the components named one a line in the file.
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png")) {
				return Texture2D.FromPng(File.ReadAllBytes(file + ".png"), path);
			}
			if (!File.Exists(file + ".prefab")) {
				return null;
			}
			GameObject prefab = new GameObject(Path.GetFileName(path));
			Engine.Objects.Remove(prefab);
			foreach (string component in File.ReadAllLines(file + ".prefab")) {
				prefab.AddComponent(Engine.FindType(component));
			}
			return prefab;
		}
	}

	public static class Random {
		static System.Random s_Random = new System.Random();

		/// <summary>
		/// NextDouble gives values below 1, whereas Unity's value can also be exactly 1.
		/// </summary>
		public static float value { get { return (float)s_Random.NextDouble(); } }
	}

	public static class Time {
		internal static double now;

		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }
	public enum SystemLanguage { Chinese, English, Unknown }

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static NetworkReachability internetReachability {
			get {
				return NetworkInterface.GetIsNetworkAvailable()
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		public static SystemLanguage systemLanguage {
			get {
				SystemLanguage language;
				string name = CultureInfo.CurrentCulture.EnglishName.Split(' ')[0];
				// The language comes from the first word of the current culture's English name,
				// for example Chinese from Chinese (Simplified, China); the invariant culture
				// gives Unknown.
				return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}

		/// The scene changes at the end of the frame.
		public static void LoadLevel(string name) {
			if (Engine.Scenes.ContainsKey(name)) {
				Engine.pendingLevel = name;
			} else {
				Debug.Log("Level '" + name + "' couldn't be loaded: it is not one of the scenes");
			}
		}
	}

	/// Saved as key=value lines in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> s_Values = File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static void SetInt(string key, int value) {
			s_Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void Save() {
			File.WriteAllLines(FileName, s_Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// Fetches the url over HTTP when made; error is null once the image has arrived.
	public class WWW {
		public string error;
		public Texture2D texture;

		/// <summary>
		/// Unity downloads in the background while a coroutine waits on it, but this constructor
		/// blocks for up to five seconds, so the texture or error is set before it returns.
		/// </summary>
		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) }) {
					texture = Texture2D.FromPng(client.GetByteArrayAsync(url).Result, url);
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}

	/// No leaderboard service here: every report fails.
	public static class Social {
		public static void ReportScore(long score, string board, Action<bool> callback) {
			callback(false);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
