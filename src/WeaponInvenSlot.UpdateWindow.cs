using UnityEngine;

public partial class WeaponInvenSlot
{
	/// <summary>
	/// Shows the slot's weapon: icon, name, the stat it gives with its value, and the sell price
	/// (the value times 10, as in the upgrade preview). The slot type picks the buttons: setting and
	/// sell in the inventory, the check box for upgrade sources, and in the stat preview a mark
	/// telling whether the weapon is better than the one equipped in its slot.
	/// </summary>
	void UpdateWindow()
	{
		m_WeaponIcon.SetData(m_pWeaponItem);
		m_ItemNameLabel.text = m_pWeaponTable.weapon_name;
		m_ItemStateValueLabel.text = string.Format("{0:N0}", m_pWeaponItem.m_MultipleAddValue);
		m_SellPriceLabel.text = string.Format("[00FF37]{0:N0} [fff200]G", (int)(m_pWeaponItem.m_MultipleAddValue * 10));

		switch ((ITEMTYPE)m_pWeaponTable.weapon_type)
		{
			case ITEMTYPE.SWORD:		m_ItemStateLabel.text = "공격력"; break;
			case ITEMTYPE.SHIELD:		m_ItemStateLabel.text = "방어력"; break;
			case ITEMTYPE.ACCESSORY:	m_ItemStateLabel.text = "회피율"; break;
			default:					m_ItemStateLabel.text = "강화석"; break;
		}

		m_ButtonObjRoot.SetActive(m_SlotType == WeaponInvenSlotType.Inven);
		m_CheckBtnRoot.SetActive(m_SlotType == WeaponInvenSlotType.WeaponUpgrade);
		m_StatBtnRoot.SetActive(m_SlotType == WeaponInvenSlotType.Stat);
		m_CheckBox.value = m_pWeaponItem.m_isSourceWeapon;

		m_UporDownSprite.gameObject.SetActive(false);
		if (m_SlotType == WeaponInvenSlotType.Stat && m_pWeaponTable.wear_unit_id < 3 && m_pWeaponTable.weapon_type < 3)
		{
			WeaponItem pEquipped = Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem((ARMYTYPE)m_pWeaponTable.wear_unit_id, (EquipSlotType)m_pWeaponTable.weapon_type);
			if (pEquipped != null && pEquipped != m_pWeaponItem)
			{
				if (m_pWeaponItem.m_MultipleAddValue >= pEquipped.m_MultipleAddValue)
					m_UporDownSprite.spriteName = "ui_stat_up";
				else
					m_UporDownSprite.spriteName = "ui_stat_down";
				m_UporDownSprite.gameObject.SetActive(true);
			}
		}
	}
}
