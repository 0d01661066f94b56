// Stands in for Unity's player loop: the host API (scenes, frames, reset) that the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly SortedDictionary<int, KeyValuePair<string, Action>> s_scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<int, AsyncOperation>> s_loads = new List<KeyValuePair<int, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static bool s_inFrame;
		internal static float s_time;

		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int LoadedScene { get; private set; } = -1;
		public static string LoadedSceneName => s_scenes.TryGetValue(LoadedScene, out var s) ? s.Key : "";
		public static int SceneCount => s_scenes.Count == 0 ? 0 : s_scenes.Keys.Max() + 1;

		#region Host API
		public static void RegisterScene(int index, string name, Action build)
		{
			s_scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static int SceneIndex(string name)
		{
			foreach (var s in s_scenes)
				if (s.Value.Key == name)
					return s.Key;
			return -1;
		}

		// A root object of a scene that is not written: its component is made from its class, and the
		// references the scene would have filled get blank objects, as for a missing prefab.
		public static Component AddRootObject(Type type)
		{
			var go = new GameObject(type.Name) { m_placeholder = true };
			return go.AddComponent(type);
		}

		// Loads now; loads that the scene's own objects ask for while it is built wait for the next frame.
		public static void LoadScene(int index)
		{
			bool inFrame = s_inFrame;
			s_inFrame = true;
			try
			{
				LoadNow(index, false);
			}
			finally
			{
				s_inFrame = inFrame;
			}
		}

		// A press of the key, seen by Input.GetKey, GetKeyDown and GetKeyUp during the next frame.
		public static void PressKey(KeyCode key)
		{
			Input.s_pressed.Add(key);
		}

		// A touch released on the object (over its collider, as a mouse press and release): its behaviours get
		// OnMouseDown, OnMouseUp and OnMouseUpAsButton.
		public static void Touch(GameObject go)
		{
			foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
				go.SendMessage(message);
		}

		// Runs one frame: Start, Update, coroutines, LateUpdate, end-of-frame, destroys, scene loads.
		public static void Step()
		{
			s_inFrame = true;
			try
			{
				foreach (MonoBehaviour b in s_behaviours.ToArray())
					if (b.m_live && !b.m_started)
					{
						b.m_started = true;
						if (Call(b, "Start") is IEnumerator routine && b.m_live)
							StartCoroutine(b, routine);
					}
				// No FixedUpdate message is sent in this stub; Unity calls FixedUpdate on live
				// behaviours before resuming these.
				RunCoroutines(typeof(WaitForFixedUpdate));
				CallAll("Update");
				RunCoroutines(null);
				CallAll("LateUpdate");
				RunCoroutines(typeof(WaitForEndOfFrame));
				foreach (Object o in s_destroyQueue.ToArray())
					DestroyNow(o);
				s_destroyQueue.Clear();
				var loads = s_loads.ToArray();
				s_loads.Clear();
				foreach (var l in loads)
				{
					LoadNow(Math.Abs(l.Key) - 1, l.Key < 0);
					if (l.Value != null)
						l.Value.m_done = true;
				}
			}
			finally
			{
				s_inFrame = false;
				Input.s_pressed.Clear();
			}
			FrameCount++;
			// Game time grows by exactly FrameTime per Step, however long the frame took; Unity's
			// follows the measured frame length.
			s_time += FrameTime;
		}

		// Runs up to count frames, stopping early when the program quits; returns the frames run.
		public static int RunFrames(int count)
		{
			int n = 0;
			while (n < count && !QuitRequested)
			{
				Step();
				n++;
			}
			return n;
		}

		// Forgets every object, scene, coroutine and setting of a previous run (for tests).
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects().ToList())
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_roots.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroyQueue.Clear();
			s_scenes.Clear();
			s_loads.Clear();
			s_time = 0f;
			FrameCount = 0;
			QuitRequested = false;
			LoadedScene = -1;
			Input.s_pressed.Clear();
			Application.ResetEvents();
			PlayerPrefs.Reload();
			Resources.ClearCache();
		}
		#endregion

		#region Scene
		internal static void AddRoot(GameObject go)
		{
			if (!s_roots.Contains(go))
				s_roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_roots.Remove(go);
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return s_roots.Where(g => !g.m_destroyed).ToArray();
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			var stack = new Stack<GameObject>(Roots().Reverse());
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				yield return go;
				for (int i = go.transform.m_children.Count - 1; i >= 0; i--)
					stack.Push(go.transform.m_children[i].gameObject);
			}
		}

		// index is the scene index, or -1 for a name not registered: that load fails with null, as in Unity.
		internal static AsyncOperation RequestLoad(int index, bool additive)
		{
			if (!s_scenes.ContainsKey(index))
			{
				Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered");
				return null;
			}
			var op = new AsyncOperation();
			// Outside a frame the load finishes at once; in Unity a SceneManager load never
			// finishes within the call that asks for it.
			if (!s_inFrame)
			{
				LoadNow(index, additive);
				op.m_done = true;
			}
			else
				s_loads.Add(new KeyValuePair<int, AsyncOperation>(additive ? -(index + 1) : index + 1, op));
			return op;
		}

		static void LoadNow(int index, bool additive)
		{
			if (!s_scenes.TryGetValue(index, out var scene))
			{
				Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered");
				return;
			}
			if (!additive)
			{
				foreach (GameObject root in Roots())
					if (!root.m_keep)
						DestroyNow(root);
				LoadedScene = index;
			}
			Debug.Log("[engine] loading scene " + index + " \"" + scene.Key + "\"");
			try
			{
				scene.Value();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_live)
					Invoke(b, "OnLevelWasLoaded", index);
		}
		#endregion

		#region Life cycle
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return go.transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && !go.m_components.Any(c => t.IsInstanceOfType(c)))
						AddComponent(go, t);
			var comp = (Component)Activator.CreateInstance(type, true);
			comp.m_gameObject = go;
			go.m_components.Add(comp);
			if (go.m_placeholder)
				Placeholder.Fill(comp);
			if (comp is MonoBehaviour b)
				s_behaviours.Add(b);
			if (comp is Behaviour behaviour)
				Refresh(behaviour);
			return comp;
		}

		// Brings the behaviours under go in line with their active state: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is Behaviour b)
					Refresh(b);
			foreach (Transform child in go.transform.m_children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void Refresh(Behaviour b)
		{
			if (b.m_destroyed || b.m_gameObject == null)
				return;
			bool active = b.m_gameObject.activeInHierarchy;
			var mb = b as MonoBehaviour;
			if (active && !b.m_awoken)
			{
				b.m_awoken = true;
				if (mb != null)
					Call(mb, "Awake");
				if (b.m_destroyed)
					return;
				active = b.m_gameObject.activeInHierarchy;
			}
			bool live = active && b.m_enabled;
			if (live == b.m_live)
				return;
			b.m_live = live;
			if (mb == null)
				return;
			if (live)
				Call(mb, "OnEnable");
			else
			{
				Call(mb, "OnDisable");
				if (!active)
					StopCoroutines(mb, c => true);
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_live && b.m_started)
					Call(b, message);
		}

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + args;
			if (s_methods.TryGetValue(key, out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			s_methods[key] = m;
			return m;
		}

		// Calls a message method (private ones too); an exception is logged and the frame goes on.
		internal static object Call(MonoBehaviour b, string name)
		{
			return Invoke(b, name);
		}

		internal static object Invoke(MonoBehaviour b, string name, params object[] args)
		{
			if (args == null)
				args = new object[] { null };
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null && args.Length == 1 && args[0] == null)
			{
				args = new object[0];
				m = FindMethod(b.GetType(), name, 0);
			}
			if (m == null)
				return null;
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_owner = owner, m_routine = routine, m_method = method };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.m_owner == (object)owner && match(c))
				{
					c.m_done = true;
					s_coroutines.Remove(c);
				}
		}

		static void Advance(Coroutine c)
		{
			while (c.m_stack.Count > 0 && !c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (c.m_done)
					return;
				if (!more)
				{
					c.m_stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.m_stack.Push(nested);
					continue;
				}
				c.m_wait = y;
				c.m_resumeFrame = FrameCount + 1;
				if (y is WaitForSeconds w)
					c.m_resumeTime = s_time + w.m_seconds;
				return;
			}
			c.m_done = true;
			s_coroutines.Remove(c);
		}

		// phase: WaitForFixedUpdate, WaitForEndOfFrame, or null for the resumes after Update.
		static void RunCoroutines(Type phase)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done)
					continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy)
				{
					c.m_done = true;
					s_coroutines.Remove(c);
					continue;
				}
				object w = c.m_wait;
				bool endOfFrame = w is WaitForEndOfFrame, fixedUpdate = w is WaitForFixedUpdate;
				if (phase == typeof(WaitForEndOfFrame) ? !endOfFrame : phase == typeof(WaitForFixedUpdate) ? !fixedUpdate : endOfFrame || fixedUpdate)
					continue;
				bool ready;
				if (w is WaitForSeconds)
					ready = s_time >= c.m_resumeTime;
				else if (w is Coroutine other)
					ready = other.m_done;
				else if (w is AsyncOperation op)
					ready = op.isDone;
				else
					ready = endOfFrame || FrameCount >= c.m_resumeFrame;
				if (ready)
					Advance(c);
			}
		}
		#endregion

		#region Destroy and clone
		internal static void Destroy(Object obj, bool immediate)
		{
			if (obj == null)
				return;
			if (immediate)
				DestroyNow(obj);
			else if (!s_destroyQueue.Contains(obj))
				s_destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				var objects = new List<GameObject>();
				Collect(go, objects);
				foreach (GameObject g in objects)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour b && b.m_live)
						{
							b.m_live = false;
							Call(b, "OnDisable");
						}
				// Unlinked before it is marked: a destroyed object equals null, and so every other destroyed one.
				if (go.transform.m_parent != null)
					go.transform.m_parent.m_children.Remove(go.transform);
				s_roots.Remove(go);
				foreach (GameObject g in objects)
				{
					foreach (Component c in g.m_components.ToArray())
						DestroyComponent(c);
					g.m_destroyed = true;
				}
			}
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour b && b.m_live)
				{
					b.m_live = false;
					Call(b, "OnDisable");
				}
				comp.m_gameObject.m_components.Remove(comp);
				DestroyComponent(comp);
			}
			else
				obj.m_destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.m_children.ToArray())
				Collect(t.gameObject, list);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed)
				return;
			if (c is MonoBehaviour b)
			{
				StopCoroutines(b, x => true);
				if (b.m_awoken)
					Call(b, "OnDestroy");
				s_behaviours.Remove(b);
			}
			c.m_destroyed = true;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.CloneShallow();
				copy.m_destroyed = false;
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Placeholder.CloneTree(source, map, s_behaviours);
			root.name = source.name + "(Clone)";
			if (parent != null)
			{
				root.transform.m_parent = parent;
				parent.m_children.Add(root.transform);
			}
			else
				AddRoot(root);
			Refresh(root);
			return map[original];
		}
		#endregion

		internal static void ApplicationQuit()
		{
			QuitRequested = true;
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (!b.m_destroyed)
					Call(b, "OnApplicationQuit");
		}
	}
}
