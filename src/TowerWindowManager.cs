/*
 * Runs the lobby tower window. It wires the panel's buttons to handler methods, opens other
 * windows and stages, drives a small state machine that asks TowerManager for floor moves, and
 * animates a flock of birds at higher floors. InitGUI must run before OpenWindow, Update or the
 * handlers, since they use the objects it finds. SetState arms m_RunOnlyOnce so the next visible
 * Update performs that state's action once. TowerManager reports back through
 * SetCurFocusFloorIndex, MoveFloorEndEvent and TowerMoveEndEvent.
 */
using System;
using System.Collections;

using UnityEngine;

public class TowerWindowManager : MonoBehaviour
{
    /// <summary>
    /// Starting in GROUND means the first visible frame sends the tower to floor -2.
    /// </summary>
    public TowerState m_TowerState = TowerState.GROUND;

    NGUI_MyPanelManager     m_MainPanel;

    UIButton                m_AdminEditBtn;

    StageStateTable         m_CurSST;

    bool                    m_isVisible = false;
    bool                    m_InitGUI = false;

    GameObject              m_GoCurFloorBtnObj;
    GameObject              m_GroundBtnObj;
    
    /// <summary>
    /// 코쿤 타워 이펙트 rootObj
    /// </summary>

    public GameObject       m_BitEffectRootObj;

    GameObject              m_MyFaceTextureObj;
    UITexture               m_MyFaceTexture;

    public bool             m_TowerDragAble = false;
    public bool             m_TowerDragAbleMustOnceActive = false;

    /// <summary>
    /// Set by TowerManager when a floor move finishes. The MOVEFLOOR state moves to this floor, and
    /// SetFlyBirds needs it to be 6 or more.
    /// </summary>
    int     m_CurFocusFloorIndex = -3;

    /// <summary>
    /// Armed by SetState so that Update runs the current state's action on a single frame only.
    /// </summary>
    bool    m_RunOnlyOnce = true;

    public bool m_isFirstMove = true;

    /// <summary>
    /// When this is 1, the next OpenWindow shows a notice and resets it to 0.
    /// </summary>
    public int m_isGetDayJewel = 0;

    private GameObject[] m_Brids = new GameObject[3];
    /// <summary>
    /// Seconds left before the next bird flight: the first wait is 4 s, and later waits are 10 to
    /// 20 s.
    /// </summary>
    float   m_BirdsFlyDelay = 4.0f;

    public GameObject   m_FirstFinger;
    public GameObject   m_QuestFocusObj;
    public GameObject   m_CouponFocusObj;

    /// <summary>
    /// Runs once. The handlers below are passed by name as strings.
    /// </summary>
    public void InitGUI()
    {
        if (m_InitGUI) return;
        m_InitGUI = true;

        // 하긴 바닥도 타워에 속하니 어색한 이름이 아닐지도
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(IDList.TOWER_PANEL);

        NGUI_IDManager.SetButtonEvent(IDList.TOWER_SHOP_BTN, gameObject, "ClickShop");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_SCORE_BTN, gameObject, "ClickScore");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_MYUNIT_BTN, gameObject, "ClickMyUnit");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_OPTION_BTN, gameObject, "ClickOption");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_COLLECTION_BTN, gameObject, "ClickCollection");

        NGUI_IDManager.SetButtonEvent(IDList.TOWER_EDIT_BTN, gameObject, "ClickEdit");

        NGUI_IDManager.SetButtonEvent(IDList.MOVE_CURFLOOR_BTN, gameObject, "GoCurFloor");

        NGUI_IDManager.SetButtonEvent(IDList.TOWER_QUEST_BTN, gameObject, "ClickQuest");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_UPGRADE_BTN, gameObject, "ClickUpgrade");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_EXCHANGE_COUPON_BTN, gameObject, "ClickExchangeCoupon");
        NGUI_IDManager.SetButtonEvent(IDList.TOWER_CHALLENGE_BTN, gameObject, "ClickChallenge");

        m_FirstFinger  = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_FIRST_FINGER).gameObject;
        m_QuestFocusObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_QUEST_FOCUS).gameObject;
        m_CouponFocusObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_COUPON_FOCUS).gameObject; 

        m_GoCurFloorBtnObj = NGUI_IDManager.FindInID<Transform>(IDList.MOVE_CURFLOOR_BTN).gameObject;

        // Hidden at start, then switched afterwards by UpdateUsedTowerSlot and the GROUND state.
        m_BitEffectRootObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_BIT_EFFECT_ROOT).gameObject;
        m_BitEffectRootObj.SetActive(false);
        
        m_MyFaceTextureObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_MYTEXTURE).gameObject;
        // Adds a UITexture, drawn at depth 4 and sized 100 by 100, that SetMyPicture fills later.
        m_MyFaceTexture = m_MyFaceTextureObj.AddComponent<UITexture>();
        if (m_MyFaceTexture != null)
        {
            m_MyFaceTexture.depth = 4;
            m_MyFaceTexture.SetDimensions(100, 100);
        }

        m_AdminEditBtn = NGUI_IDManager.FindInID<UIButton>(IDList.TOWER_EDIT_BTN);
        
        // Bird IDs are consecutive: TOWER_BIRDS plus 0, 1 and 2.
        for (int i = 0; i < m_Brids.Length; i++) {
            m_Brids[i] = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_BIRDS + i).gameObject;
        }

        Load1Floor();
    }

    /// <summary>
    /// Instantiates the 1Floor resource under the slot root at a fixed local position with a 99 by
    /// 99 scale.
    /// </summary>
    void Load1Floor()
    {
        string objPath = string.Format("1Floor");

        GameObject floorObj = Instantiate(Resources.Load(objPath)) as GameObject;

        if (floorObj != null)
        {
            Transform Trf = floorObj.transform;
            Transform Parant = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_SLOTROOT);
            Trf.parent = Parant;
            Trf.localPosition = new Vector3(134.0f, -346.0f, 0.0f);
            Trf.localRotation = Quaternion.identity;
            Trf.localScale = new Vector3(99.0f, 99.0f, 1.0f);
        }        
    }

    void ClickChallenge()
    {
        // With too little gold, only the entry fee is shown and the method stops; otherwise a
        // ChallengeMode message asks for confirmation.
        if (Main.m_UserData.m_GoldController.GetValue() < Main.m_UserData.GetChallengePrice())
        {
            // {0:N0} prints the fee with group separators, such as 12,345, inside an NGUI colour
            // tag.
            string payString = string.Format("여긴 위험한 곳이야... 그래서 입장료로 [605CA8]{0:N0}골드[-]를 받고있지", Main.m_UserData.GetChallengePrice());
            Main.m_NPCNotice.Add_Message(28, GameMessageType.NorMessage,
                payString);
            return;
        }

        string sTitleok = string.Format("정말로 도전할텐가? 입장료보다 더 벌 수도 있다네 자네실력정도면 입장료로 [605CA8]{0:N0}골드[-] 구먼.", Main.m_UserData.GetChallengePrice());

        Main.m_NPCNotice.Add_Message(28, GameMessageType.ChallengeMode, sTitleok);
    }

    public void EnterChallengeMode()
    {
        // A result of -1 is treated as failure: an error notice is shown and no stage opens.
        int useresult = Main.m_UserData.m_ChickenCouponManager.UseCoupon();
        if (useresult == -1)
        {
            Main.m_NPCNotice.Add_Message(28, GameMessageType.NorMessage,
                ErrorList.GetErrorText(ErrorList.CAHLLENGE_ERROR_NOCOUPON_20));
            return;
        }
        // The challenge stage is opened from a new table rather than from a tower slot's table.
        StageStateTable sst = new StageStateTable();
        sst.m_Floor = -1;
        sst.m_MapIndex = 4;
        Main.m_Stage.OpenStageFromMap(sst);
    }

    public void SetMyPicture(Texture2D _pTexture)
    {
        m_MyFaceTexture.mainTexture = _pTexture;
    }

    void SetFlyBirds() {
        // Birds fly only once the focused floor is 6 or higher, and below that the countdown
        // pauses.
        if (m_CurFocusFloorIndex < 6)
            return;

        m_BirdsFlyDelay -= Time.deltaTime;
        if (m_BirdsFlyDelay > 0.0f)
            return;
        // A new random wait of 10 to 20 s starts before this flight begins.
        m_BirdsFlyDelay = UnityEngine.Random.Range(10.0f, 20.0f);

        // Integer Range excludes its upper bound, so x starts in 466..559 and y in -546..602, and
        // every flight ends at x -506.
        Vector3 vec = new Vector3(UnityEngine.Random.Range(466, 560), UnityEngine.Random.Range(-546, 603), 0.0f);
        Vector3 end = new Vector3(-506, UnityEngine.Random.Range(-546, 603), 0.0f);
        for (int i = 0; i < m_Brids.Length; i++) {
            // Each bird gets one offset used at both ends, so the flock keeps its shape while it
            // crosses for 5.25 s.
            Vector3 randVec = new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), 0.0f);
            m_Brids[i].transform.localPosition = (vec + randVec);
            Hashtable hash = new Hashtable();
            hash.Add("position", end + randVec);
            hash.Add("easetype", iTween.EaseType.linear);
            hash.Add("time", 5.25f);
            hash.Add("delay", 0.0f);
            hash.Add("islocal", true);
            iTween.MoveTo(m_Brids[i], hash);
        }
    }
	
	void GoCurFloor()
    {
        m_FirstFinger.SetActive(false);

        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);
        // Acts only when the window is idle and the tower is not already at the floor after the
        // last cleared one.
        if (Main.m_TowerManager.m_CurFloor != Main.m_UserData.m_LastClearStageIndex + 1 && m_TowerState == TowerState.IDLE)
        {
            SetState(TowerState.CURFLOOR);
        }
    }

    void GoGround()
    {
        if (m_TowerState == TowerState.IDLE)
        {
            SetState(TowerState.GROUND);
        }
    }

    public void SetCurFocusFloorIndex(int _FloorIndex)
    {
        m_CurFocusFloorIndex = _FloorIndex;
    }

    public int GetCurFocusFloorIndex()
    {
        return m_CurFocusFloorIndex;
    }

    void ClickScore()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_ScoreWindow.OpenWindow();
    }

    void ClickOption()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_OptionWindow.OpenWindow();
    }

    void ClickShop()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_GoldStoreWindow.OpenWindow();
    }
    
    void ClickQuest()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_QuestListWindow.OpenWindow();
    }

    void ClickMyUnit()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_MyUnitWindow.OpenWindow();
    }

    void ClickUpgrade()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_StatWindow.OpenWindow((int)ShopTapButton.UNIT);   // unit trap
    }

    void ClickCollection()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_ItemGotchaWindow.OpenWindow(GotchaOpenType.Yabawe);
    }

    void ClickExchangeCoupon()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_CouponWindowManager.OpenWindow();
    }

    void ClickEdit()
    {
        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        Main.m_Lobby.SetState(LOBBYSTATE.EDITMODE);
    }

    /// <summary>
    /// Replays the table stored by the last ClickEnterTowerBtn; before any such call, the field is
    /// still null.
    /// </summary>
    public void ReOpenCurStage()
    {
        Main.m_Stage.OpenStageFromMap(m_CurSST);
    }

    public void ClickEnterTowerBtn(StageStateTable _pSST)
    {

        Main.m_SFXManager.PlaySound(SFX_TYPE.MENU_OPEN, false, 1.0f);

        TowerSlot slot = Main.m_TowerManager.GetCurFloorSlot();

        // Nothing happens unless TowerManager has a selected slot. The window closes before the
        // stage opens, and the table is kept for ReOpenCurStage.
        if (slot != null)
        {
            print(slot.m_FloorNum + "  " + _pSST.m_Floor);

            CloseWindow();

            m_CurSST = _pSST;
            Main.m_Stage.OpenStageFromMap(_pSST);
        }

    }

    public void OpenWindow()
    {
        m_isVisible = true;

        m_MainPanel.BringIn();

        // The guide finger shows only while no stage has been cleared, meaning the last cleared
        // index is 0 or less.
        if (Main.m_UserData.m_LastClearStageIndex <= 0) {
            m_FirstFinger.SetActive(true);
        }
        else {
            m_FirstFinger.SetActive(false);
        }

        // The edit button is only ever turned on here.
        if (Main.m_UserData.isAdmin() && m_AdminEditBtn != null)
            m_AdminEditBtn.gameObject.SetActive(true);

        if (m_isGetDayJewel == 1) {
            m_isGetDayJewel = 0;
            Main.m_NPCNotice.Add_Message(enNPCID.UPGRADE_NPC, GameMessageType.NorMessage, ErrorList.GetErrorText(ErrorList.UPGRADE_ERROR_DONE_EXECUTE_23));
        }

        // The focus objects are looked up again on every open, before UpdateFocus sets them.
        m_QuestFocusObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_QUEST_FOCUS).gameObject;
        m_CouponFocusObj = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_COUPON_FOCUS).gameObject;
        UpdateFocus();
    }

    /// <summary>
    /// Shows each marker only while a quest is complete or a coupon can be exchanged.
    /// </summary>
    public void UpdateFocus() {
        m_QuestFocusObj.SetActive(Main.m_QuestListWindow.GetExistCompleteQuest());
        m_CouponFocusObj.SetActive(Main.m_CouponWindowManager.GetExistExchangeableCoupon());
    }

    public void CloseWindow()
    {
        m_isVisible = false;

        m_MainPanel.Dismiss();
    }

    /// <summary>
    /// Re-arming m_RunOnlyOnce makes even the same state run its action again on the next visible
    /// frame.
    /// </summary>
    public void SetState(TowerState _State)
    {
        m_TowerState = _State;

        m_RunOnlyOnce = true;
    }

    /// <summary>
    /// Called by TowerManager's UpFloor after the floor is committed. It returns the window to IDLE
    /// so that GoCurFloor and GoGround work again.
    /// </summary>
    public void MoveFloorEndEvent()
    {
        SetState(TowerState.IDLE);
    }

    public void SetFocus()
    {
    }


    #region Towerdrop
    /// <summary>
    /// iTween calls this by name when the tower root's floor tween ends.
    /// </summary>
    public void TowerMoveEndEvent()
    {
        m_isFirstMove = false;
    }
    #endregion Towerdrop

    // Update is called once per frame
    public void Update()
    {
        // While the window is hidden nothing runs, so a state set during that time waits for the
        // next visible frame.
        if (!m_isVisible)
            return;
        SetFlyBirds();

        switch (m_TowerState)
        {
            case TowerState.IDLE:
                break;
            case TowerState.GROUND:

                // Each case acts once per SetState call.
                if (m_RunOnlyOnce)
                {
                    m_RunOnlyOnce = false;
                    // Floor -2 is the ground view, and the tower effect is hidden at once.
                    Main.m_TowerManager.SetTargetFloor(-2);
                    m_BitEffectRootObj.SetActive(false);
                }
                break;
            case TowerState.CURFLOOR:
                if (m_RunOnlyOnce)
                {
                    m_RunOnlyOnce = false;
                    // Targets the floor after the last cleared stage.
                    Main.m_TowerManager.SetTargetFloor(Main.m_UserData.m_LastClearStageIndex + 1);
                }
                break;
            case TowerState.UNLOCKEVENT:
                if (m_RunOnlyOnce)
                {
                    m_RunOnlyOnce = false;

                    // Unlocks the flagged slots without moving the tower.
                    Main.m_TowerManager.UnLockCurFloor();
                }
                break;
            case TowerState.MOVEFLOOR:
                if (m_RunOnlyOnce)
                {
                    m_RunOnlyOnce = false;

                    // Moves to the floor last reported through SetCurFocusFloorIndex.
                    Main.m_TowerManager.SetTargetFloor(m_CurFocusFloorIndex);
                }
                break;
        } 
    }
}
