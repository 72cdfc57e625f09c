// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the scripts: messages found by reflection, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Every MonoBehaviour attached and not destroyed, in the order they were added.
		internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
		internal bool m_Awoken, m_Started, m_OnEnabled;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public static void print(object message) => Debug.Log(message);

		internal override void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Message("Awake");
			}
			if (m_Enabled && !m_OnEnabled && !m_Destroyed && m_GameObject.m_Live)
			{
				m_OnEnabled = true;
				Message("OnEnable");
			}
		}

		internal override void Deactivate(bool stopCoroutines)
		{
			if (m_OnEnabled)
			{
				m_OnEnabled = false;
				Message("OnDisable");
			}
			if (stopCoroutines) StopAllCoroutines();
		}

		internal override void Destroying()
		{
			StopAllCoroutines();
			if (m_Awoken) Message("OnDestroy");
			s_All.Remove(this);
		}

		// A message the engine sends (Awake, Start, Update, ...): a method without parameters.
		internal void Message(string name)
		{
			MethodInfo m = Find(GetType(), name, null, true);
			if (m != null) Call(m, null);
		}

		// SendMessage: a method with no parameter or with one that takes the value.
		internal bool Receive(string name, object value)
		{
			MethodInfo m = Find(GetType(), name, value?.GetType(), false);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			Call(m, p.Length == 0 ? null : new[] { value ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) });
			return true;
		}

		void Call(MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) StartCoroutine(routine);
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		static MethodInfo Find(Type type, string name, Type argType, bool noArgs)
		{
			var key = (type, name, argType, noArgs);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo none = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0) none = none ?? m;
					else if (!noArgs && p.Length == 1 && (argType == null || p[0].ParameterType.IsAssignableFrom(argType))) { found = m; break; }
				}
				if (none != null && (noArgs || argType == null)) break;
			}
			found = found ?? none;
			s_Methods[key] = found;
			return found;
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Find(GetType(), methodName, value?.GetType(), false);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
			return Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Name == methodName) c.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Routine == routine) c.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && m_Coroutines.Contains(routine)) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
		}
	}
}
