/*
 * Places and fills the tower popup over a clicked map object. InitGUI must run before OpenWindow
 * or CloseWindow. It finds the panel, the build and upgrade panel roots and six TowerPopUpBtn
 * buttons by NGUI ID and wires each button to ClickBtn; a flag turns repeat calls into no-ops.
 * OpenWindow stores the object as the current selection that the buttons read and moves the panel
 * onto it. It shows the build panel for empty tower slots and tiles, or the upgrade panel for
 * laser towers.
 */
using UnityEngine;

public class TowerPopupWindowManager : MonoBehaviour {
    NGUI_MyPanelManager m_MainPanel;

    GameObject m_TowerSettingPanelRoot;
    GameObject m_TowerUpgradePanelRoot;

    /// <summary>
    /// The four build buttons use IDs 6310 to 6313, and the two upgrade buttons use 6320 and 6321.
    /// </summary>
    TowerPopUpBtn[] m_BuildTowerPopupBtns = new TowerPopUpBtn[4];
    TowerPopUpBtn[] m_UpgradeTowerPopupBtns = new TowerPopUpBtn[2];

    bool m_InitGUI = false;

    [HideInInspector]
    public InMapObject m_pPopUpSelectedInMapObj;

    public void InitGUI()
    {
        if (m_InitGUI)
            return;
        m_InitGUI = true;

        // IDs 6300, 6301 and 6302 are the panel and its two roots.
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(6300);
        m_TowerSettingPanelRoot = NGUI_IDManager.FindInID<Transform>(6301).gameObject;
        m_TowerUpgradePanelRoot = NGUI_IDManager.FindInID<Transform>(6302).gameObject;
        for (int i = 0; i < m_BuildTowerPopupBtns.Length; i++)
        {
            m_BuildTowerPopupBtns[i] = NGUI_IDManager.FindInID<TowerPopUpBtn>(6310 + i);
            NGUI_IDManager.SetButtonEvent(6310 + i, m_BuildTowerPopupBtns[i].gameObject, "ClickBtn");
        }
        for (int i = 0; i < m_UpgradeTowerPopupBtns.Length; i++)
        {
            m_UpgradeTowerPopupBtns[i] = NGUI_IDManager.FindInID<TowerPopUpBtn>(6320 + i);
            NGUI_IDManager.SetButtonEvent(6320 + i, m_UpgradeTowerPopupBtns[i].gameObject, "ClickBtn");
        }
    }
    public void OpenWindow(InMapObject _pInMapObj)
    {
        // Stored before the buttons' SetData calls, because upgrade and sell read it there.
        m_pPopUpSelectedInMapObj = _pInMapObj;

        // 슬롯 게임 오브젝트가 있는 곳으로 가서 윈도우를 띄운다.
        Vector3 pPosition;
        pPosition = _pInMapObj.gameObject.transform.position;

        // The object's world position is copied first. Local z is then set to -10 while x and y
        // stay where the object is.
        m_MainPanel.gameObject.transform.position = pPosition;

        pPosition = m_MainPanel.gameObject.transform.localPosition;
        pPosition.z = -10;
        m_MainPanel.gameObject.transform.localPosition = pPosition;

        if(_pInMapObj.m_ObjectType == OBJECTTYPE.EMPTYTOWER)
        {
            m_MainPanel.BringIn();

            m_BuildTowerPopupBtns[0].SetData(TowerPopUpBtnType.ATTACK_LASER_TOWER, null);
            m_BuildTowerPopupBtns[1].SetData(TowerPopUpBtnType.SLOW_LASER_TOWER, null);
            m_BuildTowerPopupBtns[2].SetData(TowerPopUpBtnType.TRANSFORM_LASER_TOWER, null);
            m_BuildTowerPopupBtns[3].SetData(TowerPopUpBtnType.INCREASE_DAMAGE_LASER_TOWER, null);

            m_TowerSettingPanelRoot.SetActive(true);
            m_TowerUpgradePanelRoot.SetActive(false);
        }

        // Tiles show the build panel without refreshing the build buttons, so those keep whatever
        // SetData last gave them.
        if(_pInMapObj.m_ObjectType == OBJECTTYPE.TILE)
        {
            m_MainPanel.BringIn();
            m_TowerSettingPanelRoot.SetActive(true);
            m_TowerUpgradePanelRoot.SetActive(false);
        }

        // Object types other than these three bring in no panel, although the panel has still been
        // moved.
        if(_pInMapObj.m_ObjectType == OBJECTTYPE.LASERTOWER)
        {
            m_MainPanel.BringIn();
            m_UpgradeTowerPopupBtns[0].SetData(TowerPopUpBtnType.UPGRADE, _pInMapObj);
            m_UpgradeTowerPopupBtns[1].SetData(TowerPopUpBtnType.SELL, _pInMapObj);

            m_TowerSettingPanelRoot.SetActive(false);
            m_TowerUpgradePanelRoot.SetActive(true);
        }
    }
    public void CloseWindow()
    {
        m_MainPanel.Dismiss();      
    }
	// Use this for initialization
	void Start () 
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
    }
}
