// Stand-in for NGUI's inventory example InvGameItem: one item with its quality and level.
using System;

[Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
	}

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	int m_BaseItemID;
	InvBaseItem m_BaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		m_BaseItemID = id;
		m_BaseItem = bi;
	}

	public int baseItemID { get { return m_BaseItemID; } }
	public InvBaseItem baseItem { get { return m_BaseItem; } }
}
