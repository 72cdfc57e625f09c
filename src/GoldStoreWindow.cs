using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The shop: one BuyGoldSlot for each SHT row. A row's needpricetype says how it is paid (0 real
/// money through the store, 1 jewels, 2 gold) and its gettype what it gives (0 jewels, 1 gold,
/// 2 chicken coupons, 3 red bugs (clear items), 4 rainbow bugs). Real money buys go to the store
/// and, once paid, to "buyjewel"; the others go to the server action of what they give, with the
/// row's google code as productId. The server takes the price and returns the new totals.
/// </summary>
public class GoldStoreWindow : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;
	UIGrid m_Grid;
	GameObject m_SlotPrefab;

	List<BuyGoldSlot> m_SlotList = new List<BuyGoldSlot>();

	ShopTable m_pCurSHT = null;
	bool m_isSendMessage = false;
	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9400);
		NGUI_IDManager.SetButtonEvent(9401, gameObject, "CloseWindow");

		m_Grid = NGUI_IDManager.FindInID<UIGrid>(9402);
		m_SlotPrefab = NGUI_IDManager.FindInID<Transform>(9403).gameObject;
	}

	public void OpenWindow()
	{
		UpdateWindow();
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}

	void UpdateWindow()
	{
		ShopTable[] SHT = Main.m_GameTableManager.m_SHT;

		int iSlot = 0;
		for (int i = 0; i < SHT.Length; ++i)
		{
			if (SHT[i] == null)
				continue;

			if (iSlot == m_SlotList.Count)
			{
				GameObject pClone = NGUITools.AddChild(m_Grid.gameObject, m_SlotPrefab);
				m_SlotList.Add(pClone.GetComponent<BuyGoldSlot>());
			}

			BuyGoldSlot pSlot = m_SlotList[iSlot++];
			pSlot.m_pSHT = SHT[i];
			pSlot.m_SpriteImage.spriteName = SHT[i].ShopImageName;
			pSlot.m_PriceText.text = string.Format("{0:N0}", SHT[i].needprice);
			pSlot.m_FocusFrameObj.SetActive(false);
			pSlot.gameObject.SetActive(true);
		}

		for (int i = iSlot; i < m_SlotList.Count; ++i)
			m_SlotList[i].gameObject.SetActive(false);

		m_Grid.repositionNow = true;
	}

	/// <summary>
	/// A click while a purchase is being sent is dropped, and a price the player cannot pay is
	/// refused with the shop NPC's notice.
	/// </summary>
	public void ClickBuyGoldItem(BuyGoldSlot _Slot)
	{
		if (m_isSendMessage)
			return;

		m_pCurSHT = _Slot.m_pSHT;

		switch (m_pCurSHT.needpricetype)
		{
			case 0:
				Store.Purchase(m_pCurSHT.googlecode, OnStorePurchase);
				return;
			case 1:
				if (Main.m_UserData.m_JewelController.GetValue() < m_pCurSHT.needprice)
				{
					Main.m_NPCNotice.Add_Message((int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText(105));
					return;
				}
				break;
			case 2:
				if (Main.m_UserData.m_GoldController.GetValue() < m_pCurSHT.needprice)
				{
					Main.m_NPCNotice.Add_Message((int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText(116));
					return;
				}
				break;
		}

		StartCoroutine(SendAndReceive_BuyPacket(m_pCurSHT));
	}

	/// <summary>
	/// The store answers null when the purchase was not paid; then nothing is bought.
	/// </summary>
	void OnStorePurchase(StorePurchase _Purchase)
	{
		if (_Purchase == null)
		{
			Debug.Log("Store: purchase of " + m_pCurSHT.googlecode + " not paid");
			return;
		}

		PurchaseStructure pPurchase = new PurchaseStructure();
		pPurchase.orderId = _Purchase.orderId;
		pPurchase.productId = _Purchase.productId;
		pPurchase.purchaseTime = _Purchase.purchaseTime;
		pPurchase.purchaseToken = _Purchase.purchaseToken;
		pPurchase.signature = _Purchase.signature;
		pPurchase.originalJson = _Purchase.originalJson;

		StartCoroutine(SendAndReceive_BuyJewelPacket(pPurchase));
	}

	IEnumerator SendAndReceive_BuyJewelPacket(PurchaseStructure _Purchase)
	{
		m_isSendMessage = true;

		yield return StartCoroutine(Main.m_PHPServerLayer.REQ_BuyJewel(_Purchase, Main.m_UserData.m_UserInfo.m_ID));

		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}

		m_isSendMessage = false;
	}

	IEnumerator SendAndReceive_BuyPacket(ShopTable _pSHT)
	{
		m_isSendMessage = true;

		string strUserID = Main.m_UserData.m_UserInfo.m_ID;

		// Jewels (gettype 0) are sold for real money only, so they have no request here.
		IEnumerator Request = null;
		switch (_pSHT.gettype)
		{
			case 1:
				Request = Main.m_PHPServerLayer.REQ_BuyGold(_pSHT.googlecode, strUserID);
				break;
			case 2:
				Main.m_QuestProcess.QuestRequirment_Lobby_BuyChickenCoupon();
				Request = Main.m_PHPServerLayer.REQ_BuyChickenCoupon(_pSHT.googlecode, strUserID);
				break;
			case 3:
				Request = Main.m_PHPServerLayer.REQ_BuyRedBug(_pSHT.googlecode, strUserID);
				break;
			case 4:
				Request = Main.m_PHPServerLayer.REQ_BuyRainbowBug(_pSHT.googlecode, strUserID);
				break;
		}

		yield return StartCoroutine(Request);

		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}

		m_isSendMessage = false;
	}

	/// <summary>
	/// Every buy reply is "tag?1&amp;total`gold`jewel&amp;": the new total of what was bought, then
	/// the gold and jewel totals after paying. "2" means the price could not be paid. Returns the
	/// cells of the record, or null when nothing was bought.
	/// </summary>
	string[] ReadBuyReply(string _Result, string _text)
	{
		string[] BuyCells = null;

		switch (_Result)
		{
			case "1":
				string[] Rows = _text.Split('&');
				for (int i = 0; i < Rows.Length - 1; i++)
				{
					BuyCells = Rows[i].Split('`');
					Main.m_UserData.m_GoldController.SetValue(long.Parse(BuyCells[1]));
					Main.m_UserData.m_JewelController.SetValue(long.Parse(BuyCells[2]));
				}
				break;
			case "2":
				Main.m_NPCNotice.Add_Message((int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText(m_pCurSHT.needpricetype == 2 ? 116 : 105));
				break;
			default:
				Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "구매 실패");
				break;
		}

		return BuyCells;
	}

	/// <summary>
	/// "buyjewel?1&amp;jewel`gold`jewel&amp;"
	/// </summary>
	public string RES_BuyJewel(string _Result, string _text)
	{
		ReadBuyReply(_Result, _text);
		return _Result;
	}

	/// <summary>
	/// "buygold?1&amp;gold`gold`jewel&amp;"
	/// </summary>
	public string RES_BuyGold(string _Result, string _text)
	{
		ReadBuyReply(_Result, _text);
		return _Result;
	}

	/// <summary>
	/// "buychickencoupon?1&amp;couponsHeld`gold`jewel&amp;", the held coupons without the timed ones.
	/// </summary>
	public string RES_BuyChickenCoupon(string _Result, string _text)
	{
		string[] BuyCells = ReadBuyReply(_Result, _text);
		if (BuyCells != null)
			Main.m_UserData.m_ChickenCouponManager.SetChickenCoupon(int.Parse(BuyCells[0]));
		return _Result;
	}

	/// <summary>
	/// "buyredbug?1&amp;clearItems`gold`jewel&amp;"
	/// </summary>
	public string RES_BuyRedBug(string _Result, string _text)
	{
		string[] BuyCells = ReadBuyReply(_Result, _text);
		if (BuyCells != null)
			Main.m_UserData.m_ClearItemController.SetValue(long.Parse(BuyCells[0]));
		return _Result;
	}

	/// <summary>
	/// "buyrainbowbug?1&amp;rainbowBugs`gold`jewel&amp;"
	/// </summary>
	public string RES_BuyRainbowBug(string _Result, string _text)
	{
		string[] BuyCells = ReadBuyReply(_Result, _text);
		if (BuyCells != null)
			Main.m_UserData.m_RainbowBugItemController.SetValue(long.Parse(BuyCells[0]));
		return _Result;
	}
}
