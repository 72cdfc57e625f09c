/*
 * Shows two ranking tabs. The overall tab uses a fixed set of ScoreSlot widgets, filled from
 * m_ScoreData, which RES_Score parses from a server text reply. The friend tab uses pooled slots
 * cloned from a prefab into a grid and filled from the friend list manager. OpenWindow starts a
 * coroutine that requests scores and then friend information, and m_SentScorePacket stops a second
 * run from starting while one is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScoreData {
    public int m_FaceIndex;
    public int m_TitleIndex;
    public string m_UserID;
    public int m_FloorNum;
    public int m_PlayTime;
}

public class ScoreWindow : MonoBehaviour {
    private NGUI_MyPanelManager m_MainPanel;
    private bool m_InitGUI = false;

    /// <summary>
    /// One entry per ID from iMinScoreSlotUnit_T to iMaxScoreSlotUnit_T inclusive, so that range
    /// fixes how many overall rows can show.
    /// </summary>
    private ScoreSlot[] m_ScoreSlots = new ScoreSlot[(int)NGUI_IDList.idList.iMaxScoreSlotUnit_T - (int)NGUI_IDList.idList.iMinScoreSlotUnit_T + 1];

    private List<ScoreData> m_ScoreData = new List<ScoreData>();
    
    private GameObject[] m_TabRootObjs = new GameObject[2];
    private UISprite[] m_TabBtnSprites = new UISprite[2];

    private bool m_SentScorePacket = false;


    //New
    private UIPanel m_UIScrollViewPanel;
    private UIScrollView m_UIScrollView;
    private UIGrid m_Grid;
    private GameObject m_SlotPrefab;

    private List<ScoreSlot> m_SlotList = new List<ScoreSlot>();

    public void InitGUI() {
        if (m_InitGUI)
            return;
        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>((int)NGUI_IDList.idList.iPanelManager_ScorePanel);
        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_ScoreCloseButton, gameObject, "CloseWindow");

        // Slot i comes from ID iMinScoreSlotUnit_T plus i, so these IDs must be consecutive.
        for(int i=0;i< m_ScoreSlots.Length; ++i) {
            m_ScoreSlots[i] = NGUI_IDManager.FindInID<ScoreSlot>((int)NGUI_IDList.idList.iMinScoreSlotUnit_T + i);
        }

        m_TabRootObjs[0] = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iROOT_ScoreWindowTab_Ixlevo).gameObject;
        m_TabRootObjs[1] = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iROOT_ScoreWindowTab_Friend).gameObject;

        m_TabBtnSprites[0] = NGUI_IDManager.FindInID<UISprite>((int)NGUI_IDList.idList.iSprite2DImage_ScoreTabAll);
        m_TabBtnSprites[1] = NGUI_IDManager.FindInID<UISprite>((int)NGUI_IDList.idList.iSprite2DImage_ScoreTabFaceBook);

        m_UIScrollView = NGUI_IDManager.FindInID<UIScrollView>((int)NGUI_IDList.idList.iScrollView_ScoreWindowUIScrollView);
        m_UIScrollViewPanel = NGUI_IDManager.FindInID<UIPanel>((int)NGUI_IDList.idList.iPanel_ScoreWindow_ScorrlViewPanel);

        m_Grid = NGUI_IDManager.FindInID<UIGrid>((int)NGUI_IDList.idList.iGrid_ScoreListGrid);
        m_SlotPrefab = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iROOT_ScoreSlotPrefab).gameObject;

        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_ScoreTabAll, gameObject, "ClickAll");
        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_ScoreTabFaceBook, gameObject, "ClickFaceBook");

        ClickAll();
    }

    // Item GridList Start
    void ClearList() {
        // Hides used friend slots and marks them free; they stay in m_SlotList for reuse.
        for (int i = 0; i < m_SlotList.Count; ++i) {
            if (m_SlotList[i].m_isUse == true) {
                m_SlotList[i].m_isUse = false;
                m_SlotList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reuses the first free slot. Otherwise it clones m_SlotPrefab under the grid and destroys any
    /// UIPanel on the clone; Unity removes it at the end of the frame. Returns null if the clone
    /// has no ScoreSlot.
    /// </summary>
    ScoreSlot GetEmptySlot() {
        for (int i = 0; i < m_SlotList.Count; ++i) {
            if (m_SlotList[i].m_isUse == false) {
                m_SlotList[i].m_isUse = true;
                m_SlotList[i].gameObject.SetActive(true);
                return m_SlotList[i];
            }
        }

        GameObject pClone = NGUITools.AddChild(m_Grid.gameObject, m_SlotPrefab);
        UIPanel pPanel = pClone.GetComponent<UIPanel>();
        if (pPanel) {
            Destroy(pPanel);
        }
        ScoreSlot pScript = pClone.GetComponent<ScoreSlot>();
        if (pScript != null) {
            pScript.m_isUse = true;
            pScript.gameObject.SetActive(true);
            m_SlotList.Add(pScript);
        }
        return pScript;
    }
    // Item Grid List End

    // 스코어 창 - 전체 스코어
    void ClickAll() {
        // Depth 2 puts the selected tab sprite above the other one at -1, and only the matching
        // tab root stays active.
        m_TabBtnSprites[0].depth = 2;
        m_TabBtnSprites[1].depth = -1;
        m_TabRootObjs[0].SetActive(true);
        m_TabRootObjs[1].SetActive(false);
    }

    // 스코어 창 - 페북스코어
    void ClickFaceBook() {
        UpdateFriendWindow();
        
        m_TabBtnSprites[0].depth = -1;
        m_TabBtnSprites[1].depth = 2;
        m_TabRootObjs[0].SetActive(false);
        m_TabRootObjs[1].SetActive(true);
       
    }

    void Start() {
        UpdateWindow();
    }

    /// <summary>
    /// "0" shows a failure message, "2" does nothing, "1" parses _text, and other codes are
    /// ignored. The code is returned unchanged.
    /// </summary>
    public string RES_Score(string _Result, string _text) {
        switch (_Result) {
            case "0":       // 실패
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "스코어 데이터 가져오기 실패");
                break;
            case "2":
                break;
            case "1":

                // Rows are split by '&' and fields by '`'. The last '&' piece is not parsed, so
                // "a`12`48&b`7`24&" gives two rows. int.Parse throws on a non-numeric field.
                string[] _FirstText = _text.Split('&');
                string[][] _SplitText = new string[_FirstText.Length][];

                for (int i = 0; i < _FirstText.Length; i++) {
                    _SplitText[i] = _FirstText[i].Split('`');
                }

                // Old rows are dropped only on a "1" reply, so a failure keeps the previous
                // ranking.
                m_ScoreData.Clear();
                for (int i = 0; i < _SplitText.Length - 1; i++) {
                    ScoreData _ScoreData = new ScoreData();

                    _ScoreData.m_UserID = _SplitText[i][0];
                    _ScoreData.m_FloorNum = int.Parse(_SplitText[i][1]);
                    _ScoreData.m_PlayTime = int.Parse(_SplitText[i][2]);
                    m_ScoreData.Add(_ScoreData);
                }

                UpdateWindow();
                break;
        }

        return _Result;
    }

    private System.Collections.IEnumerator SendAndReceive_ScorePacket() {
        // Set for the whole run, so OpenWindow cannot start an overlapping request.
        m_SentScorePacket = true;

        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_Score());
        if (Main.m_PHPServerLayer.ParseDownloadData() == "1") {
        }

        yield return StartCoroutine(Main.m_FriendListManager.GetFriendServerInfo());
        if (Main.m_PHPServerLayer.ParseDownloadData() == "1") {
        }


        m_SentScorePacket = false;
    }

    public void OpenWindow() {
        if(m_SentScorePacket == false) {
            StartCoroutine(SendAndReceive_ScorePacket());
        }
        
        // Opens at once without waiting for the coroutine, showing the data already held.
        m_MainPanel.BringIn();
    }

    public void UpdateWindow() {
        // Every fixed slot is hidden first, so old rows do not linger; data beyond the slot count
        // is not shown.
        for(int i=0;i< m_ScoreSlots.Length; ++i) {
            m_ScoreSlots[i].gameObject.SetActive(false);
        }

        for(int i = 0; i < m_ScoreData.Count; ++i) 
        {            
            if (i >= m_ScoreSlots.Length)
                break;

            ScoreData pScoreData = m_ScoreData[i];
            m_ScoreSlots[i].m_RankNumLabel.text = string.Format("{0}", i + 1);
            m_ScoreSlots[i].m_UserIDLabel.text = string.Format("{0}", pScoreData.m_UserID);
            m_ScoreSlots[i].m_FloorNumLabel.text = string.Format(ErrorList.GetErrorText((int)ErroList.Current_Layer), pScoreData.m_FloorNum);

            // Play time is divided by 24 and truncated, so 50 shows as 2 and 23 as 0.
            int iValue = (int)(pScoreData.m_PlayTime / 24f);
            m_ScoreSlots[i].m_PlayTimeLabel.text = string.Format(ErrorList.GetErrorText((int)ErroList.HOUR_ACCU), iValue);

            m_ScoreSlots[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The rank is the list index plus one, so a skipped null friend leaves a gap in the numbers.
    /// </summary>
    public void UpdateFriendWindow() {
        ClearList();

        for (int i = 0; i < Main.m_FriendListManager.m_FriendList.Count; ++i) {
            FriendData pFriendData = Main.m_FriendListManager.m_FriendList[i];
            if (pFriendData == null)
                continue;

            ScoreSlot pSlot = GetEmptySlot();
            if(pSlot != null) {
                // The UITexture is added once per slot, at depth 2 and 100 by 100, and kept when
                // the slot is reused.
                if(pSlot.m_FriendFace == null) {
                    pSlot.m_FriendFace = pSlot.m_FriendFaceObj.AddComponent<UITexture>();
                    if (pSlot.m_FriendFace != null) {
                        pSlot.m_FriendFace.depth = 2;
                        pSlot.m_FriendFace.SetDimensions(100, 100);
                    }
                }

                // Cleared when the friend has no image, so a reused slot does not show the
                // previous face.
                if (pFriendData.m_UserFaceImage != null) {
                    pSlot.m_FriendFace.mainTexture = pFriendData.m_UserFaceImage;
                } else {
                    pSlot.m_FriendFace.mainTexture = null;
                }
                pSlot.m_RankNumLabel.text = string.Format("{0}", i + 1);
                pSlot.m_UserIDLabel.text = string.Format("{0}", pFriendData.m_UserName);
                // Shown one lower than m_CurFloor, while the overall tab shows m_FloorNum as
                // given.
                pSlot.m_FloorNumLabel.text = string.Format(ErrorList.GetErrorText((int)ErroList.Current_Layer), pFriendData.m_CurFloor - 1);

                int iValue = (int)(pFriendData.m_PlayTime / 24f);
                pSlot.m_PlayTimeLabel.text = string.Format(ErrorList.GetErrorText((int)ErroList.HOUR_ACCU), iValue);

                pSlot.gameObject.SetActive(true);
            }
        }

        m_Grid.repositionNow = true;
    }

    public void CloseWindow() {
        m_MainPanel.Dismiss();
    }
}
