/*
 * Runs an in-game shop panel. InitGUI looks up the panel widgets by numeric ID and fills a grid
 * with one icon per item type. ClickBtn handles a chosen icon: it shows the preview, checks gold,
 * applies the item's effect through the shared Main stage, battle and stacking-card objects, then
 * deducts the price. InitGUI must run before ClickBtn, because ClickBtn writes to the preview
 * widgets that InitGUI finds.
 */
using UnityEngine;

public class InGameShopWindowManager : MonoBehaviour {

	NGUI_MyPanelManager m_MainPanel;
	bool m_isOpen;
	
	UIGrid m_Grid;
	InGameShopItemIcon m_PreviewItemIcon;
	
	UILabel m_PreviewItemExplain;
	
	bool m_InitGUI;
	
    public InGameShopWindowManager()
    {
    }
	
	public void InitGUI()
    {
        // Later calls return here, so the five icons are never added to the grid twice.
        if (m_InitGUI)
            return;
        m_InitGUI = true;

        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(6200);
        m_Grid = NGUI_IDManager.FindInID<UIGrid>(6201);
        m_PreviewItemIcon = NGUI_IDManager.FindInID<InGameShopItemIcon>(6202);
        m_PreviewItemExplain = NGUI_IDManager.FindInID<UILabel>(6203);

        CreateItemIcon(INGAMEITEMTYPE.FOURCARD);
        CreateItemIcon(INGAMEITEMTYPE.SEVENCARD);
        CreateItemIcon(INGAMEITEMTYPE.DRAGON);
        CreateItemIcon(INGAMEITEMTYPE.ALLHEAL);
        CreateItemIcon(INGAMEITEMTYPE.ALLKILL);
        // Set after all five icons are parented, so UIGrid lays them out together in the order
        // they were created.
        m_Grid.repositionNow = true;
    }
	
	public void ClickBtn(InGameShopItemIcon _target)
    {
        m_PreviewItemExplain.text = _target.m_ExplainText;
        m_PreviewItemIcon.Init(_target.m_ItemType);

        // Preview and explain text are set before the gold check, so selecting an item always
        // shows it even when the player cannot afford it. The check uses the price charged below,
        // floor surcharge included.
        int checkValue = _target.m_Price;
        // FOURCARD costs only its base price. Every other item adds 20 gold per floor, so base 50
        // on floor 2 needs 90.
        if (_target.m_ItemType != INGAMEITEMTYPE.FOURCARD)
            checkValue += Main.m_Stage.m_CurSST.m_Floor * 20;
        if(Main.m_UserData.m_InGameGoldController.isEnoughValue(checkValue)==false)
            return;


        // Each case works out the same amount the check above used, so the gold deducted matches
        // the gold checked.
        int useValue = 0;
        switch (_target.m_ItemType)
        {
            case INGAMEITEMTYPE.FOURCARD:
		        for(int i =0 ;i < 4; ++i)
		            Main.m_StackingWindowManager.CreateStackCard(-1,1);
            useValue = _target.m_Price;
                Main.m_UserData.AddImageGold(-useValue);
		        break;
            case INGAMEITEMTYPE.SEVENCARD:
		        for(int i =0 ;i < 7; ++i)
		            Main.m_StackingWindowManager.CreateStackCard(-1,1);
            // Base 100 on floor 3 charges 160.
            useValue = _target.m_Price +(Main.m_Stage.m_CurSST.m_Floor*20);
                Main.m_UserData.AddImageGold(-useValue);
		        break;
            case INGAMEITEMTYPE.DRAGON:
                // With no player castle nothing spawns and no gold is taken, even though the gold
                // check has passed.
                if(Main.m_BattleManager.m_pPlayerCastle!=null)
                {
                    Main.m_Stage.ADDIngameObject("player", (int)OBJECTTYPE.BOSS, Main.m_BattleManager.m_PlayerRespawnPos.nX,Main.m_BattleManager.m_PlayerRespawnPos.nY, 1);
                    useValue = _target.m_Price + (Main.m_Stage.m_CurSST.m_Floor * 20);
                    Main.m_UserData.AddImageGold(-useValue);
                }
                break;
            case INGAMEITEMTYPE.ALLHEAL:
		        
                // Heals each living PLAYER object by 100. Dead players and all other object types
                // are skipped.
                for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; ++i)
                {
                    if (Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.PLAYER && Main.m_Stage.m_InMapObjects[i].isDie() == false)
                        Main.m_Stage.m_InMapObjects[i].AddHeal(null, 100f);
                }
                useValue = _target.m_Price + (Main.m_Stage.m_CurSST.m_Floor * 20);
                Main.m_UserData.AddImageGold(-useValue);
                break;
            case INGAMEITEMTYPE.ALLKILL:
                // Living PLAYER and ENEMY objects are moved to the DELETE state. Objects of other
                // types are left alone.
                for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; ++i)
                {
                    if (Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.PLAYER 
                        || Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.ENEMY)
                    {
                        if (Main.m_Stage.m_InMapObjects[i].isDie() == false)
                            Main.m_Stage.m_InMapObjects[i].SetState(OBJECTSTATE.DELETE);
                    }
                }
                useValue = _target.m_Price + (Main.m_Stage.m_CurSST.m_Floor * 20);
                Main.m_UserData.AddImageGold(-useValue);
                break;
        }

        
    }
	
    void CreateItemIcon(INGAMEITEMTYPE _ItemType)
    {
        // The prefab is loaded from Resources again on every call. Scale and position are reset
        // after reparenting so the icon starts at the grid's origin.
        GameObject Obj = Instantiate(Resources.Load("InGameItemIcon")) as GameObject;
        Obj.transform.parent = m_Grid.transform;
        Obj.transform.localScale = new Vector3(1, 1, 1);
        Obj.transform.localPosition = new Vector3(0, 0, 0);

        InGameShopItemIcon component = Obj.GetComponent<InGameShopItemIcon>();
        // An instance without the icon component still stays in the grid but is never initialized.
        if (component)
        {
            component.Init(_ItemType);
        }
    }
    public void OpenWindow()
    {
        // Only the flag changes here; the panel is not shown or hidden by this method.
        m_isOpen = true;

    }

    public void CloseWindow()
    {
        m_isOpen = false;
    }
}
