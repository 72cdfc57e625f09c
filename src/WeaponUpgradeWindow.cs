using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Upgrades one weapon with up to five source weapons checked in the inventory, which switches to
/// its upgrade mode while this window is open. The price is CommonFuctions.GetUpgradePrice of the
/// upgraded weapon's value, in gold; the server works out the result and removes the sources.
/// </summary>
public class WeaponUpgradeWindow : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;
	WeaponIcon m_DestWeaponIcon;
	WeaponIcon[] m_SourceWeaponIcons = new WeaponIcon[5];
	UILabel m_PriceLabel;

	[HideInInspector]
	public WeaponItem m_pDestWeaponItem = null;
	List<WeaponItem> m_SourceWeaponItems = new List<WeaponItem>();
	string[] m_SentSourceIndex;

	bool m_isSendMessage = false;
	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9540);
		NGUI_IDManager.SetButtonEvent(9541, gameObject, "CloseWindow");
		NGUI_IDManager.SetButtonEvent(9542, gameObject, "ClickUpgrade");

		m_DestWeaponIcon = NGUI_IDManager.FindInID<WeaponIcon>(9543);
		for (int i = 0; i < m_SourceWeaponIcons.Length; ++i)
			m_SourceWeaponIcons[i] = NGUI_IDManager.FindInID<WeaponIcon>(9544 + i);
		m_PriceLabel = NGUI_IDManager.FindInID<UILabel>(9549);
	}

	public void OpenWindow(WeaponItem _pDestWeaponItem)
	{
		ClearSourceWeapons();
		m_pDestWeaponItem = _pDestWeaponItem;
		UpdateWindow();

		Main.m_MyUnitWindow.m_WeaponInvenWindow.m_SlotType = WeaponInvenSlotType.WeaponUpgrade;
		Main.m_MyUnitWindow.m_WeaponInvenWindow.UpdateInven();

		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		ClearSourceWeapons();
		m_pDestWeaponItem = null;
		m_MainPanel.Dismiss();

		Main.m_MyUnitWindow.m_WeaponInvenWindow.m_SlotType = WeaponInvenSlotType.Inven;
		Main.m_MyUnitWindow.m_WeaponInvenWindow.UpdateInven();
	}

	void ClearSourceWeapons()
	{
		for (int i = 0; i < m_SourceWeaponItems.Count; ++i)
			m_SourceWeaponItems[i].m_isSourceWeapon = false;
		m_SourceWeaponItems.Clear();
	}

	void UpdateWindow()
	{
		m_DestWeaponIcon.SetData(m_pDestWeaponItem);
		for (int i = 0; i < m_SourceWeaponIcons.Length; ++i)
			m_SourceWeaponIcons[i].SetData(i < m_SourceWeaponItems.Count ? m_SourceWeaponItems[i] : null);

		if (m_pDestWeaponItem != null)
			m_PriceLabel.text = string.Format("{0:N0}", CommonFuctions.GetUpgradePrice(m_pDestWeaponItem.m_MultipleAddValue));
	}

	/// <summary>
	/// Checks or unchecks a source weapon and returns whether it is checked now; a sixth source is
	/// refused.
	/// </summary>
	public bool AddSourceWeapon(WeaponItem _pWeaponItem)
	{
		if (m_SourceWeaponItems.Contains(_pWeaponItem))
		{
			m_SourceWeaponItems.Remove(_pWeaponItem);
			_pWeaponItem.m_isSourceWeapon = false;
			UpdateWindow();
			return false;
		}

		if (m_SourceWeaponItems.Count >= m_SourceWeaponIcons.Length)
			return false;

		m_SourceWeaponItems.Add(_pWeaponItem);
		_pWeaponItem.m_isSourceWeapon = true;
		UpdateWindow();
		return true;
	}

	void ClickUpgrade()
	{
		if (m_isSendMessage || m_pDestWeaponItem == null || m_SourceWeaponItems.Count == 0)
			return;

		if (Main.m_UserData.m_GoldController.GetValue() < CommonFuctions.GetUpgradePrice(m_pDestWeaponItem.m_MultipleAddValue))
		{
			Main.m_NPCNotice.Add_Message((int)NPCTYPE.BLACKSMITH, GameMessageType.NorMessage, ErrorList.GetErrorText(116));
			return;
		}

		StartCoroutine(SendAndReceive_WeaponUpgradePacket());
	}

	/// <summary>
	/// Unused source places are sent as "-1".
	/// </summary>
	IEnumerator SendAndReceive_WeaponUpgradePacket()
	{
		m_isSendMessage = true;

		m_SentSourceIndex = new string[m_SourceWeaponIcons.Length];
		for (int i = 0; i < m_SentSourceIndex.Length; ++i)
			m_SentSourceIndex[i] = i < m_SourceWeaponItems.Count ? m_SourceWeaponItems[i].m_UniqueIndex : "-1";

		Main.m_QuestProcess.QuestRequirment_Lobby_WeaponUpgrade();

		yield return StartCoroutine(Main.m_PHPServerLayer.REQ_WeaponUpgrade(Main.m_UserData.m_UserInfo.m_ID, m_pDestWeaponItem.m_UniqueIndex, m_SentSourceIndex));

		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}

		m_isSendMessage = false;
	}

	/// <summary>
	/// Reply "weaponupgrade?1&amp;destUniqueIndex`multipleAddValue`mergeCnt`gold&amp;": the upgraded
	/// weapon's new value and merge count and the gold total after the price; the sources sent are
	/// gone. "2" means the gold was not enough.
	/// </summary>
	public string RES_WeaponUpgrade(string _Result, string _text)
	{
		switch (_Result)
		{
			case "1":
				string[] Rows = _text.Split('&');
				for (int i = 0; i < Rows.Length - 1; i++)
				{
					string[] Cells = Rows[i].Split('`');
					Main.m_UserData.m_WeaponInven.UpdateWeaponItemStat(Cells[0], float.Parse(Cells[1], System.Globalization.CultureInfo.InvariantCulture), int.Parse(Cells[2]));
					Main.m_UserData.m_GoldController.SetValue(long.Parse(Cells[3]));
				}

				m_SourceWeaponItems.Clear();
				Main.m_UserData.m_WeaponInven.DeleteWeaponItems(m_SentSourceIndex);

				UpdateWindow();
				Main.m_MyUnitWindow.m_WeaponEquipWindow.UpdateWindow();
				Main.m_MyUnitWindow.m_WeaponInvenWindow.UpdateInven();
				break;
			case "2":
				Main.m_NPCNotice.Add_Message((int)NPCTYPE.BLACKSMITH, GameMessageType.NorMessage, ErrorList.GetErrorText(116));
				break;
			default:
				Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "무기 강화 실패");
				break;
		}

		return _Result;
	}
}
