/*
 * Holds per-user data types: item bonus values, account fields and a nine-entry equipment slot
 * table. UserEquipmentSlot stores one unique item index per army type and slot at position army*3
 * + slot. It fills that table from comma-separated strings, either directly or from a server
 * reply, and looks items up in the weapon inventory. Each SetEquipment refreshes the equip window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserItemBonusState
{
	public float m_StackCardRespawnIntervalBonus = 0.0f;
	public float m_KnightLv2BonusValue = 0.0f;
	public float m_ArcherLv2BonusValue = 0.0f;
	public float m_MagicianLv2BonusValue = 0.0f;
	public float m_TowerHPBonusValue = 0.0f;
	public float m_SkillGaugeBonusValue = 0.0f;
	/// <summary>
	/// Levels start at 1 while the other bonuses start at zero.
	/// </summary>
	public int m_HealerLevel = 1;
	public float m_SCVLevel = 1;
}

public class UserInfo
{
	public string m_NickName;
	public string m_ID;
	public string m_Name;
	public string m_Email;
	public bool m_Admin = false;
	public string m_SecurityCode;
}

public class UserEquipmentSlot : MonoBehaviour 
{
	/// <summary>
	/// An entry stays null until set; OutWeapon stores "-1" instead.
	/// </summary>
	private string[] m_EquipmentSlotUniqueIndex = new string[9];

	public void UpdateArmyEuqipAddStat()
	{
	}

	public void SetStringEquip(string _EquipStr)
	{
		// Expects at least nine comma-separated indices in the fixed order knight, archer,
		// magician, each with sword, shield and accessory; fewer throw IndexOutOfRangeException.
		string[] _EquipComp = _EquipStr.Split(',');

		// Writes go through Main.m_UserData.m_UserEquipmentSlot rather than through this instance
		// directly.
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT	, EquipSlotType.SWORD	, _EquipComp[0]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT	, EquipSlotType.SHIELD	, _EquipComp[1]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT	, EquipSlotType.ACCESSORY	, _EquipComp[2]);

		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER	, EquipSlotType.SWORD	, _EquipComp[3]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER	, EquipSlotType.SHIELD	, _EquipComp[4]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER	, EquipSlotType.ACCESSORY	, _EquipComp[5]);

		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN	, EquipSlotType.SWORD	, _EquipComp[6]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN	, EquipSlotType.SHIELD	, _EquipComp[7]);
		Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN	, EquipSlotType.ACCESSORY	, _EquipComp[8]);
	}

	public bool isEquippedItem(string _UniqueIndex)
	{
		// Plain string comparison over all nine entries, so a null argument matches any slot that
		// was never set.
		for (int i = 0; i < m_EquipmentSlotUniqueIndex.Length; i++)
		{
			if (m_EquipmentSlotUniqueIndex[i] == _UniqueIndex)
			{
				return true;
			}
		}

		return false;
	}

	public void OutWeapon(ARMYTYPE _ArmyType, EquipSlotType _SlotType)
	{
		// For example, army value 1 and slot value 2 give index 5; both values must stay within 0
		// to 2 to fit the nine entries.
		int iIndex = ((int)_ArmyType * 3) + (int)_SlotType;
		m_EquipmentSlotUniqueIndex[iIndex] = "-1";
	}

	public WeaponItem GetSettingWeaponItem(ARMYTYPE _ArmyType, EquipSlotType _SlotType)
	{
		int iIndex = ((int)_ArmyType * 3) + (int)_SlotType;

		string _UniqueIndex = m_EquipmentSlotUniqueIndex[iIndex];

		// Returns null when no inventory item has the stored index.
		WeaponItem _WeaponItem = Main.m_UserData.m_WeaponInven.FindWeaponItem(_UniqueIndex);

		return _WeaponItem;
	}

	public void Send_SetEquipPacket(string _strEquipData)
	{
		// The request runs as a coroutine on this component, so this method returns before the
		// server replies.
		StartCoroutine(PROCESS_SetEqip(_strEquipData));
	}

	IEnumerator PROCESS_SetEqip(string _strEquipData)
	{
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;

        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_SetEquip(strUserID, _strEquipData));
       
        string strRetMsg = Main.m_PHPServerLayer.ParseDownloadData();  // PHP 파일이 리턴하는 값을 파싱한다. 

        if (strRetMsg == "1")
        {
        }
	}

	/// <summary>
	/// Returns the result code unchanged: "0" shows a failure message, "2" changes nothing, and "1"
	/// applies the data.
	/// </summary>
	public string RES_SetEquip(string _Result, string _text )
	{
		switch (_Result)
		{
			case "0":
				//장착실패
				Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "장비 장착 실패");
			break;

			case "2":
				//장비 교체할 내용 없음
			break;

			case "1":
				//장착
				string[][] returnData;
				// The text holds records separated by '&', each with fields separated by '`'; the
				// second field is the nine-part comma list.
				string[] arrayDataSet = _text.Split('&');

				returnData = new string[arrayDataSet.Length][];
				for (int i = 0; i < arrayDataSet.Length; i++)
				{
					returnData[i] = arrayDataSet[i].Split('`');
				}

				//데이터 셋의 결과를 변수에 적용해준다.
				for (int i = 0; i < returnData.Length - 1; i++) // 마지막줄은 항상 \r만 들어있기때문에 길이보다 -1번만 반복 시킴
				{
					string strSlotIndex = returnData[i][0];
					string strData = returnData[i][1];
					
					string[] _EquipComp = strData.Split(',');

					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT, EquipSlotType.SWORD, _EquipComp[0]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT, EquipSlotType.SHIELD, _EquipComp[1]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.KNIGHT, EquipSlotType.ACCESSORY, _EquipComp[2]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER, EquipSlotType.SWORD, _EquipComp[3]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER, EquipSlotType.SHIELD, _EquipComp[4]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.ARCHER, EquipSlotType.ACCESSORY, _EquipComp[5]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN, EquipSlotType.SWORD, _EquipComp[6]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN, EquipSlotType.SHIELD, _EquipComp[7]);
					Main.m_UserData.m_UserEquipmentSlot.SetEquipment(ARMYTYPE.MAGICIAN, EquipSlotType.ACCESSORY, _EquipComp[8]);

					// The sound and the inventory refresh run once per applied record.
					Main.m_SFXManager.PlaySound("SwordAttack");
					Main.m_MyUnitWindow.m_WeaponInvenWindow.UpdateInven();
				}
			break;
		}

		return _Result;
	}
    
	public void SetEquipment(ARMYTYPE _ArmyType, EquipSlotType _SlotType, string _UniqueIndex)
	{
		int iIndex = ((int)_ArmyType * 3) + (int)_SlotType;
		m_EquipmentSlotUniqueIndex[iIndex] = _UniqueIndex;

		// Stats are recomputed and the equip window redrawn after every single slot write, so a
		// full string causes nine refreshes.
		UpdateArmyEuqipAddStat();

		Main.m_MyUnitWindow.m_WeaponEquipWindow.UpdateWindow();
	}
}
