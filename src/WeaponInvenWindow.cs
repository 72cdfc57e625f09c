using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapon inventory, one WeaponInvenSlot per weapon cloned from the slot prefab into the grid.
/// In the upgrade mode it lists only the weapons that can be upgrade sources: not the upgraded
/// weapon and not a worn one.
/// </summary>
public class WeaponInvenWindow : MonoBehaviour
{
	UIGrid m_Grid;
	GameObject m_SlotPrefab;

	List<WeaponInvenSlot> m_SlotList = new List<WeaponInvenSlot>();

	[HideInInspector]
	public WeaponInvenSlotType m_SlotType = WeaponInvenSlotType.Inven;

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_Grid = NGUI_IDManager.FindInID<UIGrid>(9530);
		m_SlotPrefab = NGUI_IDManager.FindInID<Transform>(9531).gameObject;
	}

	WeaponInvenSlot GetEmptySlot()
	{
		for (int i = 0; i < m_SlotList.Count; ++i)
		{
			if (m_SlotList[i].m_isUse == false)
			{
				m_SlotList[i].m_isUse = true;
				return m_SlotList[i];
			}
		}

		GameObject pClone = NGUITools.AddChild(m_Grid.gameObject, m_SlotPrefab);
		WeaponInvenSlot pSlot = pClone.GetComponent<WeaponInvenSlot>();
		pSlot.m_isUse = true;
		m_SlotList.Add(pSlot);
		return pSlot;
	}

	public void UpdateInven()
	{
		for (int i = 0; i < m_SlotList.Count; ++i)
		{
			m_SlotList[i].m_isUse = false;
			m_SlotList[i].gameObject.SetActive(false);
		}

		List<WeaponItem> Inven = Main.m_UserData.m_WeaponInven.m_WeaponInven;
		for (int i = 0; i < Inven.Count; ++i)
		{
			WeaponItem pWeaponItem = Inven[i];
			if (m_SlotType == WeaponInvenSlotType.WeaponUpgrade
				&& (pWeaponItem == Main.m_MyUnitWindow.m_WeaponUpgradeWindow.m_pDestWeaponItem
					|| Main.m_UserData.m_UserEquipmentSlot.isEquippedItem(pWeaponItem.m_UniqueIndex)))
				continue;

			WeaponInvenSlot pSlot = GetEmptySlot();
			pWeaponItem.m_pWeaponInvenSlot = pSlot;
			pSlot.SetData(pWeaponItem, m_SlotType);
		}

		m_Grid.repositionNow = true;
	}
}
