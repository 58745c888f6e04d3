// Stand-in for the Unity engine: MonoBehaviour (script messages found by reflection, coroutines)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unity's MonoBehaviour also has Invoke, InvokeRepeating, CancelInvoke and print, none of
	/// which this stub defines.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Pick(methodName, value, value != null, out object[] args);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(c => c == routine); }
		public void StopCoroutine(string methodName) { Host.StopCoroutines(c => c.owner == this && c.methodName == methodName); }
		public void StopAllCoroutines() { Host.StopCoroutines(c => c.owner == this); }

		internal override void Activate() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
			if (_enabled && !live) {
				live = true;
				Call("OnEnable");
			}
		}
		internal override void Disable() {
			if (!live) return;
			live = false;
			Call("OnDisable");
		}
		internal override void Deactivate() {
			Disable();
			StopAllCoroutines();
		}
		internal override void Destroyed() {
			StopAllCoroutines();
			if (awoken) Call("OnDestroy");
		}

		// Message methods of a script type by name, most derived first, any visibility
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		MethodInfo Pick(string name, object value, bool hasValue, out object[] args) {
			if (!methods.TryGetValue((GetType(), name), out MethodInfo[] found)) {
				var list = new List<MethodInfo>();
				for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
				methods[(GetType(), name)] = found = list.ToArray();
			}
			args = null;
			foreach (MethodInfo m in found) {
				ParameterInfo[] p = m.GetParameters();
				if (hasValue && p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) {
					args = new object[] { value };
					return m;
				}
			}
			foreach (MethodInfo m in found) if (m.GetParameters().Length == 0) return m;
			foreach (MethodInfo m in found) {
				Type pt = m.GetParameters()[0].ParameterType;
				if (hasValue) continue;
				args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
				return m;
			}
			return null;
		}
		// Calls a message; a method returning IEnumerator runs as a coroutine (Start, OnEnable...)
		internal bool Call(string name, object value = null, bool hasValue = false) {
			MethodInfo m = Pick(name, value, hasValue, out object[] args);
			if (m == null) return false;
			try {
				if (m.Invoke(this, args) is IEnumerator e && name != "Awake") StartCoroutine(e);
			} catch (Exception e) {
				Host.Report(e);
			}
			return true;
		}
	}
}
