// Stand-in for the Unity player's frame loop: the host (player/ and the tests) registers scene
// builders in Scenes and runs frames with Step, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<GameObject> Objects = new List<GameObject>();

		internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static string pendingLevel;
		internal static int frame;

		/// One frame: Awake, Start, Update, due Invokes, one step of each coroutine, due Destroys,
		/// then a pending scene load.
		public static void Step(float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started && b.enabled)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) {
				if (b.enabled && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			foreach (var invoke in invokes.Where(i => i.due <= Time.now).ToList()) {
				invokes.Remove(invoke);
				if (!invoke.target.destroyed) {
					Call(invoke.target, invoke.method);
				}
			}
			foreach (var coroutine in coroutines.Where(c => c.frame != frame).ToList()) {
				if (coroutine.owner.destroyed || !coroutine.routine.MoveNext()) {
					coroutines.Remove(coroutine);
				}
			}
			foreach (var destroy in destroys.Where(d => d.due <= Time.now).ToList()) {
				destroys.Remove(destroy);
				Remove(destroy.target);
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in Objects.Where(o => !Root(o).persistent).ToList()) {
					Remove(go);
				}
				Application.loadedLevelName = level;
				Scenes[level]();
			}
		}

		/// A type of the game or of this stand-in, by its name.
		public static Type FindType(string name) {
			return typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
		}

		static List<MonoBehaviour> Behaviours() {
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static GameObject Root(GameObject go) {
			return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
		}

		/// As in Unity, an exception in a script is logged and the frame goes on.
		static void Call(MonoBehaviour target, string method) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					try {
						m.Invoke(target, null);
					} catch (TargetInvocationException e) {
						Debug.Log(e.InnerException);
					}
					return;
				}
			}
		}

		static void Remove(Object target) {
			target.destroyed = true;
			Component component = target as Component;
			if (component != null) {
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)target;
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			foreach (Transform child in go.transform.children.ToList()) {
				Remove(child.gameObject);
			}
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			Objects.Remove(go);
		}
	}
}
