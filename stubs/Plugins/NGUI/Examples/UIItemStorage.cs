// Stand-in for NGUI's inventory example UIItemStorage: a fixed number of item places.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> m_Items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return slot < m_Items.Count ? m_Items[slot] : null;
	}

	/// <summary>
	/// Puts the item in the place and returns the one that was there; a place past the maximum
	/// takes nothing.
	/// </summary>
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot >= maxItemCount) return item;
		while (m_Items.Count <= slot) m_Items.Add(null);
		InvGameItem prev = m_Items[slot];
		m_Items[slot] = item;
		return prev;
	}
}
