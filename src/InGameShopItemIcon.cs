/*
 * Shows one in-game shop item: Init stores the item type and UpdateImage sets its sprite, price
 * and explanation text, while ClickBtn hands the icon itself to the shop window manager.
 */
using UnityEngine;

public class InGameShopItemIcon : MonoBehaviour
{
	public UISprite m_Sprite;
	public int m_iX = 0;
	public INGAMEITEMTYPE m_ItemType = INGAMEITEMTYPE.SEVENCARD;

	public int m_Price = 0;
	public UILabel m_PriceLabel;

	public string m_ExplainText;

	public void ClickBtn()
	{
		Main.m_InGameShopWindowManager.ClickBtn (this);
	}

	public void Init( INGAMEITEMTYPE _ItemType )
	{
		m_ItemType = _ItemType;
		UpdateImage ();
	}

	public INGAMEITEMTYPE GetItemType()
	{
		return m_ItemType;
	}

	public void UpdateImage()
	{
		// Types without a case keep this sprite and leave the price and explanation as they were.
		string ImageName = "ui_archer_01";

		switch (m_ItemType) {
		case INGAMEITEMTYPE.FOURCARD: ImageName = string.Format("ui_IGS_SevenCard"); m_Price = 70; 
			m_ExplainText = string.Format( "카드 3장을 바로 받습니다. ({0}G)", m_Price ); break;
		case INGAMEITEMTYPE.SEVENCARD: ImageName = string.Format("ui_IGS_SevenCard"); m_Price = 140;  
			m_ExplainText = string.Format( "카드 3장을 바로 받습니다. ({0}G)", m_Price ); break;
		case INGAMEITEMTYPE.DRAGON: ImageName = string.Format("ui_IGS_Dragon"); m_Price = 300;  
			m_ExplainText = string.Format( "짱짱쎈 용을 소환합니다. ({0}G)", m_Price ); break;
		case INGAMEITEMTYPE.ALLHEAL: ImageName = string.Format("ui_IGS_AllHeal"); m_Price = 300;  
			m_ExplainText = string.Format( "모든 아군유닛의 HP 를 100 채워준다. ({0}G)", m_Price ); break;
		case INGAMEITEMTYPE.ALLKILL: ImageName = string.Format("ui_IGS_AllKill"); m_Price = 300;  
			m_ExplainText = string.Format ( "적군, 아군 올킬 ({0}G)" , m_Price ); break;
		}

		// N0 adds group separators with no decimals, so 300 shows as "300" and 1400 as "1,400" in
		// cultures using commas.
		m_PriceLabel.text = string.Format ( "{0:N0}" , m_Price );
		m_Sprite.spriteName = ImageName;
	}
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
