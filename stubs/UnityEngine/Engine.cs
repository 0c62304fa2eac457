// Engine stand-in (not Unity): the player loop in simulated time. It keeps the scene's objects,
// sends the scripts their messages in Unity's order, runs coroutines and Invoke, sends pointer
// events, deep-copies hierarchies for Instantiate and loads scenes at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly List<Exception> errors = new List<Exception>();
		internal static Vector3 pointer;
		internal static bool pointerHeld, pointerWasHeld;
		internal static string activeScene = "", pendingScene;
		internal static LoadSceneMode pendingMode;
		// While the host builds a scene, Awake and OnEnable wait until the whole scene is there.
		static bool loading;
		static double fixedTime;
		static GameObject mouseTarget;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string name;
			public double wakeAt;
			public int frame;
			public bool done;
		}

		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message if the script has it. An exception is logged and the game goes on, as in Unity.</summary>
		internal static void Send(MonoBehaviour script, string message)
		{
			MethodInfo m = Method(script.GetType(), message);
			if (m == null)
				return;
			try
			{
				m.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		static List<MonoBehaviour> Scripts(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb)
					list.Add(mb);
			return list;
		}

		static List<MonoBehaviour> AllScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					list.AddRange(Scripts(go));
			return list;
		}

		static void WakeOne(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Send(mb, "OnEnable");
			}
		}

		static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in Scripts(go))
				WakeOne(mb);
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static void Sleep(GameObject go, bool destroy)
		{
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active || destroy)
					Sleep(child.gameObject, destroy);
			foreach (MonoBehaviour mb in Scripts(go))
			{
				if (mb.live)
				{
					mb.live = false;
					Send(mb, "OnDisable");
				}
				if (destroy && mb.awoken)
					Send(mb, "OnDestroy");
				foreach (Routine r in routines)
					if (r.owner == mb)
						r.done = true;
			}
			if (!destroy)
				return;
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void Added(Component c)
		{
			if (!loading && c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
				WakeOne(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!nowActive)
				Sleep(go, false);
			else if (!loading)
				Wake(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || loading || !mb.awoken || !mb.gameObject.activeInHierarchy)
				return;
			if (mb.enabled)
				WakeOne(mb);
			else if (mb.live)
			{
				mb.live = false;
				Send(mb, "OnDisable");
			}
		}

		static void DestroyTree(GameObject go)
		{
			Sleep(go, true);
			go.transform.SetParent(null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine r = new Routine { owner = owner, steps = steps, name = name };
			routines.Add(r);
			Step(r);
		}

		/// <summary>
		/// Only WaitForSeconds delays a routine here; any other yielded value, a nested IEnumerator
		/// or Coroutine included, resumes it in the next frame, whereas Unity waits for a nested
		/// routine to finish.
		/// </summary>
		static void Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext())
				{
					r.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				r.done = true;
				Report(e);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = Time.frame;
			r.wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name)
					r.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Pending { owner = owner, method = method, at = Time.now + time });
		}

		/// <summary>
		/// Copies the hierarchy: names, active states, transforms and each component's serialized
		/// fields (public or [SerializeField]); references into the copied hierarchy point at the
		/// copies, other fields keep the values a new component starts with.
		/// </summary>
		internal static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject original is handled here; Unity also accepts a component, clones
			// that component's whole object and returns the matching component of the copy.
			GameObject source = original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (Serialized(f))
								f.SetValue(pair.Value, Copy(f.GetValue(c), map));
			if (!loading)
				Wake(clone);
			return clone as T;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			Transform st = source.transform;
			GameObject clone = new GameObject(source.name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			clone.active = source.active;
			map[source] = clone;
			map[st] = clone.transform;
			clone.transform.localPos = st.localPos;
			clone.transform.localScl = st.localScl;
			clone.transform.rot = st.rot;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType());
					clone.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, map).transform.SetParent(clone.transform);
			return clone;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializedType(f.FieldType);
		}

		static bool SerializedType(Type t)
		{
			if (t.IsArray)
				return SerializedType(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && SerializedType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string)
				return value;
			Object asset = value as Object;
			if (!(asset is null))
			{
				Object mapped;
				return map.TryGetValue(asset, out mapped) ? mapped : asset;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum)
				return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					copy.Add(Copy(item, map));
				return copy;
			}
			object fresh = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f))
					f.SetValue(fresh, Copy(f.GetValue(value), map));
			return fresh;
		}

		/// <summary>One frame: Start, FixedUpdate every 0.02 s, pointer events, Update, tweens, coroutines, Invoke, then a pending scene load.</summary>
		internal static void Frame(float dt)
		{
			// This frame sends no LateUpdate, unlike Unity, which calls it on live scripts after
			// Update.
			Time.delta = dt;
			Time.now += dt;
			Time.frame++;
			foreach (MonoBehaviour mb in AllScripts())
				if (mb.live && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			for (fixedTime += dt; fixedTime >= 0.02 - 1e-9; fixedTime -= 0.02)
				foreach (MonoBehaviour mb in AllScripts())
					if (mb.live && mb.started)
						Send(mb, "FixedUpdate");
			PointerEvents();
			foreach (MonoBehaviour mb in AllScripts())
				if (mb.live && mb.started)
					Send(mb, "Update");
			DG.Tweening.DOTween.Step(dt);
			foreach (Routine r in routines.ToArray())
				if (!r.done && r.frame < Time.frame && Time.now + 1e-6 >= r.wakeAt)
					Step(r);
			routines.RemoveAll(r => r.done);
			foreach (Pending p in invokes.ToArray())
				if (Time.now + 1e-6 >= p.at)
				{
					invokes.Remove(p);
					if (p.owner != null)
						Send(p.owner, p.method);
				}
			keysDown.Clear();
			pointerWasHeld = pointerHeld;
			if (pendingScene != null)
				LoadPending();
		}

		static void PointerEvents()
		{
			Camera cam = Camera.main;
			Vector3 world = cam == null ? pointer : cam.ScreenToWorldPoint(pointer);
			GameObject picked = Pick(world);
			if (pointerHeld && !pointerWasHeld)
			{
				mouseTarget = picked;
				SendToScripts(mouseTarget, "OnMouseDown");
				EasyTouch.Raise(EasyTouch.Phase.Start, pointer, picked);
			}
			else if (pointerHeld)
			{
				SendToScripts(mouseTarget, "OnMouseDrag");
				EasyTouch.Raise(EasyTouch.Phase.Down, pointer, picked);
			}
			else if (pointerWasHeld)
			{
				SendToScripts(mouseTarget, "OnMouseUp");
				mouseTarget = null;
				EasyTouch.Raise(EasyTouch.Phase.Up, pointer, picked);
			}
		}

		static void SendToScripts(GameObject go, string message)
		{
			if (go != null)
				foreach (MonoBehaviour mb in Scripts(go))
					if (mb.live)
						Send(mb, message);
		}

		/// <summary>The active object whose enabled collider holds the point; the nearest to the camera wins.</summary>
		internal static GameObject Pick(Vector3 world)
		{
			GameObject best = null;
			foreach (GameObject go in objects)
			{
				// Only a BoxCollider2D makes an object pickable here; Unity also sends OnMouse
				// messages to objects with other 2D or 3D colliders.
				BoxCollider2D col = go.GetComponent<BoxCollider2D>();
				if (col != null && col.enabled && go.activeInHierarchy && col.bounds.Contains2D(world)
					&& (best == null || go.transform.position.z <= best.transform.position.z))
					best = go;
			}
			return best;
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			if (pendingMode == LoadSceneMode.Single)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad)
						DestroyTree(go);
			activeScene = name;
			loading = true;
			try
			{
				// Every sceneLoaded handler, game scripts' handlers included, runs here before the
				// Awake and OnEnable of the objects built for the scene, whereas Unity raises
				// sceneLoaded only after the loaded scene's objects have had Awake and OnEnable.
				SceneManager.RaiseLoaded(new Scene { name = name }, pendingMode);
			}
			catch (Exception e)
			{
				Report(e);
			}
			loading = false;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Wake(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyTree(go);
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			keysDown.Clear();
			errors.Clear();
			pointerHeld = pointerWasHeld = false;
			mouseTarget = null;
			activeScene = "";
			pendingScene = null;
			Time.now = 0;
			Time.frame = 0;
			fixedTime = 0;
			SceneManager.ClearHandlers();
			DG.Tweening.DOTween.KillAll();
			PlayerPrefs.Forget();
		}
	}
}
