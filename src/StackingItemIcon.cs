/*
 * Represents one stackable unit card in the stacking window, showing its army type and level, and
 * sends the card to the player's castle when clicked. Init and AddLevel set the level and call
 * UpdateImage, which reads the sprite name and price from the game tables. ClickBtn checks the
 * play state and the export rule, MoveCardToPotal tweens the card to the castle, and MoveEndEvent
 * reports the export to the stacking window manager.
 */
using UnityEngine;
using P31RestKit;
using System.Collections;


public class StackingItemIcon : MonoBehaviour {

	public bool m_Enable = false;
	public UISprite m_Sprite;
	public int m_CurLevel = 0;
	public int m_ArmyType;
	public int m_iX;
	public int m_Price;
	public UISprite m_NumSprite;
	bool m_Overlap = false;
	public GameObject m_MaxLevelStackEffectRoot;
	public GameObject m_MaxLevelStackEffect;
	public GameObject m_FocusedFrameObj;

	public HTSpriteSheet m_StackEffect;

	public float m_DisableTime = 0;

    public GameObject m_GlossObj;

	public void Enable()
	{
		gameObject.SetActive(true);

		m_Enable = true;
	}

	public void Disable()
	{

		m_Enable = false;
		// Records the time at which the card was disabled.
		m_DisableTime = Time.time;
		gameObject.SetActive(false);
	}

	public void ShowMaxLevelStackEffect()
	{
		// Adds a new effect instance under the root on every call.
		NGUITools.AddChild(m_MaxLevelStackEffectRoot,m_MaxLevelStackEffect);
	}

	void MoveCardToPotal()
	{
		InMapObject obj = Main.m_Stage.FindObj(OBJECTTYPE.PLAYERCASTLE,-1,-1);

		// If there is no player castle on the stage, the card does not move.
		if(obj == null)
			return;

		Vector3 endPos = obj.gameObject.transform.position;

		Hashtable ht = new Hashtable();
		ht.Add("position",endPos);
		ht.Add("easetype",iTween.EaseType.easeInQuart);
		ht.Add("time",0.15f);
		ht.Add("delay",0.0f);
		ht.Add("islocal",false);
		// When the 0.15-second move ends, iTween calls MoveEndEvent on this object.
		ht.Add("onComplete","MoveEndEvent");
		ht.Add("oncompletetarget",gameObject);


		iTween.MoveTo(gameObject,ht);
	}

	void MoveEndEvent()
	{
		Main.m_StackingWindowManager.m_ExportLeftTimeWindow.ExportCard(m_CurLevel);
		
		Main.m_StackingWindowManager.ClickBtn(this);
	}

	public void ClickBtn()
	{
		if(Main.m_Stage.isPlay()==false)
			return;

		// Sets the auto-export interval to 0.3 seconds before checking whether this level can be
		// exported.
		Main.m_StackingWindowManager.m_ExportLeftTimeWindow.m_fAutoExportInterval = 0.3f;
		if(Main.m_StackingWindowManager.m_ExportLeftTimeWindow.isExportAble(m_CurLevel) == false)
			return;

		StartCoroutine("MoveCardToPotal");

	}

	public void Init(ARMYTYPE _ArmyType,int _Level = 1)
	{
		m_ArmyType = (int)_ArmyType;
		m_CurLevel = _Level;
		UpdateImage();
	}


	public bool isMaxLevel()
	{
		// Level 5 or above counts as max, the same threshold that turns on the gloss in
		// UpdateImage.
		if(m_CurLevel >=5)
			return true;

		return false;
	}

	public void SetOverlap()
	{
		m_Overlap = true;
	}

	public void AddLevel(int _Level)
	{
		// Raises the level by one, then refreshes the sprite, price and gloss.
		m_CurLevel ++;
		UpdateImage();

	}

	public void UpdateImage(){

		string ImageName = "ui_knight_01";
		CharStateTable cst = null;

		BossTable pBST = Main.m_GameTableManager.Find_BST_Table(m_ArmyType);

        // The boss table's StackImageName is a format string filled in with the level, so it
        // replaces the initial name above.
        ImageName = string.Format(pBST.StackImageName,m_CurLevel);
        cst = Main.m_GameTableManager.Find_CST_Table("player",m_ArmyType, m_CurLevel);

		// The price keeps its previous value when no character table row matches the type and
		// level.
		if(cst!=null){
			m_Price = cst.m_iPrice;			
		}

		// The number sprite name follows the level; level 3 gives ui_cardnumber_3.
		m_NumSprite.spriteName = string.Format("ui_cardnumber_{0}",m_CurLevel);
		m_Sprite.spriteName = ImageName;
        if (m_CurLevel >= 5)
        {
            m_GlossObj.SetActive(true);
        }
        else
        {
            m_GlossObj.SetActive(false);
        }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
