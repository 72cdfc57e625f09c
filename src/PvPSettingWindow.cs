/*
 * Shows and hides the PvP setting panel. InitGUI runs once, finds the panel by ID and binds the
 * close button to CloseWindow by method name; m_isVisible records which of BringIn or Dismiss ran
 * last.
 */
using UnityEngine;

public class PvPSettingWindow : MonoBehaviour {
    public NGUI_MyPanelManager m_MainPanel;

    public bool m_isVisible;

    private bool m_InitGUI = false;
    public void InitGUI() {
        if (m_InitGUI)
            return;
        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>((int)NGUI_IDList.idList.iPanelManager_PvPSettingPanel);

        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_PvESettingCloseButton, gameObject, "CloseWindow");
    }



    void Start() {

    }

    void Update() {

    }

    void OpenWindow() {
        m_MainPanel.BringIn();
        m_isVisible = true;
    }

    void CloseWindow() {
        m_MainPanel.Dismiss();
        m_isVisible = false;
    }
}
