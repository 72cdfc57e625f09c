// Stand-in for the Unity engine (UnityEngine): Animator, which records the state and parameters it is given. Its
// controller is the plainest one, named in the scene: setting the bool parameter m_Parameter enters a state whose clip
// lasts m_Length seconds, and the clip's event at its end sends m_Event to the object (clearing the parameter leaves
// the state). It is a MonoBehaviour here only so that the frame loop advances it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : MonoBehaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		internal string m_State;
		public string m_Parameter;
		public float m_Length;
		public string m_Event;
		float m_Left = -1f;

		public void SetBool(string name, bool value)
		{
			if (name == m_Parameter && value != GetBool(name)) m_Left = value ? m_Length : -1f;
			m_Bools[name] = value;
		}
		public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool v) && v;
		public void Play(string stateName) { m_State = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { m_State = stateName; }

		void Update()
		{
			if (m_Left < 0f || (m_Left -= Time.deltaTime) > 0f) return;
			m_Left = -1f;
			gameObject.SendMessage(m_Event);
		}
	}
}
