/*
 * Drives one boss entry in a boss selection list. SetData fills the name, portrait and stat labels
 * from a BossTable row, shows a lock overlay until enough stages are cleared, and marks the slot
 * as in use when its boss is the selected one. It also names the GameObject after the floor,
 * zero-padded to five digits, so that name order matches floor order. ClickBtn ignores locked
 * bosses. Otherwise it clears every in-use mark through the stage intro window, posts the boss's
 * selection line, stores the choice in user data and reruns SetData so that this slot marks
 * itself.
 */
using UnityEngine;

public class MyUnitSlot : MonoBehaviour {
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public bool m_isUse;

    public UILabel  m_BossNameLabel;
    public UISprite m_BossSprite;
    public UILabel m_AttackValueLabel;
    public UILabel m_DefenseValueLabel;

    public UILabel m_CallPriceLabel;

    public GameObject m_UseObj;

    public BossTable m_pBST;

    public GameObject m_LockRoot;
    public UILabel m_UnLockFloorLabel; 

    public void ClickBtn()
    {
        // A boss is open once showfloor is at most one past the last cleared stage index; with
        // index 9 cleared, floors up to 10 can be picked.
        if (m_pBST.showfloor > Main.m_UserData.m_LastClearStageIndex + 1)
        {

            return;
        }

        // All marks are cleared before SetData because SetData only turns this slot's own mark on
        // and never turns other slots' marks off.
        Main.m_StageIntroWindow.AllDisableUseMark();
        Main.m_NPCNotice.Add_Message(m_pBST.Bossindex, GameMessageType.NorMessage, m_pBST.SeletctTalk);
        Main.m_UserData.SetSelectedBossIndex(m_pBST.Bossindex);
        SetData(m_pBST);
    }

    public void SetData(BossTable _pBST)
    {
        m_pBST = _pBST;

        m_BossNameLabel.text = string.Format("{0}",m_pBST.name);
        // The boss index picks the portrait with two-digit padding, so index 3 gives
        // ui_charimage_03.
        m_BossSprite.spriteName = string.Format("ui_charimage_{0:00}",m_pBST.Bossindex);
        // Both stats grow linearly with the floor. The factor is 1 at floor 0 (30 and 300), 2 at
        // floor 25 (60 and 600) and 3 at floor 50; the int cast drops fractions.
        int iAttack = (int)(30 * ((m_pBST.showfloor + 25f) / 25f));
        int iDefense = (int)(300 * ((m_pBST.showfloor + 25f) / 25f));
        m_AttackValueLabel.text = string.Format("{0:N0}", iAttack);
        m_DefenseValueLabel.text = string.Format("{0:N0}",iDefense);

        m_CallPriceLabel.text = string.Format("{0:N0}", m_pBST.m_CallPrice);

        // 해당 보스 스테이지를 개방할만큼 스테이지를 클리어했다면
        if (m_pBST.showfloor <= Main.m_UserData.m_LastClearStageIndex + 1)
        {
            m_LockRoot.SetActive(false);
        }
        // 아직 해당 보스 스테이지를 개방할만큼 스테이지를 클리어하지 못했다면
        else if (m_pBST.showfloor > Main.m_UserData.m_LastClearStageIndex + 1)
        {
            m_LockRoot.SetActive(true);

            m_UnLockFloorLabel.text = string.Format("f.{0}",m_pBST.showfloor);
        }


        // 현재 보스가 선택 되었다면
        if ( m_pBST.Bossindex == Main.m_UserData.GetSelectedBossIndex() )
        {
            m_UseObj.SetActive(true);
            // Registers this slot's object as the one currently in use with the intro window.
            Main.m_StageIntroWindow.m_CurUseBossObj = gameObject;
        }
        else
        {
            m_UseObj.SetActive(false);
        }

        //층 수의 오름차순으로 버튼 순서 재정렬
        gameObject.name = string.Format("{0:00000}", m_pBST.showfloor);
    }
}
