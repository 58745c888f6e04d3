// Stand-in for the Unity engine: the host's side (load a scene, run frames, deliver input, pause and quit) and the player loop
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loading;
		static readonly Queue<Vector2> touches = new Queue<Vector2>();
		static readonly Queue<KeyCode> keys = new Queue<KeyCode>();

		// Every live GameObject, in creation order
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		// Resets the world, builds the scene with Awake/OnEnable held back, then wakes it
		public static void LoadScene(string name, Action build) {
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touches.Clear();
			keys.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Application.loadedLevelName = name;
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && g.activeInHierarchy) c.Activate();
			Flush();
		}

		// One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, Destroy, end-of-frame coroutines
		public static void Frame() {
			Time.Advance();
			Input.Begin(touches.Count > 0 ? touches.Dequeue() : (Vector2?)null, keys.Count > 0 ? keys.Dequeue() : (KeyCode?)null);
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Scripts())
					if (b.live && !b.started && !b.destroyed) {
						any = b.started = true;
						b.Call("Start");
					}
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f) {
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				Send("FixedUpdate");
				Time.inFixed = false;
			}
			Send("Update");
			RunCoroutines(false);
			Send("LateUpdate");
			Flush();
			RunCoroutines(true);
			Flush();
			Input.End();
		}

		// Runs frames until that much game time has passed
		public static void Wait(float seconds) {
			double end = Time.now + seconds;
			while (Time.now < end - 1e-4) Frame();
		}

		// A tap at a screen point during the next frame (mouse button 0 down and up)
		public static void Touch(Vector2 screenPoint) { touches.Enqueue(screenPoint); }
		// A key pressed during the next frame
		public static void Key(KeyCode k) { keys.Enqueue(k); }

		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in Scripts())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("OnApplicationPause", paused, true);
		}
		public static void Quit() {
			foreach (MonoBehaviour b in Scripts())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static List<MonoBehaviour> Scripts() {
			var r = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is MonoBehaviour b) r.Add(b);
			return r;
		}
		static void Send(string message) {
			foreach (MonoBehaviour b in Scripts())
				if (b.live && b.started && !b.destroyed) b.Call(message);
		}

		internal static void Report(Exception e) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine("[Exception] " + e);
		}

		// Life cycle: a new component on an active object, or an object whose activeInHierarchy changed
		internal static void Wake(Component c) { if (!loading) c.Activate(); }
		internal static void Propagate(GameObject g, bool on) {
			if (on && loading) return;
			foreach (Component c in g.components.ToArray()) {
				if (c.destroyed) continue;
				if (!on) c.Deactivate();
				else if (g.activeInHierarchy) c.Activate();
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject._active && !t.destroyed) Propagate(t.gameObject, on);
		}

		// Destroy(obj, t) takes effect here, at the end of the frame once its time has come
		static void Flush() {
			foreach (var p in destroyQueue.ToArray())
				if (p.Value <= Time.time + 1e-4f) {
					destroyQueue.Remove(p);
					DestroyNow(p.Key);
				}
		}
		internal static void DestroyNow(Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				if (g.activeInHierarchy) Propagate(g, false);
				g.transform.Attach(null);
				DestroyTree(g);
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (o is Component c) {
				c.Disable();
				c.Destroyed();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				o.destroyed = true;
				Resources.Forget(o);
			}
		}
		static void DestroyTree(GameObject g) {
			foreach (Component c in g.components.ToArray()) {
				c.Destroyed();
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
		}

		// Coroutines: run at once to their first yield, then resumed by the loop
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (owner.destroyed || routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(Predicate<Coroutine> which) {
			foreach (Coroutine c in coroutines.ToArray())
				if (which(c)) {
					c.done = true;
					coroutines.Remove(c);
				}
		}
		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && (endOfFrame ? c.endOfFrame : !c.endOfFrame && c.waitFor == null && c.frame < Time.frameCount && Time.now >= c.until - 1e-4))
					Step(c);
		}
		static void Step(Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (c.done) return;
			c.frame = Time.frameCount;
			c.until = 0;
			c.endOfFrame = false;
			c.waitFor = null;
			if (!more) {
				c.done = true;
				coroutines.Remove(c);
				// A coroutine waiting on this one goes on at once
				foreach (Coroutine p in coroutines.ToArray())
					if (p.waitFor == c && !p.done) {
						p.waitFor = null;
						Step(p);
					}
				return;
			}
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
			else if (y is WaitForEndOfFrame) c.endOfFrame = true;
			else if (y is Coroutine n) c.waitFor = n.done ? null : n;
			else if (y is IEnumerator e) {
				Coroutine child = c.owner.StartCoroutine(e);
				c.waitFor = child != null && !child.done ? child : null;
			}
		}
	}
}
