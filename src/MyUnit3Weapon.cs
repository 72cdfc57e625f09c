using UnityEngine;

/// <summary>
/// Preview of one army in the stage intro: level, attack and defense, and the three equipped
/// weapons (sword, shield, accessory) in m_WeaponIcons.
/// </summary>
public class MyUnit3Weapon : MonoBehaviour
{
	public UISprite m_UnitSprite;
	public UILabel m_LevelLabel;
	public UILabel m_AttackLabel;
	public UILabel m_DefenseLabel;
	public WeaponIcon[] m_WeaponIcons = new WeaponIcon[3];

	/// <summary>
	/// An army type of -1 keeps the unit picture as it is.
	/// </summary>
	public void SetData(int _ArmyType, int _Level, int _Attack, int _Defense)
	{
		if (_ArmyType != -1)
			m_UnitSprite.spriteName = string.Format("ui_charimage_{0:00}", _ArmyType);
		m_LevelLabel.text = string.Format("Lv.{0}", _Level);
		m_AttackLabel.text = string.Format("{0:N0}", _Attack);
		m_DefenseLabel.text = string.Format("{0:N0}", _Defense);
	}
}
