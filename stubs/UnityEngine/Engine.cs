// Stand-in for the Unity engine: the running scene, its frame loop and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Real seconds a frame lasts.</summary>
		public static float frameTime = 0.02f;
		/// <summary>The scenes by build index, and the host's loader that builds one by name.</summary>
		public static string[] levels = new string[0];
		public static Action<string> sceneLoader;
		public static string loadedLevel;
		/// <summary>What the game played, opened and whether it quit, for the host to print.</summary>
		public static readonly List<string> sounds = new List<string>(), openedUrls = new List<string>();
		public static bool quit;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool loading;
		static string pendingLevel;
		static int frameCount;
		internal static float levelLoadTime;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		/// <summary>Loads a scene at once through the host's loader, as at the start of the game.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject g in scene.ToArray()) DestroyNow(g);
			scene.RemoveAll(g => g.destroyed);
			invokes.Clear(); coroutines.Clear(); contacts.Clear(); destroyQueue.Clear();
			loadedLevel = name;
			levelLoadTime = Time.time;
			loading = true;
			try { sceneLoader(name); } finally { loading = false; }
			foreach (GameObject g in scene.ToArray()) Wake(g);
		}
		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Marks an object built by the loader as a prefab: kept out of the running scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) g.prefab = true;
			return go;
		}

		/// <summary>Runs one frame of the running scene.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameTime;
			// FixedUpdate runs exactly once per frame here, whenever time is not paused, whereas
			// Unity runs it on its own fixed timestep, so a frame can get none or several.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Physics();
			Each("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.at > Time.time) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method, null, false);
			}
			RunCoroutines(false);
			Each("LateUpdate");
			foreach (var d in destroyQueue.ToArray()) if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			foreach (ParticleSystem p in Live().SelectMany(g => g.components).OfType<ParticleSystem>().ToArray()) p.Simulate(Time.deltaTime);
			Visibility();
			GUI.Frame();
			RunCoroutines(true);
			Input.Clear();
			if (pendingLevel != null) { string n = pendingLevel; pendingLevel = null; LoadLevel(n); }
		}

		internal static IEnumerable<GameObject> Live() { return scene.Where(g => g.activeInHierarchy).ToArray(); }
		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray()) foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}
		static IEnumerable<MonoBehaviour> Behaviours(GameObject g) { return g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray(); }

		internal static void Each(string message)
		{
			foreach (GameObject g in Live())
				foreach (MonoBehaviour b in Behaviours(g))
				{
					if (!b.enabled || !g.activeInHierarchy || b.destroyed) continue;
					if (!b.started) { b.started = true; Call(b, "Start", null, false); }
					if (b.enabled && !b.destroyed) Call(b, message, null, false);
				}
		}

		/// <summary>Awake and OnEnable for the active behaviours of an object and its children that have not had them.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (GameObject g in Tree(go).ToArray())
			{
				foreach (ParticleSystem p in g.components.OfType<ParticleSystem>()) if (p.playOnAwake && g.activeInHierarchy) { p.playOnAwake = false; p.Play(); }
				foreach (MonoBehaviour b in Behaviours(g))
				{
					if (!g.activeInHierarchy) break;
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
					if (b.enabled && !b.enabledSent && g.activeInHierarchy) { b.enabledSent = true; Call(b, "OnEnable", null, false); }
				}
			}
		}
		internal static void Sleep(GameObject go)
		{
			foreach (GameObject g in Tree(go).ToArray())
				foreach (MonoBehaviour b in Behaviours(g))
					if (b.enabledSent) { b.enabledSent = false; Call(b, "OnDisable", null, false); }
		}

		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[(type, name, withArg)] = found;
		}

		/// <summary>Calls a message method by name; one that returns IEnumerator runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = Method(b.GetType(), name, withArg);
			if (m == null) return false;
			object result;
			// An exception thrown inside a message method is rethrown here and ends the frame.
			// Unity logs such an exception and goes on with the other behaviours.
			try { result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) StartCoroutine(b, routine);
			return true;
		}
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (MonoBehaviour b in Behaviours(go)) received |= Call(b, name, arg, arg != null);
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.wait = c.routine.Current;
			c.frame = frameCount;
			if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { coroutines.Remove(c); continue; }
				bool due = c.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && (c.wait is WaitForSeconds ? Time.time >= c.resumeAt : c.wait is WWW www ? www.isDone : c.frame < frameCount);
				if (due) Step(c);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Value is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							object v = f.GetValue(c);
							if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
							else if (v is Object[] array) f.SetValue(c, array.Select(e => e != null && map.TryGetValue(e, out Object m) ? m : e).ToArray().CastTo(f.FieldType));
						}
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Wake(root);
			return map[original];
		}
		static Array CastTo(this Object[] items, Type arrayType)
		{
			Array a = Array.CreateInstance(arrayType.GetElementType(), items.Length);
			Array.Copy(items, a, items.Length);
			return a;
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf, hideFlags = source.hideFlags };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.parentT = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component copy = (Component)c.MemberwiseCloneOf();
				if (copy is Behaviour b) b.awoken = b.started = b.enabledSent = false;
				copy.CloneState();
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}
		static object MemberwiseCloneOf(this object o) { return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null); }

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go).ToArray())
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					scene.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else
			{
				obj.destroyed = true;
				if (obj is Component c) c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Trigger overlaps between colliders, at least one of them moved by a rigidbody.</summary>
		static void Physics()
		{
			Collider[] all = Live().SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed).ToArray();
			Rigidbody[] bodies = all.Select(Body).ToArray();
			contacts.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					Collider a = all[i], b = all[j];
					bool touching = a.bounds.Intersects(b.bounds) && a.Overlaps(b);
					if (touching == contacts.Contains((a, b))) continue;
					// Only enter and exit are sent. Unity also sends OnTriggerStay each frame
					// while two triggers overlap, and collision messages, which this stub never
					// sends.
					string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
					if (touching) contacts.Add((a, b)); else contacts.Remove((a, b));
					if (!a.destroyed && a.gameObject.activeInHierarchy) Send(a.gameObject, message, b);
					if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b.gameObject, message, a);
				}
		}
		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.rigidbody; if (r != null) return r; }
			return null;
		}

		static void Visibility()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Vector3 p = cam.transform.position;
			// Visibility is judged only against the main camera's orthographic rectangle, using
			// the renderer's position and lossy scale as its box. Unity tests real renderer bounds
			// against every camera, the editor's scene view included.
			Bounds view = new Bounds(new Vector3(p.x, p.y, 0), new Vector3(2 * cam.orthographicSize * cam.aspect, 2 * cam.orthographicSize, float.MaxValue));
			foreach (Renderer r in Live().SelectMany(g => g.components).OfType<Renderer>().ToArray())
			{
				Vector3 rp = r.transform.position;
				bool visible = r.enabled && view.Intersects(new Bounds(new Vector3(rp.x, rp.y, 0), Vector3.Abs(r.transform.lossyScale)));
				if (visible == r.visible || r.destroyed) continue;
				r.visible = visible;
				Send(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		/// <summary>Runs the [ContextMenu] item of that name on the object's components, as the editor does.</summary>
		public static bool RunMenuItem(GameObject go, string item)
		{
			foreach (MonoBehaviour b in Behaviours(go))
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.GetCustomAttribute<ContextMenu>()?.itemName == item) { m.Invoke(b, null); return true; }
			return false;
		}

		/// <summary>The visible texts: enabled GUIText and TextMesh components of active objects.</summary>
		public static IEnumerable<string> Texts()
		{
			return Live().SelectMany(g => g.components).Where(c => (c is GUIText gt && gt.enabled) || c is TextMesh)
				.Select(c => c is GUIText gt ? gt.text : ((TextMesh)c).text).Where(t => !string.IsNullOrEmpty(t));
		}
	}
}
