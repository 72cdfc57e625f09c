/*
 * Animates an upgrade level gauge toward a weapon's m_MultipleAddValue, shown as a level and a
 * percent within that level.
 */
using UnityEngine;
public class WeaponUpgradeLevelgauge : MonoBehaviour
{
	public UILabel m_CurLevelLabel;
	public UISlider m_Gauge;
	public UILabel m_CurPercentLabel;

	public WeaponItem m_WeaponItem;
	private float m_GaugeValue;

	void Start()
	{
	}


	public void SetWeaponItem(WeaponItem _pWeaponItem)
	{
		m_WeaponItem = _pWeaponItem;
		m_GaugeValue = _pWeaponItem.m_MultipleAddValue;
		UpdateGauge();
	}

	private void UpdateGauge()
	{
		float NextLevelValue = m_WeaponItem.m_pWPT.weapon_multipleAdd;
		// Each weapon_multipleAdd units make one level: with 25 per level and a value of 60, the
		// label shows Lv.2 and the gauge 0.4, or 40%.
		m_Gauge.value = (m_GaugeValue % NextLevelValue) / NextLevelValue;

		m_CurLevelLabel.text = string.Format("Lv.{0}", (int)(m_GaugeValue/ NextLevelValue));
		m_CurPercentLabel.text = string.Format("{0:N0}%", m_Gauge.value * 100f);
	}

	void Update()
	{
		if (m_WeaponItem == null)
		{
			return;
		}
		if (Mathf.Abs(m_GaugeValue - m_WeaponItem.m_MultipleAddValue) > 0.01f)
		{
			// Increases count up at 10 per second; decreases snap to the target at once.
			if (m_WeaponItem.m_MultipleAddValue > m_GaugeValue)
			{
				m_GaugeValue += 10f * Time.deltaTime;
			}
			else
			{
				m_GaugeValue = m_WeaponItem.m_MultipleAddValue;
			}
			UpdateGauge();
		}
	}
}
