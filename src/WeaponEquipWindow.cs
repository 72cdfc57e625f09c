using UnityEngine;

/// <summary>
/// The weapons the three armies wear: nine icons, army * 3 + slot (sword, shield, accessory). A
/// click on a worn weapon opens the upgrade window for it.
/// </summary>
public class WeaponEquipWindow : MonoBehaviour
{
	WeaponIcon[] m_EquipIcons = new WeaponIcon[9];

	/// <summary>
	/// Grade 1 to 6: white, green, blue, purple, orange, red.
	/// </summary>
	static Color[] m_GradeColors = {
		Color.white,
		new Color(0.3f, 0.9f, 0.3f),
		new Color(0.3f, 0.6f, 1.0f),
		new Color(0.7f, 0.3f, 1.0f),
		new Color(1.0f, 0.6f, 0.1f),
		new Color(1.0f, 0.2f, 0.2f)
	};

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		for (int i = 0; i < m_EquipIcons.Length; ++i)
		{
			m_EquipIcons[i] = NGUI_IDManager.FindInID<WeaponIcon>(9520 + i);
			NGUI_IDManager.SetButtonEvent(9520 + i, gameObject, "ClickEquipIcon");
		}
	}

	public void UpdateWindow()
	{
		for (int i = 0; i < m_EquipIcons.Length; ++i)
		{
			m_EquipIcons[i].SetData(Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem((ARMYTYPE)(i / 3), (EquipSlotType)(i % 3)));
		}
	}

	/// <summary>
	/// Grades outside 1 to 6 take the grade 1 color.
	/// </summary>
	public Color GetGradeColor(int _Grade)
	{
		if (_Grade < 1 || _Grade > m_GradeColors.Length)
			return m_GradeColors[0];
		return m_GradeColors[_Grade - 1];
	}

	/// <summary>
	/// The icon's button passes its own object.
	/// </summary>
	void ClickEquipIcon(GameObject _Btn)
	{
		for (int i = 0; i < m_EquipIcons.Length; ++i)
		{
			if (m_EquipIcons[i].gameObject == _Btn && m_EquipIcons[i].m_pWeaponItem != null)
				Main.m_MyUnitWindow.m_WeaponUpgradeWindow.OpenWindow(m_EquipIcons[i].m_pWeaponItem);
		}
	}
}
