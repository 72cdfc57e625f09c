// Stand-in for NGUI's EventDelegate: a callback that a widget runs when it changes.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback m_Callback;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public void Execute()
	{
		if (m_Callback != null) m_Callback();
	}

	/// <summary>
	/// A callback already in the list is not added twice.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = list.Find(d => d.m_Callback == callback);
		if (del != null) return del;
		del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}
