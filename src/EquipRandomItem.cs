using UnityEngine;

/// <summary>
/// Example script showing how to create a random inventory item and equip it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Nothing happens without equipment or when the first database holds no items.
		if (equipment == null) return;

		// Use the first database
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		// Create a random equippable item
		int max = (int)InvGameItem.Quality.Legendary + 1;
		int index = Random.Range(0, list.Count);
		// The position in the list, not a database ID, becomes the new item's ID.
		InvBaseItem baseItem = list[index];

		// Create the item and set a random level
		InvGameItem newItem = new InvGameItem(index, baseItem);
		// The upper bound is excluded, so max still allows Legendary.
		newItem.quality = (InvGameItem.Quality)Random.Range(0, max);
		newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(newItem);
	}
}
