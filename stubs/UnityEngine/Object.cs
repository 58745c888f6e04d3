// Stand-in for the Unity engine: Object, with "destroyed equals null", Destroy and Instantiate
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unity's Object also has FindObjectOfType and FindObjectsOfType, neither of which this stub
	/// defines.
	/// </summary>
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name = "";
		[NonSerialized] int id = ++lastId;
		static int lastId;

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }
		// Fills an asset from its file (Resources.Load)
		internal virtual void LoadAsset(byte[] bytes) { }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Host.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
		// The host's scene load is a fresh start, so nothing to keep here
		public static void DontDestroyOnLoad(Object o) { }

		/// <summary>
		/// Unity also has a generic Instantiate&lt;T&gt; and overloads that take a parent
		/// Transform, while this stub has only these two, which return Object.
		/// </summary>
		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies a GameObject tree (or the tree of a component), then wakes the copy; other objects are copied field by field
		static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(go.transform, null, map);
			root.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map, 0);
			if (position.HasValue) {
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			if (root.activeInHierarchy) Host.Propagate(root, true);
			return map[original];
		}

		static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map) {
			GameObject src = t.gameObject, g = new GameObject(src.name);
			g._active = src._active;
			g.layer = src.layer;
			g.hideFlags = src.hideFlags;
			g.transform.Attach(parent);
			g.transform.localPosition = t.localPosition;
			g.transform.localRotation = t.localRotation;
			g.transform.localScale = t.localScale;
			map[src] = g;
			map[t] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) {
					Component n = g.Create(c.GetType());
					if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
					map[c] = n;
				}
			foreach (Transform child in t.children) CopyTree(child, g.transform, map);
			return g;
		}

		// Unity's serialisation rule for scripts (public or [SerializeField] fields of serialisable types);
		// engine components copy every field of theirs
		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth) {
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static bool Serializable(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Namespace == "UnityEngine" || PlainSerializable(t);
		}
		static bool PlainSerializable(Type t) {
			return t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a) {
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) r.Add(CopyValue(e, map, depth));
				return r;
			}
			if (!PlainSerializable(v.GetType()) || depth > 7) return v;
			Type vt = v.GetType();
			object n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
			CopyFields(v, n, vt, map, depth + 1);
			return n;
		}
	}
}
