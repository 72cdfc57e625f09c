// Stand-in for the Unity engine (UnityEngine): Object, the base of engine objects: null once destroyed, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextID;
		internal static readonly List<Object> s_ToDestroy = new List<Object>();
		internal bool m_Destroyed;
		int m_ID = ++s_NextID;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() => m_ID;

		static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && m_Destroyed;
		public override int GetHashCode() => m_ID;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Destroy takes effect at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object obj)
		{
			if (obj && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj) obj.DestroyNow();
		}

		internal virtual void DestroyNow() { m_Destroyed = true; }

		/// <summary>
		/// This does nothing here; in Unity it keeps the object alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (Object o in GameObject.AllObjects()) if (type.IsInstanceOfType(o) && (o is GameObject g ? g : ((Component)o).m_GameObject).m_Live) list.Add(o);
			return list.ToArray();
		}

		public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		// Clones a GameObject tree with its components as Unity does: serialised fields copied, references
		// into the tree pointed at the clones, then Awake/OnEnable on the clones that are active.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if ((object)src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_ID = ++s_NextID;
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
			}
			root.name = src.name + "(Clone)";
			if (place)
			{
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
			}
			root.Refresh();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			Transform from = src.transform, to = go.transform;
			map[from] = to;
			to.m_LocalPosition = from.m_LocalPosition;
			to.m_LocalRotation = from.m_LocalRotation;
			to.m_LocalScale = from.m_LocalScale;
			if ((object)parent != null)
			{
				to.m_Parent = parent;
				parent.m_Children.Add(to);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = (Component)Create(c.GetType());
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in from.m_Children) CloneTree(child.m_GameObject, to, map);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine) f.SetValue(dst, f.GetValue(src));
					else if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& CopyValue(f.FieldType, f.GetValue(src), map, depth, out object v)) f.SetValue(dst, v);
				}
			}
		}

		// What Unity serialises: primitives, enums, strings, structs, engine objects, [Serializable] classes,
		// and one-level arrays and List<> of those. Anything else keeps the clone's own initial value.
		static bool CopyValue(Type t, object v, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v != null && map.TryGetValue(v, out object clone)) result = clone;
				return true;
			}
			Type element = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType()
				: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (element != null)
			{
				if (element.IsArray || (element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>)) || !Serialisable(element)) return false;
				IList from = (IList)v;
				int count = from == null ? 0 : from.Count;
				IList to = t.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < count; i++)
				{
					CopyValue(element, from[i], map, depth + 1, out object e);
					if (t.IsArray) to[i] = e; else to.Add(e);
				}
				result = to;
				return true;
			}
			// Nested serialisable classes are copied only down to depth 7 here, while Unity's
			// serialiser goes down to 10 levels.
			if (!Serialisable(t) || depth >= 7) return false;
			object copy = Create(t);
			if (v != null) CopyFields(v, copy, map, depth + 1);
			result = copy;
			return true;
		}

		static bool Serialisable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
		}

		internal static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}
	}
}
