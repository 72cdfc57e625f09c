// Stand-in for NGUI's UIToggle: a checkbox; turning one of a group on turns the others off.
using System.Collections.Generic;

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> m_List = new List<UIToggle>();

	public int group;
	bool m_Value;

	public bool value
	{
		get { return m_Value; }
		set
		{
			if (value && group != 0)
			{
				foreach (UIToggle other in m_List.ToArray())
					if (other != this && other.group == group) other.m_Value = false;
			}
			m_Value = value;
		}
	}

	void OnEnable() { m_List.Add(this); }
	void OnDisable() { m_List.Remove(this); }

	/// <summary>
	/// A click flips the toggle, but a toggle of a group cannot be clicked off.
	/// </summary>
	void OnClick()
	{
		if (enabled && (group == 0 || !m_Value)) value = !m_Value;
	}
}
