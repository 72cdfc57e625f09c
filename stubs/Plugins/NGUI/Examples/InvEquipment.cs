// Stand-in for NGUI's inventory example InvEquipment: the items worn, one per slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] m_Items;

	/// <summary>
	/// Puts the item in its slot and returns the item it replaced; an item of another slot is
	/// handed back. (InvAttachmentPoint lives in the game's scripts, so nothing is attached.)
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = item != null ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None) return item;
		if (baseItem != null && baseItem.slot != slot) return item;
		if (m_Items == null) m_Items = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
		InvGameItem prev = m_Items[(int)slot - 1];
		m_Items[(int)slot - 1] = item;
		return prev;
	}

	public InvGameItem Equip(InvGameItem item)
	{
		return item != null && item.baseItem != null ? Replace(item.baseItem.slot, item) : item;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		if (slot == InvBaseItem.Slot.None || m_Items == null) return null;
		return m_Items[(int)slot - 1];
	}
}
