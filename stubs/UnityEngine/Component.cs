// Stand-in for the Unity engine: Component and Behaviour
using System;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject _go;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go != null ? _go.name : base.name; } set { if (_go != null) _go.name = value; else base.name = value; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }

		// The engine's side of the life cycle: the object became active (or the scene load ended) / inactive, or the component was disabled
		internal virtual void Activate() { }
		internal virtual void Deactivate() { }
		internal virtual void Disable() { }
		internal virtual void Destroyed() { }
	}

	public class Behaviour : Component {
		[NonSerialized] internal bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (destroyed || !gameObject.activeInHierarchy || Host.loading) return;
				if (value) Activate(); else Disable();
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}
}
