// Stand-in for the Unity 4 engine (UnityEngine): Object, GameObject, Component, Behaviour, Transform, cloning and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool flag_destroyed;
		internal string str_name = "";
		public virtual string name { get { return str_name; } set { str_name = value; } }
		/// <summary>
		/// RuntimeHelpers.GetHashCode is not guaranteed to be unique, so two live objects can share
		/// an ID in this stub, unlike Unity, where each object's instance ID is unique.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return (object)o == null || o.flag_destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (o as Object); }
		public override int GetHashCode() { return GetInstanceID(); }
		/// <summary>
		/// This stub uses the short type name, while Unity puts the namespace-qualified name, such
		/// as UnityEngine.GameObject, in the parentheses.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.pending_destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.flag_keep = true;
		}
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t) {
			List<Object> res = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) res.Add(go);
				foreach (Component c in go.components) if (t.IsInstanceOfType(c) && !c.flag_destroyed) res.Add(c);
			}
			return res.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object o = original is Material ? new Material((Material)original) : (Object)original.MemberwiseClone();
				o.str_name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(src, null, map, made);
			foreach (KeyValuePair<object, object> kv in map.ToArray())
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			root.str_name = src.name + "(Clone)";
			Transform t = root.transform;
			t.localScale = src.transform.localScale;
			t.position = pos ?? src.transform.position;
			t.rotation = rot ?? src.transform.rotation;
			foreach (GameObject go in made) Engine.objects.Add(go);
			foreach (GameObject go in made)
				foreach (Component c in go.components.ToArray()) c.EngineRefresh();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag; go.layer = src.layer; go.flag_active = src.flag_active;
			made.Add(go);
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (parent != null) { t.p_parent = parent; parent.children.Add(t); }
			foreach (Component c in src.components) {
				if (c is Transform || c.flag_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, t, map, made);
			return go;
		}

		static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// For script classes this stub copies only public fields. Unity also copies
					// private fields marked with SerializeField, which this stub never checks.
					if (!EngineType(t) && !f.IsPublic) continue;
					object v;
					if (CopyValue(f.GetValue(from), f.FieldType, map, out v, 0)) f.SetValue(to, v);
				}
			}
			if (from is Behaviour) ((Behaviour)to).flag_enabled = ((Behaviour)from).flag_enabled;
			if (to is Renderer) ((Renderer)to).flag_own_material = false;
		}

		static bool CopyValue(object v, Type ft, Dictionary<object, object> map, out object res, int depth) {
			res = v;
			if (typeof(Delegate).IsAssignableFrom(ft) || depth > 7) return false;
			if (v == null || v is string || ft.IsPrimitive || ft.IsEnum) return true;
			object m;
			if (v is Object) { if (map.TryGetValue(v, out m)) res = m; return true; }
			if (v is Array) {
				Array a = (Array)v;
				Type et = ft.IsArray ? ft.GetElementType() : v.GetType().GetElementType();
				Array na = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; CopyValue(a.GetValue(i), et, map, out e, depth + 1); na.SetValue(e, i); }
				res = na;
				return true;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object e in (IList)v) { object ne; CopyValue(e, et, map, out ne, depth + 1); nl.Add(ne); }
				res = nl;
				return true;
			}
			if (vt.IsValueType) return true;
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !vt.IsGenericType) {
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object fv;
						if (CopyValue(f.GetValue(v), f.FieldType, map, out fv, depth + 1)) f.SetValue(n, fv);
					}
				res = n;
				return true;
			}
			return false;
		}
	}


	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool flag_active = true, flag_keep, flag_prefab;
		Transform p_transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register) {
			str_name = name;
			p_transform = new Transform();
			p_transform.go = this;
			components.Add(p_transform);
			if (register) Engine.objects.Add(this);
		}

		public Transform transform { get { return p_transform; } }
		public bool activeInHierarchy {
			get { return flag_active && !flag_prefab && (p_transform.p_parent == null || p_transform.p_parent.go.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) {
			if (flag_active == value) return;
			flag_active = value;
			RefreshTree();
		}
		internal void RefreshTree() {
			foreach (Component c in components.ToArray()) c.EngineRefresh();
			foreach (Transform t in p_transform.children.ToArray()) t.gameObject.RefreshTree();
		}

		public static GameObject Find(string name) {
			// Only a whole-name match is found here, while Unity also accepts a path with slashes
			// to reach a child through the hierarchy.
			foreach (GameObject go in Engine.objects) if (go.name == name && go.activeInHierarchy && !go.flag_destroyed) return go;
			return null;
		}

		public Component AddComponent(Type t) {
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			components.Add(c);
			c.EngineRefresh();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) {
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no class " + className); return null; }
			return AddComponent(t);
		}

		public Component GetComponent(Type t) {
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.flag_destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (Component c in components) if (c is T && !c.flag_destroyed) return (T)(object)c; return default(T); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.flag_destroyed).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) {
			List<Component> res = new List<Component>();
			Collect(t, includeInactive, res);
			return res.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type t, bool inactive, List<Component> res) {
			if (!inactive && !activeInHierarchy) return;
			res.AddRange(GetComponents(t));
			foreach (Transform ch in p_transform.children) ch.gameObject.Collect(t, inactive, res);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? str_name : go.name; } set { if (go != null) go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		internal virtual void EngineRefresh() { }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
	}

	public class Behaviour : Component {
		internal bool flag_enabled = true, flag_awake, flag_on;
		public bool enabled { get { return flag_enabled; } set { if (flag_enabled == value) return; flag_enabled = value; EngineRefresh(); } }
		internal override void EngineRefresh() {
			if (flag_destroyed || go == null) return;
			bool act = go.activeInHierarchy;
			if (act && !flag_awake) { flag_awake = true; EngineAwake(); }
			bool on = act && flag_enabled && flag_awake && !flag_destroyed && go.activeInHierarchy;
			if (on && !flag_on) { flag_on = true; EngineEnable(); }
			else if (!on && flag_on) { flag_on = false; EngineDisable(); }
		}
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
	}

	public class Transform : Component {
		internal Transform p_parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return p_parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform value, bool keep_world = true) {
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			if (p_parent != null) p_parent.children.Remove(this);
			p_parent = value;
			if (value != null) value.children.Add(this);
			if (keep_world) {
				position = pos; rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : scale.x, ps.y != 0 ? scale.y / ps.y : scale.y, ps.z != 0 ? scale.z / ps.z : scale.z);
			}
			if (value != null && value.go.flag_prefab) Engine.MakePrefab(go);
			go.RefreshTree();
		}
		public Transform root { get { Transform t = this; while (t.p_parent != null) t = t.p_parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		public Vector3 position {
			get { return p_parent == null ? localPosition : p_parent.TransformPoint(localPosition); }
			set { localPosition = p_parent == null ? value : p_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return p_parent == null ? localRotation : p_parent.rotation * localRotation; }
			set { localRotation = p_parent == null ? value : Quaternion.Inverse(p_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return p_parent == null ? localScale : Vector3.Scale(p_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return p_parent == null ? v : p_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (p_parent != null) p = p_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(localScale.x != 0 ? v.x / localScale.x : 0, localScale.y != 0 ? v.y / localScale.y : 0, localScale.z != 0 ? v.z / localScale.z : 0);
		}

	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1, m_Type2;
		/// <summary>
		/// Only the one-type constructor exists in this stub. Unity also has two- and three-type
		/// forms that fill m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
