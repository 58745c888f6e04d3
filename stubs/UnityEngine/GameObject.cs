// Stand-in for the Unity engine: GameObject (components, activation, messages, Find)
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unity's GameObject also has tag, CompareTag, FindWithTag, GetComponents,
	/// GetComponentInParent and BroadcastMessage, none of which this stub defines.
	/// </summary>
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool _active = true;
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		// An asset's holder (Resources) is kept out of the scene
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			transform._go = this;
			components.Add(transform);
			if (inScene) Host.objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) {
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) Host.Propagate(this, value);
		}

		// Makes the component without any message (Instantiate, AddComponent)
		internal Component Create(Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			c._go = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			foreach (object r in t.GetCustomAttributes(true))
				if (r.GetType().Name.StartsWith("RequireComponent")) foreach (FieldInfo f in r.GetType().GetFields())
					if (f.FieldType == typeof(Type) && f.GetValue(r) is Type need && GetComponent(need) == null) AddComponent(need);
			Component c = Create(t);
			if (activeInHierarchy) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) {
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		// Depth first, this object first, active objects only
		public T GetComponentInChildren<T>() {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		/// <summary>
		/// Unity also offers an includeInactive overload, but this stub has none, so children that
		/// are not active in the hierarchy are always skipped.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			var r = new List<T>();
			Collect(transform, r);
			return r.ToArray();
		}
		static void Collect<T>(Transform t, List<T> r) {
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T x && !c.destroyed) r.Add(x);
			foreach (Transform child in t.children) Collect(child, r);
		}

		// Calls the method of that name (any visibility, inherited too) on every script of the object, active or not
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		/// <summary>
		/// Unity lets the value and options be left out, with options defaulting to
		/// RequireReceiver, while this stub always needs the options argument.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }
		void Send(string methodName, object value, bool hasValue, SendMessageOptions options) {
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) found |= b.Call(methodName, value, hasValue);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only, by name or by path ("A/B", "/Root/B")
		public static GameObject Find(string name) {
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Host.objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!rooted || t == null)) return g;
			}
			return null;
		}
	}
}
