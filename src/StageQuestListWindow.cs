/*
 * Shows up to twelve stage slots from the stage table. Entering a stage closes the window, opens
 * that stage and remembers it for ReOpenCurStage.
 */
using UnityEngine;


public class StageQuestListWindow : MonoBehaviour
{

    private NGUI_MyPanelManager m_MainPanel;
    private bool m_InitGUI = false;
    private NPCLineManager m_NPCLineManager;
    

    public void InitGUI()
    {
        
    }
   

    private StageSlot[] m_StageSlots = new StageSlot[12];

    

    private StageStateTable m_CurSST;

    /// <summary>
    /// Uses the table stored by the last ClickEnterBtn.
    /// </summary>
    public void ReOpenCurStage()
    {        
        Main.m_Stage.OpenStageFromMap(m_CurSST);        
    }

    public void ClickEnterBtn(StageStateTable _pSST)
    {
        CloseWindow();

        m_CurSST = _pSST;
       Main.m_Stage.OpenStageFromMap(_pSST);
    }
    

    public void OpenWindow()
    {
        m_MainPanel.BringIn();
        
        UpdateWindow();
    }

    public void CloseWindow()
    {
        m_MainPanel.Dismiss();

        
    }

    public void UpdateWindow()
    {             
        StageStateTable[] _StageTables = Main.m_GameTableManager.m_SST;


        // Null entries leave their slot unchanged, and tables beyond the twelfth are ignored.
        for (int i = 0; i < _StageTables.Length; i++)
        {
            if (_StageTables[i] == null)
                continue;

            if (i >= m_StageSlots.Length)
                break;

            StageStateTable pSST = _StageTables[i];
            m_StageSlots[i].SetData(pSST);
        }

        m_NPCLineManager.UpdateWindow();
    }

	void Start()
	{
        
		
	}
	
	void Update()
	{
	}
}
