/*
 * Runs one game room: it keeps the spawned map objects, rebuilds them from map file data and moves
 * the room through its phases with the FSM coroutine that Start launches. FSM polls m_RoomState
 * every 0.1 seconds of scaled time. SetState stores a new state and clears m_StateLoop, so the
 * next tick runs that state's entry block once, and later ticks run its per-tick branch where
 * there is one. m_CurSST, set by OpenStageFromMap, must be in place before READY runs. SettingMap
 * spawns objects and enters READY, which leads to STARTQUEST and then PUZZLE or PLAYING; the end
 * states GAMEOVER and STAGECLEAR both lead to SHOWLEVELUP, which reports the result to the server.
 * InitGUI must run before anything spawns objects, because spawned objects are parented under the
 * m_GameRoomRoot it looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Runtime;

public class Stage : MonoBehaviour
{
    public StageStateTable      m_CurSST;                       // 현재 스테이지 정보
    /// <summary>
    /// Reset to false on every InitGUI call, including repeat calls that skip the rest of the
    /// setup.
    /// </summary>
    public bool                 m_OffenceMode = false;
    private int                 m_Index_CurState;
    private bool                m_State_Pause;
    private UIPanel             m_Panel_ReadyGo;
    public List<InMapObject>    m_InMapObjects = new List<InMapObject>();
    /// <summary>
    /// Second registry of the spawned objects, used only to pick talkers; GetLeastTalkedChar
    /// reorders it in place by m_TalkUse, so its order is not spawn order.
    /// </summary>
    public List<InMapObject>    m_InMapObjects_ForTalk = new List<InMapObject>();
    /// <summary>
    /// Read by FSM on each tick; change it through SetState so that the new state's entry block
    /// runs.
    /// </summary>
    public GAMEROOMSTATE        m_RoomState;
    /// <summary>
    /// False means the current state's entry block has not run yet; FSM sets it to true when it
    /// runs that block, and SetState clears it.
    /// </summary>
    private bool                m_StateLoop = false;

    private INLOOPSTATE m_InLoopStates = new INLOOPSTATE();
    [HideInInspector]
    public Transform            m_GameRoomRoot;
    private UIPanel             m_BGUIPanel;
    public InMapObject          m_CurDrawObj;
    /// <summary>
    /// Seconds accumulated while PLAYING, reset on each entry to PLAYING; gameplay is enabled once
    /// this passes 0.1.
    /// </summary>
    private float               m_fPlayTime = 0.0f;
    /// <summary>
    /// Time.time at the previous PLAYING tick; PAUSE also refreshes it.
    /// </summary>
    private float               m_fLastCheckPlayTime;
    private bool                m_bMoveNextStage;
    private float               m_StageScrollValue;
    /// <summary>
    /// Incremented once on each entry to LOADNEXTSTAGE.
    /// </summary>
    private int                 m_StageYCount;
    private bool                m_isPlayable = false;           // Play버튼
    private int                 m_isClear = 0;                  // 스테이지 클리어 여부 1:성공 0:실패
    private bool                m_PlaySpeedUp = false;
    /// <summary>
    /// Speed used while m_PlaySpeedUp is on. It is kept when the toggle turns off, so Play2x brings
    /// back the last chosen 2 or 4.
    /// </summary>
    private float               m_PlaySpeed = 2.0f;
    /// <summary>
    /// State that was active when Pause ran, captured before the switch to PAUSE.
    /// </summary>
    public  GAMEROOMSTATE       m_PauseLastState;
    private bool                m_InitGUI = false;

    /// <summary>
    /// Armed on entering SHOWLEVELUP and cleared when the result request starts, so the request is
    /// sent once per entry.
    /// </summary>
    private bool m_isGameOverSendOnce = true;
    /// <summary>
    /// Never set back to true here, so the edit tiles are built at most once per Stage instance.
    /// </summary>
    private bool m_PrepareEditPanelOnce = true;
    /// <summary>
    /// 대출 때에 GUI를 한번만 잡는 문제가 폐기되었기 때문에 이러한 방식으로 Init 버그 문제를 해결함.
    /// </summary>
    public void InitGUI()
    {
        // Cleared before the guard, so repeat calls still reset offence mode while the lookups and
        // bindings below happen only on the first call.
        m_OffenceMode = false;
        if (m_InitGUI)
            return;

        m_InitGUI = true;

        m_GameRoomRoot = NGUI_IDManager.FindInID<Transform>((int)NGUIID.GameRoomRoot);
        m_BGUIPanel = NGUI_IDManager.FindInID<UIPanel>((int)NGUIID.BGUIPanel);

        // Handlers are bound by method name, so Pause, Play2x and the ClickPlaySpeed methods must
        // keep exactly these names.
        NGUI_IDManager.SetButtonEvent((int)NGUIID.PauseButton, gameObject, "Pause");
        NGUI_IDManager.SetButtonEvent((int)NGUIID.Play2XButton, gameObject, "Play2x");
        NGUI_IDManager.SetButtonEvent((int)NGUIID.PlaySpeedX1, gameObject, "ClickPlaySpeedX1");
        NGUI_IDManager.SetButtonEvent((int)NGUIID.PlaySpeedX2, gameObject, "ClickPlaySpeedX2");
        NGUI_IDManager.SetButtonEvent((int)NGUIID.PlaySpeedX4, gameObject, "ClickPlaySpeedX4");
    }

    public void Play2x()
    {
        // Flips only the on/off flag and keeps m_PlaySpeed. After ClickPlaySpeedX4 and then
        // ClickPlaySpeedX1, a Play2x click runs at 4, not 2.
        m_PlaySpeedUp = !m_PlaySpeedUp;
    }

    public void ClickPlaySpeedX1()
    {
        // Leaves m_PlaySpeed as it is; FixedUpdate uses 1 whenever the toggle is off.
        m_PlaySpeedUp = false;
    }

    public void ClickPlaySpeedX2()
    {
        m_PlaySpeedUp = true;
        m_PlaySpeed = 2.0f;
    }

    public void ClickPlaySpeedX4()
    {
        m_PlaySpeedUp = true;
        m_PlaySpeed = 4.0f;
    }

    public StageStateTable GetCurStageTable()
    {
        // With no stage table set, returns a new throwaway table with floor 0 instead of null; it
        // is not stored, so each such call makes a new one.
        if (m_CurSST == null)
        {
            StageStateTable empty = new StageStateTable();
            empty.m_Floor = 0;
            return empty;
        }
        return m_CurSST;
    }

    public void Pause()
    {
        // Skipped while the pause window is already showing, so a second press cannot overwrite
        // m_PauseLastState with PAUSE itself.
        if (!Main.m_FouseWindow.m_isVisible)
        {
            m_PauseLastState = Main.m_Stage.m_RoomState;
            // Takes effect on the FSM's next tick, where PAUSE stops time and opens that window.
            Main.m_Stage.SetState(GAMEROOMSTATE.PAUSE);
        }
    }

    public void ScrollFixTileInit()
    {
    }
    
    /// <summary>
    /// 대출 때에 Play 상태가 ON/OFF 되는 문제 때문에 한번만 타도록 변경함.
    /// </summary>
    public void PrepareEditPanel()
    {
        if (!m_PrepareEditPanelOnce)
            return;

        m_PrepareEditPanelOnce = false;

        // Spawns one new InGameObj prefab per grid cell, each initialised as type 0, level 1 at
        // its own cell; a 10 by 12 grid gives 120 edit tiles. They are not added to
        // m_InMapObjects, so the Find methods and ClearStage do not see them.
        for (int i = 0; i < Main.m_Grid_Manager.m_GridXLength; i++)
        {
            for (int j = 0; j < Main.m_Grid_Manager.m_GridYLength; j++)
            {
                // Instantiated directly from Resources, unlike ADDIngameObject, which takes a
                // pooled object; m_GameRoomRoot must already have been set by InitGUI.
                GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("InGameObj"));
                obj.transform.parent = m_GameRoomRoot.transform;
                obj.transform.localScale = Vector3.one;
                InMapObject pInMap = obj.GetComponent<InMapObject>();
                if (pInMap)
                {
                    pInMap.Init(false, "edittile", 0, i, j, 1);
                }
            }
        }
    }

    public int ListSort(InMapObject p1, InMapObject p2)
    {
        // Ascending by m_TalkUse, so the least used objects come first.
        if (p1.m_TalkUse < p2.m_TalkUse) return -1;
        else if (p1.m_TalkUse > p2.m_TalkUse) return 1;
        else return 0;
    }

    public InMapObject GetLeastTalkedChar(int _CharType = -1)
    {
        // Sorts the talk list in place, fewest talks first, then returns the first enabled PLAYER,
        // limited to m_Type equal to _CharType unless that is -1. List.Sort is not stable, so
        // among equal m_TalkUse values spawn order does not decide the pick. Returns null when no
        // entry qualifies.
        m_InMapObjects_ForTalk.Sort(ListSort);

        for (int i = 0; i < m_InMapObjects_ForTalk.Count; i++)
        {
            if (!m_InMapObjects_ForTalk[i].m_Enable)
                continue;

            if (m_InMapObjects_ForTalk[i].m_ObjectType != OBJECTTYPE.PLAYER)
                continue;

            if (_CharType != -1)
            {
                if (m_InMapObjects_ForTalk[i].m_Type == _CharType)
                {
                    return m_InMapObjects_ForTalk[i];
                }
            }
            else
            {
                return m_InMapObjects_ForTalk[i];
            }
        }
        return null;
    }

    public void SetPlay(bool _isPlay)
    {
        // m_isPlayable is turned on by PLAYING after 0.1 seconds of play and turned off by
        // SettingMap, GAMEOVER and STAGECLEAR.
        m_isPlayable = _isPlay;
    }
    public bool isPlay()
    {
        return m_isPlayable;
    }

    public void DeleteObj(InMapObject _Obj)
    {
        // Removes the object from the main list only, so it stays in m_InMapObjects_ForTalk.
        m_InMapObjects.Remove(_Obj);
        _Obj.Disable();
    }

    void Start()
    {
        // FSM 시작
        StartCoroutine("FSM");
    }

    // 파일 저장, 로딩
    // ------------------------------------------------

    void SaveMapFile()
    {
    }

    public void OpenStageFromMap(StageStateTable _pSST)
    {
        // Must be set before the FSM reaches READY, which reads this table's talk lists and floor.
        m_CurSST = _pSST;
        Main.m_MapManager.OpenMap(m_CurSST.m_MapIndex);
        Main.m_Lobby.SetState(LOBBYSTATE.STAGE);
    }

    public void SettingMap(MapFile _pMapFile)
    {
        Main.m_EditButtonMenuWindow.SetCurMapNameLabel(_pMapFile.m_MapIndex.ToString());
        // The grid is reset and the old objects are only marked for deletion before the new
        // objects are spawned.
        ClearStage();
        // 장애물 클리어
        Main.m_Grid_Manager.ClearObstacle(ObstacleType.BothObstacle);

        Main.m_MapManager.m_pCurMapFile = _pMapFile;
        // Each saved entry goes through ADDIngameObject, so in edit mode a second object of the
        // same type on one cell replaces the earlier one.
        for (int j = 0; j < _pMapFile.m_MapObjData.m_CreateObjList.Count; j++)
        {
            CreateObj pObj = _pMapFile.m_MapObjData.m_CreateObjList[j];
            ADDIngameObject(pObj._ObjType, pObj._Type, pObj._nX, pObj._nY, pObj._Level);
        }
        SetPlay(false);
        // In edit mode the room is left in its current state; otherwise READY starts the stage
        // flow on the next FSM tick.
        if (!Main.m_MapManager.isEditMode())
            SetState(GAMEROOMSTATE.READY);
    }

    public void ClearStage()
    {
        Main.m_Grid_Manager.Reset();

        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            // Objects stay in m_InMapObjects here; only their state changes.
            m_InMapObjects[i].SetState(OBJECTSTATE.DELETE);
        }
    }

    void LoadMapFile()
    {
    }
    // 상태천이
    public void SetState(GAMEROOMSTATE _State)
    {
        // Clearing the flag makes FSM run the entry block of _State on its next tick, within 0.1
        // seconds of scaled time. Setting the same state again runs that block again, and calls
        // made from inside FSM also wait for the next tick.
        m_StateLoop = false;
        m_RoomState = _State;
    }

    public GAMEROOMSTATE GetState()
    {
        return m_RoomState;
    }

    private void DeleteTile(string _ObjType, XY_INT_POSITION _Pos)
    {
        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            InMapObject pInMapObj = m_InMapObjects[i];
            if (pInMapObj.m_ObjectTypeString == _ObjType && pInMapObj.m_CurMapPosition == _Pos)
            {
                m_InMapObjects[i].SetState(OBJECTSTATE.DELETE);
                m_InMapObjects.RemoveAt(i);
                // Steps back after RemoveAt so the entry that shifted into slot i is checked too;
                // with matches at indexes 0 and 1, both are removed.
                i--;
            }
        }
    }

    public InMapObject ADDIngameObject(string _ObjType, int _Type, int _nX, int _nY, int _Level = 1)
    {
        // Outside edit mode this check is skipped, so several objects may share one cell.
        if (Main.m_MapManager.isEditMode())
        {
            // 중복 오브젝트는 한개만 설치 가능
            DeleteTile(_ObjType, new XY_INT_POSITION(_nX, _nY));
        }

        // Takes a reusable object from the instance manager instead of instantiating one, then
        // sets its parent, scale, grid position and rotation before Init.
        GameObject obj = Main.m_InstanceManager.GetEmptyInMapObj().gameObject;
        obj.transform.parent = m_GameRoomRoot.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Main.m_Grid_Manager.GetLocalPos(new XY_INT_POSITION(_nX, _nY));
        obj.transform.localRotation = Quaternion.identity;
        InMapObject pInMap = obj.GetComponent<InMapObject>();
        if (pInMap)
        {
            // The current and target cells both start at the spawn cell.
            pInMap.m_CurMapPosition.nX = _nX;
            pInMap.m_CurMapPosition.nY = _nY;
            pInMap.m_TargetPosXY.nX = _nX;
            pInMap.m_TargetPosXY.nY = _nY;
            pInMap.m_BtnObj.SetActive(false);
            pInMap.m_Sprite.gameObject.transform.localRotation = Quaternion.identity;
            pInMap.m_Level = _Level;

            // Players and enemies are also counted by the boss window's unit counter, which READY
            // resets at the start of each stage.
            if (_ObjType == "player")
            {
                pInMap.m_isControlChar = true;
                Main.m_MyBossHPAndSkillWindow.m_CurManCnt.AddUnit(OBJECTTYPE.PLAYER, pInMap);
            }
            else if (_ObjType == "enemy")
            {
                Main.m_MyBossHPAndSkillWindow.m_CurManCnt.AddUnit(OBJECTTYPE.ENEMY, pInMap);
            }
            if (_ObjType == "tile")
            {
                // A zero z scale flattens the tile sprite.
                pInMap.m_Sprite.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
                Main.m_Grid_Manager.SetGroundTileType(_nX, _nY, _Type);

                // For tiles, Level is a rotation code: 0 gives 90 degrees, 1 gives 0, 2 gives 270
                // and 3 gives 180. Any other value keeps the rotation set above.
                if ( _Level == 0)
                    pInMap.m_Sprite.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                if ( _Level == 1)
                    pInMap.m_Sprite.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                if ( _Level == 2)
                    pInMap.m_Sprite.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, 270.0f);
                if (_Level == 3)
                    pInMap.m_Sprite.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
                pInMap.m_Level = _Level;
            }
            else if (_ObjType != "player")
                _Level = 1;

            // By this point _Level is 1 for every type except tiles and players, which pass their
            // rotation code or their real level to Init.
            pInMap.Init(false, _ObjType, _Type, _nX, _nY, _Level);

            // Projectile types are initialised but kept out of both lists, so the Find methods,
            // ClearStage and talker selection never see them.
            if (_ObjType != "arrow" &&
                _ObjType != "fireball" &&
                _ObjType != "blueball" &&
                _ObjType != "healball" &&
                _ObjType != "swordtrace")
            {
                m_InMapObjects.Add(pInMap);
                m_InMapObjects_ForTalk.Add(pInMap);
            }
        }
        return pInMap;
    }

    public InMapObject FindObj(OBJECTTYPE _ObjType, int _PosX = -1, int _PosY = -1)
    {
        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            if (m_InMapObjects[i].isDie())
                continue;
            
            // A _PosX of -1 means match by type only, and _PosY is then ignored. Otherwise both
            // type and exact cell must match: FindObj(OBJECTTYPE.ENEMY, 3, 4) returns the first
            // live enemy on cell (3, 4). Dead objects are skipped, and the first match in list
            // order wins.
            if (_PosX == -1)
            {
                // 타입만 맞으면 해당 오브젝트 리턴
                if (m_InMapObjects[i].m_ObjectType == _ObjType)
                    return m_InMapObjects[i];
            }
            else if (m_InMapObjects[i].m_ObjectType == _ObjType && m_InMapObjects[i].m_CurMapPosition.nX == _PosX && m_InMapObjects[i].m_CurMapPosition.nY == _PosY)
            {
                // 타입과 위치가 맞으면 오브젝트 리턴
                return m_InMapObjects[i];
            }
        }
        return null;
    }
    public InMapObject FindObj_UniqueIndex(long _UniqueIndex)
    {
        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            // Unlike FindObj and FindObjs, dead objects are not skipped here.
            if (m_InMapObjects[i].m_UniqueIndex == _UniqueIndex)
                return m_InMapObjects[i];
        }
        return null;
    }

    public List<InMapObject> FindObjs(OBJECTTYPE _ObjType, int _Type = -1)
    {
        // Returns a new list, empty rather than null when nothing matches. A _Type of -1 collects
        // every live object of the given type; otherwise m_Type must also equal _Type.
        List<InMapObject> SameType = new List<InMapObject>();
        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            if (m_InMapObjects[i].isDie())
                continue;


            if (_Type == -1)
            {
                // 타입만 맞으면 해당 오브젝트 추가
                if (m_InMapObjects[i].m_ObjectType == _ObjType)
                {
                    SameType.Add(m_InMapObjects[i]);
                    continue;
                }
            }
            else if (m_InMapObjects[i].m_ObjectType == _ObjType && m_InMapObjects[i].m_Type == _Type)
            {
                // 타입과 종류가 맞으면 오브젝트 추가
                SameType.Add(m_InMapObjects[i]);
            }
        }
        return SameType;
    }

    // 지우기, 찾기
    public void RemoveIngameObject(string _ObjType, int _Type, int _nX, int _nY)
    {
        for (int i = 0; i < m_InMapObjects.Count; i++)
        {
            InMapObject pInMapObj = m_InMapObjects[i];
            // Unlike DeleteTile, matches are only marked DELETE and stay in m_InMapObjects.
            if (pInMapObj.m_ObjectTypeString == _ObjType && pInMapObj.m_CurMapPosition == new XY_INT_POSITION(_nX, _nY))
            {
                m_InMapObjects[i].SetState(OBJECTSTATE.DELETE);
            }
        }
    }

    void SettingChallengeMode()
    {
        Main.m_ChallengeManger.ChallengeModeOn();
        Main.m_ChallengeManger.CreateNextBoss();

        // Three level-5 players of types 0, 1 and 2 are placed in column 7 at rows 11, 10 and 9.
        Main.m_Stage.ADDIngameObject("player", 0, 7, 11, 5);
        Main.m_Stage.ADDIngameObject("player", 1, 7, 10, 5);
        Main.m_Stage.ADDIngameObject("player", 2, 7, 9, 5);
    }

    IEnumerator FSM()
    {
        // Each case runs its entry block once, while m_StateLoop is false; PLAYING, PAUSE and
        // SHOWLEVELUP also do work on later ticks.
        while (true)
        {
            switch (m_RoomState)
            {
                case GAMEROOMSTATE.NONE:
                    break;
                case GAMEROOMSTATE.READY:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // Per-run counters start from zero. m_AddArmyExp gets three slots, which
                        // SHOWLEVELUP reads as iKinghtExp, iArcherExp and iMagicianExp.
                        Main.m_UserData.m_InGameRealGold = 0;
                        Main.m_UserData.m_InGameEnemyKillGold = 0;
                        Main.m_UserData.m_AddArmyExp = new int[3];
                        Main.m_UserData.m_InGameGoldController.ResetValue();
                        // The second gold controller is seeded with the player's current gold.
                        Main.m_UserData.m_InGameGoldController2.SetValue(Main.m_UserData.m_GoldController.GetValue());
                        Main.m_StageResultWindow.Reset();
                        if (Main.m_UserData.m_SelectedBossTable != null)
                            Main.m_UserData.m_SelectedBossTable.m_isCall = false;
                        Main.m_MyBossHPAndSkillWindow.m_CurManCnt.Reset();

                        if (Main.m_ChallengeManger.isChallengeMode())
                        {
                            // The challenge price is charged up front through both AddImageGold
                            // and AddInGameRealGold. Then the fixed party is spawned, and auto
                            // play, auto export and the regular windows are turned off.
                            Main.m_UserData.AddImageGold(-Main.m_UserData.GetChallengePrice());
                            Main.m_UserData.AddInGameRealGold(-Main.m_UserData.GetChallengePrice());
                            SettingChallengeMode();
                            Main.m_MyBossHPAndSkillWindow.m_AutoToggleBtn.value = false;
                            Main.m_StackingWindowManager.m_ExportLeftTimeWindow.m_AutoExportEnable = false;
                            Main.m_StageWindow.ShowTowerBottom(false);
                            Main.m_StackingWindowManager.CloseWindow();
                            Main.m_PuzzleWindowManager.CloseWindow();
                            Main.m_InGameShopWindowManager.CloseWindow();
                            Main.m_MyBossHPAndSkillWindow.CloseWindow();
                        }
                        else
                        {
                            Main.m_StageWindow.ShowTowerBottom(true);
                            Main.m_StackingWindowManager.OpenWindow();
                            Main.m_InGameShopWindowManager.OpenWindow();
                            Main.m_MyBossHPAndSkillWindow.OpenWindow();
                        }

                        // The intro talk plays only when it has more than one line. With one line
                        // or none the flow goes straight to STARTQUEST; otherwise the state stays
                        // READY while the talk window is open.
                        if (m_CurSST.StageIntroTalk.Count > 1)
                        {
                            Main.m_SFXManager.PlaySound("bgm_title", false, 1.0f);
                            Main.m_TalkWindowManager.OpenWindow(TalkType.StageIntro, m_CurSST.StageIntroTalk);
                        }
                        else
                        {
                            SetState(GAMEROOMSTATE.STARTQUEST);
                        }
                    }
                    break;
                case GAMEROOMSTATE.STARTQUEST:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // The quest for the current floor is optional. With none, the flow moves
                        // straight on to the puzzle, or in challenge mode to the battle.
                        QuestTable pQST = Main.m_GameTableManager.Find_QST_Table_StartFloor(Main.m_Stage.m_CurSST.m_Floor);
                        if (pQST != null)
                        {
                            Main.m_NPCNotice.OpenQuestWindow(pQST, false);
                        }
                        else
                        {
                            Main.m_Stage.SetState(Main.m_ChallengeManger.isChallengeMode() ? GAMEROOMSTATE.PLAYING : GAMEROOMSTATE.PUZZLE);
                        }
                    }
                    break;
                case GAMEROOMSTATE.PUZZLE:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        Main.m_SFXManager.PlaySound("savethechicken_01", false, 1.0f);
                        // The room root moves to a different local position from the one PLAYING
                        // uses, and the 2D Toolkit render queue is set to 3100 here and to 3000 in
                        // PLAYING.
                        m_GameRoomRoot.transform.localPosition = new Vector3(-100070.0f, 256.0f, 0.0f);
                        Main.m_StackingWindowManager.m_ExportLeftTimeWindow.SetActive(true);
                        Main.m_GameTableManager.Set2dToolKitRenderQueue(3100);
                        Main.m_PuzzleWindowManager.OpenWindow();

                        // The stage table's TutorialTalk is emptied each time the puzzle starts,
                        // and the floor's tutorial script, if there is one, opens in the talk
                        // window.
                        m_CurSST.TutorialTalk.Clear();
                        TutorialTable pTTT = Main.m_GameTableManager.Find_TTT_Table(m_CurSST.m_Floor);
                        if (pTTT != null)
                        {
                            Main.m_TalkWindowManager.OpenWindow(TalkType.Tutorial, pTTT.TutorialScript);
                        }
                    }
                    break;
                case GAMEROOMSTATE.PLAYING:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // Every entry to PLAYING restarts the play clock, so gameplay is enabled
                        // again only after a fresh 0.1 seconds.
                        m_fPlayTime = 0.0f;
                        Main.m_SFXManager.PlaySound("bgm_battle_2", false, 1.0f);
                        m_GameRoomRoot.transform.localPosition = new Vector3(-170.0f, 256.0f, 0);
                        m_fLastCheckPlayTime = Time.time;
                        Main.m_GameTableManager.Set2dToolKitRenderQueue(3000);

                        Main.m_StackingWindowManager.AddFirstCard();
                        // Challenge mode skips the mission board and the export timer.
                        if (!Main.m_ChallengeManger.isChallengeMode())
                        {
                            Main.m_MissionBoardWindow.SetEnable(true);
                            Main.m_StackingWindowManager.m_ExportLeftTimeWindow.SetActive(true);
                        }

                        Main.m_MyBossHPAndSkillWindow.StartRestore();
                    }
                    else
                    {
                        // Play time grows by the scaled time since the last tick. If PLAYING was
                        // entered at Time.time 5.0, ticks near 5.1 and 5.2 bring m_fPlayTime to
                        // about 0.1 and 0.2. The check is strictly greater than 0.100, so play is
                        // enabled by the second tick at the latest.
                        float fDeltaTime = Time.time - m_fLastCheckPlayTime;
                        m_fPlayTime += fDeltaTime;
                        m_fLastCheckPlayTime = Time.time;

                        // Edit mode never turns play on here.
                        if (m_fPlayTime > 0.100f && !Main.m_MapManager.isEditMode())
                        {
                            SetPlay(true);
                        }

                        // Missions are processed on every PLAYING tick, both before and after play
                        // is enabled.
                        Main.m_MissionBoardWindow.ProcessMission();
                    }
                    break;
                case GAMEROOMSTATE.GAMEOVER:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;

                        // GAMEOVER and STAGECLEAR both stop boss creation and play; m_isClear, 0
                        // or 1, is the result flag sent at SHOWLEVELUP.
                        Main.m_MyBossHPAndSkillWindow.StopCreateBoss();
                        SetPlay(false);
                        Main.m_StackingWindowManager.CloseWindow();
                        Main.m_PuzzleWindowManager.CloseWindow();
                        Main.m_InGameShopWindowManager.CloseWindow();

                        m_isClear = 0;
                        // Unlike STAGECLEAR, there is no end talk; SHOWLEVELUP follows on the next
                        // tick.
                        SetState(GAMEROOMSTATE.SHOWLEVELUP);
                    }
                    break;
                case GAMEROOMSTATE.STAGECLEAR:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;

                        Main.m_MyBossHPAndSkillWindow.StopCreateBoss();
                        SetPlay(false);
                        m_isClear = 1;

                        // Same rule as the intro: only a talk of two or more lines is shown;
                        // otherwise SHOWLEVELUP follows directly.
                        if (m_CurSST.StageEndTalk.Count > 1)
                        {
                            Main.m_SFXManager.PlaySound("bgm_title", false, 1.0f);
                            Main.m_TalkWindowManager.OpenWindow(TalkType.StageEnd, m_CurSST.StageEndTalk);
                        }
                        else
                        {
                            SetState(GAMEROOMSTATE.SHOWLEVELUP);
                        }
                    }
                    break;
                case GAMEROOMSTATE.YABAWE:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // Opens the item gotcha window with GotchaOpenType.StageClear; this state
                        // has no per-tick work.
                        Main.m_ItemGotchaWindow.OpenWindow(GotchaOpenType.StageClear);
                    }
                    break;
                case GAMEROOMSTATE.SHOWLEVELUP:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // Arms the one-shot send; the request goes out on a later tick.
                        m_isGameOverSendOnce = true;
                    }
                    else
                    {
                        // Waits, tick by tick, until no boss kill item request is pending, then
                        // sends the result once.
                        if (!Main.m_PHPServerLayer.m_BossKillItemSendReq && m_isGameOverSendOnce)
                        {
                            m_isGameOverSendOnce = false;

                            string strUserID = Main.m_UserData.m_UserInfo.m_ID;
                            int iKinghtExp = Main.m_UserData.m_AddArmyExp[0];
                            int iArcherExp = Main.m_UserData.m_AddArmyExp[1];
                            int iMagicianExp = Main.m_UserData.m_AddArmyExp[2];
                            // The star count from the unit counter is sent as the star cost and
                            // also feeds the stage clear coupon quest.
                            int iStarCost = Main.m_MyBossHPAndSkillWindow.m_CurManCnt.GetStarCnt();

                            #region QUEST

                            Main.m_QuestProcess.QuestRequirment_InGame_StageClear(m_CurSST.m_Floor);
                            Main.m_QuestProcess.QuestRequirment_InGame_GetStageClearCoupon(iStarCost);
                            // Quest progress is recorded before the quest clear data is read, so
                            // the request carries this stage's quest updates.
                            string QuestClearData = Main.m_QuestProcess.GetQuestClearData();

                            #endregion

                            int BossCallPrice = Main.m_UserData.GetBossCallPrice();

                            #region GoldBonus
                            // The Gold stat bonus comes from CommonFuctions.PercentValue of enemy
                            // kill gold and the stat value. It is added to both gold totals before
                            // the request, so the m_InGameRealGold sent includes it.
                            if (Main.m_StatWindow.GetStatValue(StatTypeIndex.Gold) > 0)
                            {
                                int iStatBonusGold = (int)CommonFuctions.PercentValue((float)Main.m_UserData.m_InGameEnemyKillGold, Main.m_StatWindow.GetStatValue(StatTypeIndex.Gold));
                                Main.m_UserData.m_InGameEnemyKillBonusGold = iStatBonusGold;
                                Main.m_UserData.AddImageGold(iStatBonusGold);
                                Main.m_UserData.AddInGameRealGold(iStatBonusGold);
                            }
                            #endregion

                            Main.m_SkyManager.m_LobbySkyBGUpdate = true;

                            // Yielding on the nested coroutine pauses FSM until the request
                            // finishes, so no other state runs in the meantime.
                            yield return StartCoroutine(Main.m_PHPServerLayer.REQ_StageClear(m_isClear, strUserID, m_CurSST.m_Floor, iStarCost,
                                Main.m_UserData.m_InGameRealGold,
                                iKinghtExp, iArcherExp, iMagicianExp, QuestClearData, BossCallPrice));

                            if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
                            {

                            }
                        }
                    }
                    break;
                case GAMEROOMSTATE.SENDADDEXPPACKET:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                    }
                    break;
                //////////////////////////////////////////
                #region Loop Stage
                case GAMEROOMSTATE.LOADNEXTSTAGE:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        m_StageYCount++;
                    }
                    break;
                #endregion
                //////////////////////////////////////////
                case GAMEROOMSTATE.PAUSE:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                        // Setting the time scale to 0 halts scaled time. m_fLastCheckPlayTime is
                        // refreshed on entry and on each paused tick, so a later PLAYING tick
                        // measures from the pause and not from before it.
                        Time.timeScale = 0;
                        m_fLastCheckPlayTime = Time.time;

                        Main.m_MissionBoardWindow.SetEnable(false);
                        Main.m_FouseWindow.OpenWindow();

                    }
                    else
                    {
                        m_fLastCheckPlayTime = Time.time;
                    }
                    break;
                case GAMEROOMSTATE.EDITMODE:
                    if (!m_StateLoop)
                    {
                        m_StateLoop = true;
                    }
                    break;
            }
            // The wait is in scaled time, so at speed 4 the loop ticks four times as often in real
            // time.
            yield return new WaitForSeconds(0.1f);
        }
    }

    int m_OldStageYCount = -1;
    /// <summary>
    /// The time scale is set again on every fixed step: the chosen speed (2 or 4) only while PLAYING
    /// with the speed toggle on, otherwise 1.
    /// </summary>
    private void FixedUpdate()
    {
        float fTimeScale = 1.0f;
        if (m_PlaySpeedUp)
        {
            // With X4 chosen, the scale stays 1 during PUZZLE and becomes 4 at the first fixed
            // step after PLAYING is entered.
            if (m_RoomState == GAMEROOMSTATE.PLAYING)
                fTimeScale = m_PlaySpeed;
        }
        else
        {
            fTimeScale = 1.0f;
        }

        if (fTimeScale != Time.timeScale)
            Time.timeScale = fTimeScale;
    }
    void Update()
    {
    }
}
