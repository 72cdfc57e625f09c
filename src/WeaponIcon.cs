/*
 * Shows a weapon's icon, grade frame and name from a WeaponItem, or hides itself when given null.
 * Grade and subgrade both come from m_MultipleAddValue through CommonFuctions.
 */
using UnityEngine;
public class WeaponIcon : MonoBehaviour
{
	public UISprite m_IconSprite;
	public UISprite m_BGSprite;
	public UISprite m_GradeSprite;
	public UILabel m_UpgradeCntLabel;
	public UISprite m_GradeBGSprite;
	public WeaponItem m_pWeaponItem;
	public UILabel m_ItemNameLabel;
	private void Start()
	{
	}
	private void Update()
	{
	}
	public void SetData(WeaponItem _pWeaponItem)
	{
		m_pWeaponItem = _pWeaponItem;
		// Null hides the icon, resets the optional grade background to grade 1's color and clears
		// the name.
		if (_pWeaponItem == null)
		{
			gameObject.SetActive(false);
			if (m_GradeBGSprite != null)
			{
				m_GradeBGSprite.color = Main.m_MyUnitWindow.m_WeaponEquipWindow.GetGradeColor(1);
			}
			if (m_ItemNameLabel != null)
			{
				m_ItemNameLabel.text = string.Empty;
			}
			return;
		}
		int iGrade = CommonFuctions.GetItemGrade(_pWeaponItem.m_MultipleAddValue);
		// m_ItemNameLabel and m_GradeBGSprite may be unassigned, so both are null-checked on every
		// path.
		if (m_ItemNameLabel != null)
		{
			m_ItemNameLabel.text = string.Format("[00FF37]+{0} [fff200]{1}", iGrade, _pWeaponItem.m_pWPT.weapon_name);
		}
		m_IconSprite.spriteName = string.Format("{0}", _pWeaponItem.m_pWPT.weapon_file_name);
		m_BGSprite.spriteName = string.Format("ui_ingame_weaponget_{0}", iGrade);
		m_GradeSprite.spriteName = string.Format("ui_ingame_grade_{0}", iGrade);
		int iSubGrade = CommonFuctions.GetItemSubGrade(_pWeaponItem.m_MultipleAddValue);
		// Subgrade 0 shows no upgrade count; otherwise it shows "+N".
		if (iSubGrade == 0)
		{
			m_UpgradeCntLabel.text = string.Format("");
		}
		else
		{
			m_UpgradeCntLabel.text = string.Format("+{0}", iSubGrade);
		}
		if (m_GradeBGSprite != null)
		{
			m_GradeBGSprite.color = Main.m_MyUnitWindow.m_WeaponEquipWindow.GetGradeColor(iGrade);
		}
		// Weapons of type 3 show no upgrade count, overriding the subgrade text set above.
		if (_pWeaponItem.m_pWPT.weapon_type == 3)
		{
			m_UpgradeCntLabel.text = string.Empty;
		}
		gameObject.SetActive(true);
	}
}
