using UnityEngine;

/// <summary>
/// Storage slot onto which inventory items can be dragged.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into the storage. Several slots can share one storage with different indexes.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Item in the storage slot should be kept in sync with the one in the storage.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// Without storage the slot always reports empty.
			return (storage != null ? storage.GetItem(slot) : null);
		}
	}

	/// <summary>
	/// Ask the storage script to release the item.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item passed in is returned as is.
		if (storage != null) return storage.Replace(slot, item);
		return item;
	}
}
