// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, activity and the registry of live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every GameObject not yet destroyed, scene objects and prefab assets alike, in creation order.
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		// m_Live: active in the hierarchy of the scene (not a prefab asset), as last told to the components.
		internal bool m_ActiveSelf = true, m_Live, m_IsAsset, m_Dying;
		readonly Transform m_Transform;

		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which takes only 0 to 31 and
		/// logs an error for anything else.
		/// </summary>
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			m_Live = live;
			s_All.Add(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Refresh();
		}

		bool ComputeLive() => m_ActiveSelf && !m_Dying && ((object)m_Transform.m_Parent == null ? !m_IsAsset : m_Transform.m_Parent.m_GameObject.ComputeLive());

		// Tells the components (and down the tree) when the object starts or stops being live.
		// The whole subtree changes first, then its components hear of it, so an Awake sees its children live.
		internal void Refresh()
		{
			List<GameObject> changed = new List<GameObject>();
			Mark(changed);
			foreach (GameObject go in changed)
			{
				bool live = go.m_Live;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (go.m_Live != live) break;
					if (live) c.Activate(); else c.Deactivate(true);
				}
			}
		}

		void Mark(List<GameObject> changed)
		{
			bool live = ComputeLive();
			if (live == m_Live) return;
			m_Live = live;
			changed.Add(this);
			foreach (Transform t in m_Transform.m_Children) t.m_GameObject.Mark(changed);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb) MonoBehaviour.s_All.Add(mb);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 }) if (need != null && GetComponent(need) == null) AddComponent(need);
			}
			Component c = (Component)Create(type);
			Attach(c);
			if (m_Live) c.Activate();
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => Collect<T>(false, true, false);
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = Collect<T>(true, includeInactive, true); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() => Collect<T>(true, false, false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(true, includeInactive, false);

		public T GetComponentInParent<T>()
		{
			// Each parent is searched whether it is active or not in this stub, unlike Unity,
			// where this overload skips inactive objects.
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		T[] Collect<T>(bool children, bool includeInactive, bool first)
		{
			List<T> list = new List<T>();
			Collect(this, children, includeInactive, first, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool children, bool includeInactive, bool first, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components)
			{
				if (c is T t) list.Add(t);
				if (first && list.Count > 0) return;
			}
			if (children) foreach (Transform child in go.m_Transform.m_Children) { Collect(child.m_GameObject, true, includeInactive, first, list); if (first && list.Count > 0) return; }
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// Calls the method on every MonoBehaviour of this object, active or not, at any access level.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Inactive objects get the message too in this stub, unlike Unity, which sends nothing
			// to an object that is not active.
			if (!Receive(methodName, value) && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		// Calls the method on this object and its children that are active.
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in GetComponentsInChildren<Transform>()) received |= t.m_GameObject.Receive(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray()) if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= mb.Receive(methodName, value);
			return received;
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in s_All.ToArray())
			{
				if (!go.m_Live || go.name != path[path.Length - 1]) continue;
				Transform t = go.m_Transform;
				int i = path.Length - 2;
				for (; i >= 0 && (object)t.m_Parent != null && t.m_Parent.name == path[i]; i--) t = t.m_Parent;
				if (i < 0 && (!name.StartsWith("/") || (object)t.m_Parent == null)) return go;
			}
			return null;
		}

		internal static IEnumerable<Object> AllObjects()
		{
			foreach (GameObject go in s_All.ToArray())
			{
				yield return go;
				foreach (Component c in go.m_Components.ToArray()) yield return c;
			}
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed || m_Dying) return;
			m_Dying = true;
			Refresh();
			Finish();
			m_Transform.m_Parent?.m_Children.Remove(m_Transform);
		}

		void Finish()
		{
			m_Dying = true;
			foreach (Component c in m_Components.ToArray()) c.Destroying();
			foreach (Transform t in m_Transform.m_Children.ToArray()) t.m_GameObject.Finish();
			foreach (Component c in m_Components) c.m_Destroyed = true;
			s_All.Remove(this);
			m_Destroyed = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
