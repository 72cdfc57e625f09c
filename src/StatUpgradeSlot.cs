/*
 * Shows one stat upgrade row from a LevelUpTable entry: the icon, name, fill gauge, "current/max"
 * count and price, with "MAX" in place of the price at the cap. Clicking the add button passes the
 * entry to the stat window unless it is already at the cap.
 */
using UnityEngine;

public class StatUpgradeSlot : MonoBehaviour {
    public UISprite m_Sprite;
    public UILabel m_StatNameLabel;
    public UISlider m_Gauge;
    public UILabel m_CurStatCntLabel;
    public UILabel m_UpgradePriceLabel;

    public LevelUpTable m_LUT;

    public void ClickAddStatBtn()
    {
        if ( m_LUT.m_CurStatPoint == m_LUT.m_MaxStatPoint )
        {
            return;
        }

        Main.m_StatWindow.AddStat(m_LUT);
    }

    public void SetData(LevelUpTable _pLUT)
    {
        m_LUT = _pLUT;

        // The slot index picks the icon with two-digit padding, so 4 gives ui_upgrade_img04.
        m_Sprite.spriteName = string.Format("ui_upgrade_img{0:00}", m_LUT.m_iSlotIndex);
        m_StatNameLabel.text = string.Format("{0}",m_LUT.m_StatSlotName);
        // The gauge shows the filled fraction; 3 of 10 points gives 0.3.
        m_Gauge.value = (float)m_LUT.m_CurStatPoint / (float)m_LUT.m_MaxStatPoint;
        m_CurStatCntLabel.text = string.Format("{0}/{1}",m_LUT.m_CurStatPoint, m_LUT.m_MaxStatPoint);
        if ( m_LUT.m_CurStatPoint == m_LUT.m_MaxStatPoint )
        {
            m_UpgradePriceLabel.text = string.Format("MAX");
        }
        else
        {
            m_UpgradePriceLabel.text = string.Format("{0:N0}",m_LUT.m_CurUpgradePrice);
        }        
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
