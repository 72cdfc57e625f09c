using UnityEngine;

/// <summary>
/// Equipment slot onto which inventory items can be dragged.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item in the equipment slot should be kept in sync with the currently equipped item.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// Without equipment the slot always reports empty.
			return (equipment != null ? equipment.GetItem(slot) : null);
		}
	}

	/// <summary>
	/// When an item is picked up, unequip it first.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the dropped item comes back unchanged, so nothing is swapped.
		if (equipment != null) return equipment.Replace(slot, item);
		return item;
	}
}
