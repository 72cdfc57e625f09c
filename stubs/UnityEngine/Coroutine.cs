// Stand-in for the Unity engine (UnityEngine): Coroutine and the things a coroutine waits on (YieldInstruction, WaitForSeconds, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// isDone is fixed at true and progress at 1 in this stub, unlike Unity, where both follow
		/// the operation as it runs.
		/// </summary>
		public bool isDone => true;
		public float progress => 1f;
	}

	// A coroutine runs to its first yield at once, then is resumed once a frame when what it waits on is done.
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Done;
		object m_Wait;
		double m_ResumeAt;
		internal int m_Frame = -1;
		Coroutine m_Waiter;

		Coroutine() { }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: routine is null");
				return null;
			}
			if (!owner.m_GameObject.m_Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			owner.m_Coroutines.Add(c);
			s_Running.Add(c);
			c.Step();
			return c;
		}

		internal bool Ready()
		{
			if (m_Wait is WaitForSeconds) return Time.s_Time >= m_ResumeAt - 1e-5;
			if (m_Wait is WWW w) return w.isDone;
			if (m_Wait is Coroutine c) return c.m_Done;
			return true;
		}

		internal void Step()
		{
			while (!m_Done)
			{
				m_Frame = Time.frameCount;
				bool more;
				try { more = m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (m_Done) return;
				if (!more)
				{
					Stop();
					if (m_Waiter != null && !m_Waiter.m_Done) m_Waiter.Step();
					return;
				}
				object y = m_Routine.Current;
				if (y is IEnumerator nested) y = Start(m_Owner, nested, null);
				m_Wait = y;
				if (y is WaitForSeconds s) m_ResumeAt = Time.s_Time + s.m_Seconds;
				if (!(y is Coroutine c)) return;
				if (!c.m_Done)
				{
					c.m_Waiter = this;
					return;
				}
			}
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
			s_Running.Remove(this);
		}
	}
}
