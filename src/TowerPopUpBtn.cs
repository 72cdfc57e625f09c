/*
 * One button in the tower popup. TowerPopupWindowManager calls SetData, which stores the button
 * type, sets the icon and whether the price box shows, and for upgrade and sell reads the tower
 * currently selected in that manager. The price text always comes from m_Price. ClickBtn closes
 * the popup and acts according to the type. The four build types spend m_Price and add a level 1
 * laser tower of variant 0 to 3 on the selected slot. Upgrade replaces the tower with the same
 * variant one level higher, and sell removes the tower and adds m_Price back.
 */
using UnityEngine;

public class TowerPopUpBtn : MonoBehaviour {
    public UISprite m_ItemIcon;
    public UILabel m_PriceLabel;

    public GameObject m_PriceBgRoot;

    /// <summary>
    /// Decides what ClickBtn does. Only SetData changes it.
    /// </summary>
    TowerPopUpBtnType m_TowerPopUpBtnType;

    /// <summary>
    /// Set in the inspector: what a build or an upgrade costs and what a sale refunds.
    /// </summary>
    [SerializeField]
    int m_Price;
    void GetLevelUpPrice(InMapObject _Player)
    {

    }

    /// <summary>
    /// Upgrade and sell read the tower from the manager's m_pPopUpSelectedInMapObj, which
    /// OpenWindow sets before it calls this method.
    /// </summary>
    public void SetData(TowerPopUpBtnType _TowerPopUpBtnType, InMapObject _InMapObj)
    {
        m_TowerPopUpBtnType = _TowerPopUpBtnType;

        // Activated first so that every type except NONE ends up visible; the NONE case turns it
        // back off.
        gameObject.SetActive(true);

        InMapObject pCurInMapObj;
        pCurInMapObj = null;

        int iNextLevel;
        iNextLevel = 0;

        int iCurType;
        iCurType = 0;

        switch(_TowerPopUpBtnType)
        {
            case TowerPopUpBtnType.NONE        :
                {
                    gameObject.SetActive(false);
                }
                break;
            case TowerPopUpBtnType.ATTACK_LASER_TOWER       :
                {
                    m_ItemIcon.spriteName = "UI_t_Knight_01";
                    m_PriceBgRoot.SetActive(true);
                }
                break;
            case TowerPopUpBtnType.SLOW_LASER_TOWER         :
                {
                    m_ItemIcon.spriteName = "UI_t_Archer_01";
                    m_PriceBgRoot.SetActive(true);
                }
                break;
            case TowerPopUpBtnType.TRANSFORM_LASER_TOWER        :
                {
                    m_ItemIcon.spriteName = "UI_t_Magician_01";
                    m_PriceBgRoot.SetActive(true);
                }
                break;
            case TowerPopUpBtnType.INCREASE_DAMAGE_LASER_TOWER   :
                {
                    m_ItemIcon.spriteName = "UI_t_Healer_01";
                    m_PriceBgRoot.SetActive(true);
                }
                break;
            case TowerPopUpBtnType.UPGRADE         :
                {
                    m_ItemIcon.spriteName = "UI_upgread";
                    
                    m_PriceBgRoot.SetActive(true);

                    pCurInMapObj = Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj;

                    // Level 5 is the cap. At the cap the shown price becomes 0.
                    if(pCurInMapObj.m_Level == 5)
                    {
                        m_Price = 0;
                    }
                    else
                    {
                        gameObject.SetActive(true);

                        // 그 다음레벨의 슬롯 정보를 들고 오기
                        iNextLevel = pCurInMapObj.m_Level + 1;

                        iCurType = pCurInMapObj.m_Type;
                    }
                }
                break;
            case TowerPopUpBtnType.SELL         :
                {
                    m_ItemIcon.spriteName = "UI_towersell";
                    m_PriceBgRoot.SetActive(true);

                    pCurInMapObj = Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj;

                    iCurType = pCurInMapObj.m_Type;
                }
                break;
            case TowerPopUpBtnType.LOCK   :
                {
                    m_ItemIcon.spriteName = "UI_towerlock";
                    // A locked button shows only its icon, with no price box.
                    m_PriceBgRoot.SetActive(false);
                }
                break;
            default :
                {	
                    
                }
                break;
        }

        // Runs for every type, including NONE, whose object is already inactive by this point.
        m_PriceLabel.text = string.Format("{0}", m_Price);
    }

    // Use this for initialization
    void Start () 
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        
    }
    void ClickBtn()
    {
        // The popup closes before the action runs, whether or not the action goes through.
        Main.m_TowerPopupWindowManager.CloseWindow();

        InMapObject pCurInMapObj;
        pCurInMapObj = null;

        int iNextLevel;
        iNextLevel = 0;

        int iCurType;
        iCurType = 0;

        // Without the gold for its price a build or an upgrade is refused, and the player is told.
        if (m_TowerPopUpBtnType != TowerPopUpBtnType.SELL && !Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
            Main.m_StackingWindowManager.m_ExportLeftTimeWindow.SetErrorMessage(ErrorList.GetErrorText(116));

        switch(m_TowerPopUpBtnType)
        {
            case TowerPopUpBtnType.ATTACK_LASER_TOWER       :
                {
                    // Each build case checks gold again itself, because the warning above does not
                    // stop the switch from running.
                    if (!Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
                        break;

                    // The arguments are the object kind "lasertower", the variant matching this
                    // button, the slot's map coordinates and level 1.
                    Main.m_Stage.ADDIngameObject("lasertower", 0, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nX, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nY, 1);
                    // The slot's own button object is hidden once a tower is built on it.
                    Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_BtnObj.SetActive(false);
                    // Gold is spent by passing the negated price. SELL passes the price as a
                    // positive value to refund it.
                    Main.m_UserData.AddImageGold(-m_Price);
                }
                break;
            case TowerPopUpBtnType.SLOW_LASER_TOWER         :
                {
                    if (!Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
                        break;

                    Main.m_Stage.ADDIngameObject("lasertower", 1, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nX, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nY, 1);
                    Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_BtnObj.SetActive(false);
                    Main.m_UserData.AddImageGold(-m_Price);

                }
                break;
            case TowerPopUpBtnType.TRANSFORM_LASER_TOWER        :
                {
                    if (!Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
                        break;

                    Main.m_Stage.ADDIngameObject("lasertower", 2, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nX, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nY, 1);
                    Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_BtnObj.SetActive(false);
                    Main.m_UserData.AddImageGold(-m_Price);

                }
                break;
            case TowerPopUpBtnType.INCREASE_DAMAGE_LASER_TOWER       :
                {
                    if (!Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
                        break;

                    Main.m_Stage.ADDIngameObject("lasertower", 3, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nX, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nY, 1);
                    Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_BtnObj.SetActive(false);
                    Main.m_UserData.AddImageGold(-m_Price);

                }
                break;
            case TowerPopUpBtnType.UPGRADE         :
                {
                    pCurInMapObj = Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj;
                    // At level 5 no upgrade takes place and this button hides itself.
                    if(pCurInMapObj.m_Level == 5)
                    {
                        m_Price = 0;
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(true);

                        // 그 다음레벨의 슬롯 정보를 들고 오기
                        iNextLevel = pCurInMapObj.m_Level + 1;

                        iCurType = pCurInMapObj.m_Type;


                        // 레벨업에 필요한 돈이있다면
                        if (Main.m_UserData.m_InGameGoldController.isEnoughValue(m_Price))
                        {
                            // An upgrade removes the tower and adds a new one at the same
                            // coordinates with the same variant and one level higher. A level 2
                            // tower of variant 1 becomes a level 3 tower of variant 1.
                            Main.m_Stage.RemoveIngameObject(pCurInMapObj.m_ObjectTypeString, pCurInMapObj.m_Type, pCurInMapObj.m_CurMapPosition.nX, pCurInMapObj.m_CurMapPosition.nY );
                            Main.m_Stage.ADDIngameObject("lasertower", iCurType, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nX, Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj.m_CurMapPosition.nY, iNextLevel);
                            Main.m_UserData.AddImageGold(-m_Price);
                        }
                    }
                }
                break;

            case TowerPopUpBtnType.SELL         :
                {
                    pCurInMapObj = Main.m_TowerPopupWindowManager.m_pPopUpSelectedInMapObj;

                    iCurType = pCurInMapObj.m_Type;                    

                    // Selling has no gold check, so the tower is always removed and the price
                    // refunded.
                    Main.m_Stage.RemoveIngameObject(pCurInMapObj.m_ObjectTypeString, pCurInMapObj.m_Type, pCurInMapObj.m_CurMapPosition.nX, pCurInMapObj.m_CurMapPosition.nY );                    
                    Main.m_UserData.AddImageGold(m_Price);
                }
                break;
            case TowerPopUpBtnType.LOCK        :
                {
                    
                }
                break;
            default :
                {	
                    
                }
                break;
        }
    }
}
