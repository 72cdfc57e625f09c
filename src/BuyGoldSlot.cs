using UnityEngine;

/// <summary>
/// Store entry that passes itself to the gold store window when clicked.
/// </summary>
public class BuyGoldSlot : MonoBehaviour
{
	public GameObject m_FocusFrameObj;		// focus 받는 프레임
	public UISprite m_SpriteImage;			// 아이템 이미지
	public UILabel m_PriceText;				// 금액 텍스트

	public ShopTable m_pSHT;				// 참조값

	void ClickBtn()
	{
		Main.m_GoldStoreWindow.ClickBuyGoldItem(this);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
