/*
 * Tints a background sprite and fades a star layer according to an in-game hour. Start fills two
 * 24-entry color tables, one entry per hour. m_fTargetTime counts total hours, and m_fCurTime is
 * the hour of day being shown. Update moves m_fCurTime forward toward the target's hour of day and
 * blends between the table entries of the hours on either side. SetCurTime jumps both values at
 * once, while AddCurTime moves only the target, so Update animates the change.
 */
using UnityEngine;



public class SkyManager : MonoBehaviour
{

    /// <summary>
    /// Indexed by hour of day, 0 to 23. Start must fill both tables before Update blends them.
    /// </summary>
    UnityEngine.Color32[] m_TimeColor = new UnityEngine.Color32[24];
    UnityEngine.Color32[] m_StarTimeColor = new UnityEngine.Color32[24];

    /// <summary>
    /// Total hours, never wrapped, so GetCurTime returns total hours rather than the hour of day.
    /// </summary>
    float m_fTargetTime = 0;

    // 시,분
    float m_fCurTime = 0;

    UISprite m_BGSprite;
    UIPanel m_StarLayerPanel;
    
    UILabel m_CurDayLabel;
    UILabel m_CurDayLabel2;

    public bool m_LobbySkyBGUpdate = false;

    bool m_InitGUI = false;


    /// <summary>
    /// Forces one Update pass even when the current time already matches the target, so colors are
    /// applied right after SetCurTime.
    /// </summary>
    bool m_UpdateOnce;

    public void InitGUI()
    {
        if (m_InitGUI)
        {
            return;
        }

        m_InitGUI = true;

        m_BGSprite = NGUI_IDManager.FindInID<UISprite>(8001);
        m_StarLayerPanel = NGUI_IDManager.FindInID<UIPanel>(8002);
        
        m_CurDayLabel = NGUI_IDManager.FindInID<UILabel>(8003);
        m_CurDayLabel2 = NGUI_IDManager.FindInID<UILabel>(8004);
    }

    void Start()
    {
        m_TimeColor[0] = new Color32(53, 53, 53, 255);
        m_TimeColor[1] = new Color32(53, 53, 53, 255);
        m_TimeColor[2] = new Color32(53, 53, 53, 255);
        m_TimeColor[3] = new Color32(10, 10, 10, 255);
        m_TimeColor[4] = new Color32(62, 31, 56, 255);
        m_TimeColor[5] = new Color32(112, 45, 80, 255);
        m_TimeColor[6] = new Color32(191, 82, 138, 255);
        m_TimeColor[7] = new Color32(255, 156, 207, 255);
        m_TimeColor[8] = new Color32(255, 202, 230, 255);
        m_TimeColor[9] = new Color32(255, 255, 255, 255);
        m_TimeColor[10] = new Color32(255, 255, 255, 255);
        m_TimeColor[11] = new Color32(255, 255, 255, 255);
        m_TimeColor[12] = new Color32(167, 204, 255, 255);
        m_TimeColor[13] = new Color32(167, 204, 255, 255);
        m_TimeColor[14] = new Color32(167, 204, 255, 255);
        m_TimeColor[15] = new Color32(255, 255, 255, 255);
        m_TimeColor[16] = new Color32(255, 255, 255, 255);
        m_TimeColor[17] = new Color32(255, 154, 181, 255);
        m_TimeColor[18] = new Color32(255, 122, 158, 255);
        m_TimeColor[19] = new Color32(251, 92, 135, 255);
        m_TimeColor[20] = new Color32(148, 75, 134, 255);
        m_TimeColor[21] = new Color32(53, 53, 53, 255);
        m_TimeColor[22] = new Color32(53, 53, 53, 255);
        m_TimeColor[23] = new Color32(53, 53, 53, 255);

        m_StarTimeColor[0] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[1] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[2] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[3] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[4] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[5] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[6] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[7] = new Color32(255, 255, 255, 255);

        // The value 140 at hours 8 and 17 sits between full and zero star alpha, which softens the
        // transitions.
        m_StarTimeColor[8] = new Color32(255, 255, 255, 140);
        m_StarTimeColor[9] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[10] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[11] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[12] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[13] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[14] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[15] = new Color32(255, 255, 255, 000);
        m_StarTimeColor[16] = new Color32(255, 255, 255, 000);

        m_StarTimeColor[17] = new Color32(255, 255, 255, 140);
        
        m_StarTimeColor[18] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[19] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[20] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[21] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[22] = new Color32(255, 255, 255, 255);
        m_StarTimeColor[23] = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Uses the flag up once per set, adding three hours that Update then animates.
    /// </summary>
    public void UpdateLobbyAddTime()
    {
        if(m_LobbySkyBGUpdate)
        {
            m_LobbySkyBGUpdate = false; 
            Main.m_SkyManager.AddCurTime(3);
        }
    }

    public int GetCurTime()
    {
        return (int)m_fTargetTime;
    }

    public void SetCurTime(int _Time)
    {
        m_fTargetTime = _Time;
        // For example, SetCurTime(50) gives a target of 50 and a current time of 2, and the label
        // reads day 2, hour 2.
        m_fCurTime = _Time % 24;
        m_UpdateOnce = true;

        UpdateCurDayLabel();
    }

    public void UpdateCurDayLabel()
    {
        // Day is the total hours divided by 24 and truncated. Adding 0.9999 rounds the hour up, so
        // 2.3 shows as 3 and 2.0 stays 2.
        m_CurDayLabel.text = string.Format(ErrorList.GetErrorText(501), (int)(m_fTargetTime / 24), (int)(m_fCurTime + 0.9999f));
        m_CurDayLabel2.text = m_CurDayLabel.text;
    }

    public void AddCurTime(int _AddTime)
    {
        // For example, with the target at 22, adding 3 makes it 25, whose hour of day is 1. The
        // current time climbs from 22 past 24, wraps to 0, and stops near 1.
        m_fTargetTime += _AddTime;
        UpdateCurDayLabel();
    }

    void Update()
    {
        // Runs while the current time is more than 0.1 hour from the target's hour of day, or once
        // when forced. Time only moves forward, so a target earlier in the day is reached by going
        // around the day.
        if (Mathf.Abs(m_fTargetTime % 24 - m_fCurTime) > 0.1f || m_UpdateOnce)
        {
            m_UpdateOnce = false;
            UpdateCurDayLabel();

            // The step is capped at 0.05 hour per frame, so each in-game hour takes at least 20
            // frames.
            m_fCurTime += Mathf.Min(Time.deltaTime * 1.0f, 0.05f);

            if (m_fCurTime > 24)
            {
                m_fCurTime = 0;
            }

            // Start is the floor hour and End is the next hour. On an exact hour both are equal.
            int Start = (int)m_fCurTime;
            int End = (int)(m_fCurTime + 0.99999f);

            // Wraps End to 0 so that hour 23 blends into hour 0.
            if(End >= 24)
            {
                End = 0;
            }

            // For example, a current time of 5.25 gives Start 5, End 6 and a blend factor of 0.25.
            float colorLerp = m_fCurTime - (int)m_fCurTime;

            m_BGSprite.color = Color32.Lerp(m_TimeColor[Start], m_TimeColor[End], colorLerp);
            
            Color newColor = Color32.Lerp(m_StarTimeColor[Start], m_StarTimeColor[End], colorLerp);
            // Only the alpha of the star table is used, and it sets the star layer's alpha.
            m_StarLayerPanel.alpha = newColor.a;
        }
    }
}
