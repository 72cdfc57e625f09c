/*
 * Animates a character's experience gauge after a stage is cleared. SetDefaultExp sets the
 * starting experience without animating. SetCurExp then records the army type and, if the new
 * total is higher, switches to UPDATING. In that state Update raises the shown experience by 50
 * per second and redraws until the value passes the target, then snaps to the target and returns
 * to IDLE. Every 100 experience is one level, and a level-up effect plays whenever the shown level
 * changes during an update.
 */
using UnityEngine;

public class StageClearCharLevelUpManager : MonoBehaviour {
    public UISlider m_ExpGauge;
    public FxmTestSingleMainDirectInput m_LevelUpEffectManager;

    public UILabel m_LevelLabel;
    public UILabel m_LevelLabel2;

    /// <summary>
    /// The shown experience is a float so that it can rise by fractions each frame. m_iTargetExp is
    /// the value where it stops.
    /// </summary>
    private float m_fCurExp;
    private int m_iTargetExp;

    int m_TestExp = 120;

    StageClearCharLevelUpState m_StageClearCharLevelUpState;

    int m_iArmyType;
    /// <summary>
    /// Baseline for the "+" gain in the label. It stays at -1 until SetDefaultExp runs.
    /// </summary>
    int m_LastExp = -1;
    /// <summary>
    /// Last level seen, used to detect a level crossing. SetDefaultExp seeds it so that the
    /// starting level does not count as a crossing.
    /// </summary>
    int m_iLastGaugeValue = -1;

    public StageClearCharLevelUpState GetState()
    {
        return m_StageClearCharLevelUpState;
    }

    public void SetDefaultExp(int _Exp)
    {
        m_fCurExp = _Exp;
        m_iTargetExp = _Exp;
        m_LastExp = _Exp;

        m_iLastGaugeValue = (int)(m_fCurExp / 100f);
        UpdateWindow();
    }

    public void SetCurExp(int _iArmyType, int _iExp)
    {
        m_iArmyType = _iArmyType;
        // Redrawn for this army's type, which SetDefaultExp drew before it was known.
        UpdateWindow();

        // A value at or below the shown experience is ignored and the state does not change.
        if ( _iExp > m_fCurExp)
        {
            // The previous target becomes the baseline, so the "+" figure counts the gain from
            // that point on.
            m_LastExp = m_iTargetExp;

            m_iTargetExp = _iExp;
            m_StageClearCharLevelUpState = StageClearCharLevelUpState.UPDATING;
        }
    }

    void UpdateWindow()
    {
        m_LevelLabel.text = string.Format("{0:N0} (+{1:N0})", CommonFuctions.GetArmyExpBonus(m_fCurExp, m_iArmyType), CommonFuctions.GetArmyExpBonus(m_fCurExp, m_iArmyType) - CommonFuctions.GetArmyExpBonus(m_LastExp, m_iArmyType));
        
        // The gauge shows progress within the current level. For 250 experience the level index is
        // 2, the gauge reads 0.5 and the label reads "Lv.3".
        m_ExpGauge.value = (m_fCurExp % 100.0f) / 100f;

        int iLv;
        iLv = (int)(m_fCurExp / 100f);

        m_LevelLabel2.text = string.Format("Lv.{0}",iLv + 1); 

        if (m_StageClearCharLevelUpState == StageClearCharLevelUpState.UPDATING)
        {
            int iCurLv;
            iCurLv = (int)(m_fCurExp / 100f);

            // The check runs only while UPDATING, so the idle redraws never play the effect.
            if (m_iLastGaugeValue != iCurLv)
            {    
                m_iLastGaugeValue = iCurLv;
                m_LevelUpEffectManager.CreateEffect(0);
            }
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        switch(m_StageClearCharLevelUpState)
        {
            case StageClearCharLevelUpState.IDLE        :
                {

                }
                break;

            case StageClearCharLevelUpState.UPDATING    :
                {
                    // Once past the target, snap to it, redraw and stop.
                    if (m_fCurExp > m_iTargetExp)
                    {
                        m_fCurExp = m_iTargetExp;
                        m_StageClearCharLevelUpState = StageClearCharLevelUpState.IDLE;
                        UpdateWindow();
                        return;
                    }

                    // 현재 레벨업의 x1 +@ 처럼 보여질 정도로만!
                    m_fCurExp += 50 * Time.deltaTime;

                    UpdateWindow();
                }
                break;
        }
    }
}
