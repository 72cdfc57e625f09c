using UnityEngine;
using System.Collections;

/// <summary>
/// The my-units window: the equipped weapons of the three armies, the weapon inventory and the
/// weapon upgrade window. An inventory slot's buttons equip or sell its weapon.
/// </summary>
public class MyUnitWindow : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;

	[HideInInspector]
	public WeaponEquipWindow m_WeaponEquipWindow;
	[HideInInspector]
	public WeaponInvenWindow m_WeaponInvenWindow;
	[HideInInspector]
	public WeaponUpgradeWindow m_WeaponUpgradeWindow;

	bool m_isSendMessage = false;
	bool m_InitGUI = false;

	/// <summary>
	/// The three parts are found by id and set up here, since Main sends InitGUI only to its own
	/// children.
	/// </summary>
	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9500);
		NGUI_IDManager.SetButtonEvent(9501, gameObject, "CloseWindow");

		m_WeaponEquipWindow = NGUI_IDManager.FindInID<WeaponEquipWindow>(9502);
		m_WeaponInvenWindow = NGUI_IDManager.FindInID<WeaponInvenWindow>(9503);
		m_WeaponUpgradeWindow = NGUI_IDManager.FindInID<WeaponUpgradeWindow>(9504);

		m_WeaponEquipWindow.InitGUI();
		m_WeaponInvenWindow.InitGUI();
		m_WeaponUpgradeWindow.InitGUI();
	}

	/// <summary>
	/// The weapons and the equip data were loaded at login (Lobby).
	/// </summary>
	public void OpenWindow()
	{
		m_WeaponEquipWindow.UpdateWindow();
		m_WeaponInvenWindow.m_SlotType = WeaponInvenSlotType.Inven;
		m_WeaponInvenWindow.UpdateInven();

		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_WeaponUpgradeWindow.CloseWindow();
		m_MainPanel.Dismiss();
	}

	/// <summary>
	/// Puts the weapon in its army's slot of its kind (wear_unit_id 0-2 is the army, weapon_type
	/// 0-2 the slot) and sends the nine slots; other weapons, such as upgrade stones, are not worn.
	/// </summary>
	public void ClickSettingEquip(WeaponItem _pWeaponItem)
	{
		WeaponTable pWPT = _pWeaponItem.m_pWPT;
		if (pWPT.wear_unit_id > (int)ARMYTYPE.MAGICIAN || pWPT.weapon_type > (int)EquipSlotType.ACCESSORY)
			return;
		if (Main.m_UserData.m_UserEquipmentSlot.isEquippedItem(_pWeaponItem.m_UniqueIndex))
			return;

		string[] EquipIndex = new string[9];
		for (int i = 0; i < EquipIndex.Length; ++i)
		{
			WeaponItem pEquipped = Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem((ARMYTYPE)(i / 3), (EquipSlotType)(i % 3));
			EquipIndex[i] = (pEquipped != null) ? pEquipped.m_UniqueIndex : "-1";
		}
		EquipIndex[pWPT.wear_unit_id * 3 + pWPT.weapon_type] = _pWeaponItem.m_UniqueIndex;

		Main.m_UserData.m_UserEquipmentSlot.Send_SetEquipPacket(string.Join(",", EquipIndex));
	}

	/// <summary>
	/// An equipped weapon is not sold.
	/// </summary>
	public void ClickSellEquip(WeaponItem _pWeaponItem)
	{
		if (m_isSendMessage)
			return;
		if (Main.m_UserData.m_UserEquipmentSlot.isEquippedItem(_pWeaponItem.m_UniqueIndex))
			return;

		StartCoroutine(SendAndReceive_SellPacket(_pWeaponItem));
	}

	IEnumerator SendAndReceive_SellPacket(WeaponItem _pWeaponItem)
	{
		m_isSendMessage = true;

		yield return StartCoroutine(Main.m_PHPServerLayer.REQ_ItemSell(_pWeaponItem));

		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}

		m_isSendMessage = false;
	}

	/// <summary>
	/// Reply "sellweapon?1&amp;uniqueIndex`gold&amp;": the sold weapon leaves the inventory and gold
	/// is the total after the sale. "2" means the server has no such weapon.
	/// </summary>
	public string RES_SellItem(string _Result, string _text)
	{
		switch (_Result)
		{
			case "1":
				string[] Rows = _text.Split('&');
				for (int i = 0; i < Rows.Length - 1; i++)
				{
					string[] Cells = Rows[i].Split('`');
					Main.m_UserData.m_WeaponInven.DeleteWeaponItem(Cells[0]);
					Main.m_UserData.m_GoldController.SetValue(long.Parse(Cells[1]));
				}
				m_WeaponInvenWindow.UpdateInven();
				break;
			case "2":
				break;
			default:
				Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "무기 판매 실패");
				break;
		}

		return _Result;
	}
}
