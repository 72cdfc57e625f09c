// Stand-in for NGUI's UIPopupList: a list of items and the chosen one; a change runs onChange.
using System.Collections.Generic;

public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string m_Selected;

	public string value
	{
		get { return m_Selected; }
		set
		{
			if (m_Selected == value) return;
			m_Selected = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}
