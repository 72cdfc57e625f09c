// Stand-in for the Unity engine (UnityEngine): Animator, which only records the state and parameters it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		internal string m_State;

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool v) && v;
		public void Play(string stateName) { m_State = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { m_State = stateName; }
	}
}
