using UnityEngine;

/// <summary>
/// Example script showing how to add items to the inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Equips one item of random quality and level for each listed ID. It adds InvEquipment if
	/// missing, then removes this component so it runs once.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Go through each item passed to us, creating a random item and equipping it
			int max = (int)InvGameItem.Quality.Legendary + 1;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int baseItemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(baseItemID);

				// Unknown IDs are skipped with a warning, and the remaining IDs are still
				// equipped.
				if (baseItem != null)
				{
					InvGameItem newItem = new InvGameItem(baseItemID, baseItem);
					// Integer Random.Range excludes its upper bound, so Legendary + 1 lets
					// Legendary be picked.
					newItem.quality = (InvGameItem.Quality)Random.Range(0, max);
					newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

					// Equip the item
					eq.Equip(newItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + baseItemID);
			}
		}
		Destroy(this);
	}
}
