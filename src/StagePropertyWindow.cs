/*
 * Edits properties of the current map. InitGUI wires the save and close buttons and looks up the
 * inputs. UpdateStageList fills a popup with the other maps' indexes. UpdateWindow puts the
 * current map index in the name field. Saving writes the current map file, if there is one, then
 * closes the window.
 */
using UnityEngine;
using System.Collections.Generic;


public class StagePropertyWindow : MonoBehaviour
{
    private NGUI_MyPanelManager m_MainPanel;
    private UIPopupList m_StageListPopUpList;
    private UIPopupList m_MissionTypePopUpList;
    private UIInput m_MissionValueInput;
    private UIInput m_EnemyKnightLevel;
    private UIInput m_EnemyArcherLevel;
    private UIInput m_EnemyDragonLevel;
    private string m_SelectNextStageName;
    private bool m_InitGUI = false;
    private UIInput m_StageNameInput;
    private UIToggle m_isUseStage;
    private UIPopupList m_ThemeListPopUp;
    private MapFile m_TempMapFile = new MapFile();

	public void InitGUI()
    {       
		if(m_InitGUI == true)
			return;
		
		m_InitGUI = true;             
        
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(1700);
        
        ////////////////////////////////

        NGUI_IDManager.SetButtonEvent(1705, gameObject, "ClickSaveProperty");
        NGUI_IDManager.SetButtonEvent(1706, gameObject, "CloseWindow");

        m_StageNameInput = NGUI_IDManager.FindInID<UIInput>(1701);
        m_isUseStage = NGUI_IDManager.FindInID<UIToggle>(1702);
        m_ThemeListPopUp = NGUI_IDManager.FindInID<UIPopupList>(1703);
        m_StageListPopUpList = NGUI_IDManager.FindInID<UIPopupList>(1707);
        m_MissionTypePopUpList = NGUI_IDManager.FindInID<UIPopupList>(1708);
        m_MissionValueInput = NGUI_IDManager.FindInID<UIInput>(1709);
        m_EnemyKnightLevel = NGUI_IDManager.FindInID<UIInput>(1710);
        m_EnemyArcherLevel = NGUI_IDManager.FindInID<UIInput>(1711);
        m_EnemyDragonLevel = NGUI_IDManager.FindInID<UIInput>(1712);
    }

    /// <summary>
    /// Skips the current map. With maps 1, 2 and 3 and map 2 open, the popup lists 1 and 3. With no
    /// current map, all are listed.
    /// </summary>
    public void UpdateStageList(List<MapFile> _StageList)
    {
        m_StageListPopUpList.items.Clear();

        MapFile pCurMapFile = Main.m_MapManager.GetCurMapFile();
        print("맵 리스트 갱신");
        for (int i = 0; i < _StageList.Count; i++)
        {
            if (pCurMapFile != null)
            {
                if (pCurMapFile.m_MapIndex == _StageList[i].m_MapIndex)
                {
                    continue;
                }
            }

            m_StageListPopUpList.items.Add(_StageList[i].m_MapIndex.ToString());            
        }
    }

    /// <summary>
    /// The window closes even when there is no map to save.
    /// </summary>
    private void ClickSaveProperty()
    {
        MapFile pCurMapFile = Main.m_MapManager.GetCurMapFile();

        if (pCurMapFile != null)
        {
            Main.m_MapManager.SaveMapFile();
        }
        CloseWindow();
    }

    public void OpenWindow()
    {
        m_MainPanel.BringIn();
    }

    public void UpdateWindow()
    {
        MapFile pCurMapFile = Main.m_MapManager.GetCurMapFile();

        if (pCurMapFile != null)
        {
            m_StageNameInput.value = pCurMapFile.m_MapIndex.ToString();
        }
    }

    public void CloseWindow()
    {
        m_MainPanel.Dismiss();
    }
}
