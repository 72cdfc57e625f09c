/*
 * One weapon inventory row whose buttons pass its WeaponItem to the unit window: setting reports
 * quest progress first, and the check box acts only in the upgrade list. SetData stores the item
 * and refreshes the display through UpdateWindow, or hides the row for null.
 */
using UnityEngine;
public partial class WeaponInvenSlot : MonoBehaviour
{
	[HideInInspector]
	public bool m_isUse;
	private WeaponInvenSlotType m_SlotType;
	public GameObject m_ButtonObjRoot;	// 설정, 판매
	public GameObject m_CheckBtnRoot;	// 체크 박스
	public GameObject m_StatBtnRoot;	// 스텟 미리 보기
	public UIToggle m_CheckBox;			// 무기 선택 체크 박스
	public UISprite m_UporDownSprite;	// 스텟 미리 보기 아이템의 낮음 || 높음 표시
	public WeaponIcon m_WeaponIcon;
	public UILabel m_ItemNameLabel;			// 아이템 이름
	public UILabel m_ItemStateLabel;		// 무기에 속하는 스텟 이름
	public UILabel m_ItemStateValueLabel;	// 그 스텟의 값

	private WeaponItem m_pWeaponItem = null;
	private WeaponTable m_pWeaponTable;
	public UILabel m_SellPriceLabel;			// 아이템 판매 가격

	void Start()
	{
	}
	void Update()
	{
	}

	public void ClickSetting()
	{
		Main.m_QuestProcess.QuestRequirment_Lobby_SetEquip(m_pWeaponItem);
		Main.m_QuestProcess.QuestRequirment_Lobby_SetEquipGrade(m_pWeaponItem);

		Main.m_MyUnitWindow.ClickSettingEquip(m_pWeaponItem);
	}

	public void ClickSell()
	{
		Main.m_MyUnitWindow.ClickSellEquip(m_pWeaponItem);
	}

	public void ClickCheck()
	{
		switch (m_SlotType)
		{
			case WeaponInvenSlotType.Inven:
				break;
			case WeaponInvenSlotType.WeaponUpgrade:
				// The check box takes the value AddSourceWeapon returns rather than the user's
				// click, so a rejected pick stays unchecked.
				bool bChecked = Main.m_MyUnitWindow.m_WeaponUpgradeWindow.AddSourceWeapon(m_pWeaponItem);
				m_CheckBox.value = bChecked;
				break;
		}
	}

	public void SetData(WeaponItem _pWeaponItem, WeaponInvenSlotType _SlotType)
	{
		m_SlotType = _SlotType;
		if (_pWeaponItem != null)
		{
			m_pWeaponItem = _pWeaponItem;
			m_pWeaponTable = _pWeaponItem.m_pWPT;

			UpdateWindow();

			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
