/*
 * Runs a coupon exchange window. Its first three slots hold counts, and the fourth shows how many
 * coupons those counts allow. InitGUI binds the panel and slots once, and LoadCouponData fills the
 * counts from a comma-separated string. UpdateWindow derives the fourth slot as the minimum of the
 * first three, and OpenWindow then chooses its NPC message from that value. Server replies come in
 * through RES_ChangeAccount and RES_CouponData, which parse the records, push the counts and
 * coupon totals into the shared coupon window manager and user data, and then refresh the slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CouponWindowManager : MonoBehaviour {

	bool m_InitGUI;
    
	NGUI_MyPanelManager m_MainPanel;
    ChickenCouponCntSlot[] m_ChickenCouponCntSlot = new ChickenCouponCntSlot[4];

    bool m_isSendMessage = false;

    int m_iGetCouponCnt = 0;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitGUI(){

		// Runs only once; later calls return before any lookup, so the slots are not bound again.
		if(m_InitGUI)
			return;

		m_InitGUI = true;


		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(8700);

		NGUI_IDManager.SetButtonEvent(8710,gameObject,"CloseWindow");


		// The slots come from IDs 8701 through 8704 and store their own index, 0 to 3; slot 3
		// holds the derived total that UpdateWindow writes.
		for(int i = 0 ; i < 4 ; i ++ ){
			m_ChickenCouponCntSlot[i] = NGUI_IDManager.FindInID<ChickenCouponCntSlot>(8701 + i);
			m_ChickenCouponCntSlot[i].m_SlotIndex = i;
		}

	}

	public void LoadCouponData(string _strData)
	{
		// An empty string leaves the current counts unchanged.
		if(_strData == string.Empty)
			return;


		string[] SplitedString;

		SplitedString = _strData.Split(',');
		

		// Only the first three fields are read, so the string needs at least three integer fields,
		// and any extra ones are ignored. For "4,1,6" the slots get 4, 1 and 6.
		for(int i = 0 ; i < 3; i ++)
			m_ChickenCouponCntSlot[i].m_CurCnt = int.Parse(SplitedString[i]);

	} 


    public bool GetExistExchangeableCoupon()
	{

		// Returns true only when each of the first three counts is above zero, using the same
		// minimum rule as UpdateWindow.
		int iMin = m_ChickenCouponCntSlot[0].m_CurCnt;

		for(int i = 0 ; i < 3; i ++)
		{
			if(iMin > m_ChickenCouponCntSlot[i].m_CurCnt)
				iMin = m_ChickenCouponCntSlot[i].m_CurCnt;
		}		

		if(iMin>0)
            return true;

        return false;

	}

	public void OpenWindow()
	{

		// Recomputes m_iGetCouponCnt before the test below, so the message matches the current
		// counts.
		UpdateWindow();
		m_MainPanel.BringIn();

		
		if(m_iGetCouponCnt > 0)
		{
			Main.m_NPCNotice.Add_Message(25,GameMessageType.ExchangeCoupon,ErrorList.GetErrorText(400));
		}
		else
		{
			//재료가 부족하다
			Main.m_NPCNotice.Add_Message(25,GameMessageType.Notice, ErrorList.GetErrorText(401));
		}

	}

	public void CloseWindow()
	{
		// Hands focus back to the tower window and clears the NPC notice that OpenWindow added.
		m_MainPanel.Dismiss();
		Main.m_TowerWindowManager.UpdateFocus();	


		Main.m_NPCNotice.DeleteNpcNoticeMessage();

	}

	private void UpdateWindow()
	{

		// Takes the minimum of slots 0 to 2 as the exchangeable count and shows it in slot 3;
		// counts 5, 2 and 7 give 2.
		m_iGetCouponCnt = m_ChickenCouponCntSlot[0].m_CurCnt;

		for(int i = 0 ; i < 3 ; i ++)
		{
			if(m_iGetCouponCnt > m_ChickenCouponCntSlot[i].m_CurCnt )
				m_iGetCouponCnt = m_ChickenCouponCntSlot[i].m_CurCnt;

			m_ChickenCouponCntSlot[i].SetData();
		}

		m_ChickenCouponCntSlot[3].m_CurCnt = m_iGetCouponCnt;
		
		m_ChickenCouponCntSlot[3].SetData();

	}


    public IEnumerator SendExchangeCoupon()
    {
		//	쿠폰 교환해달라는 이벤트
		Main.m_QuestProcess.QuestRequirment_Lobby_ExchangeCoupon();

        // The flag is cleared only after the server reply has been parsed.
        yield return StartCoroutine( Main.m_PHPServerLayer.REQ_ExChangeCoupon());


        if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
        {
            
        }

        m_isSendMessage = false;
    }

    public string RES_ChangeAccount(string _Result, string _text)
    {

        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "계정 이전 실패");
                break;
            case "1":
                // Records are split on '&' and fields on '`'. The loop stops one short of the
                // record count, so for "1,2,3`5&" only the first record is read and the empty tail
                // is skipped.
                string[] textlist = _text.Split('&');
                string[][] ResultText = new string[textlist.Length][];
                for (int i = 0; i < textlist.Length; i++)
                {
                    ResultText[i] = textlist[i].Split('`');
                }

                for (int i = 0; i < ResultText.Length - 1; i++)
                {

					// Field 0 is the comma-separated count string, and field 1 is the coupon total
					// stored in user data.
					string strCouponData= ResultText[i][0];
					int iCouponCnt = int.Parse(ResultText[i][1]);

					Main.m_CouponWindowManager.LoadCouponData(strCouponData);
					Main.m_UserData.m_ChickenCouponManager.SetChickenCoupon( iCouponCnt);

                }

                Main.m_UserData.m_isFaceBookID = 1;


                UpdateWindow();

                break;

        }

        // Returns the result code unchanged; codes other than the ones listed do nothing here.
        return _Result;
    }


    public string RES_CouponData(string _Result, string _text)
    {

		switch (_Result)
		{
		case "0":
			Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "계정 이전 실패");
			break;
		case "3":
			string StrKind = string.Format("계정이 없다.");
			Main.m_NPCNotice.Add_Message(12,GameMessageType.NorMessage,StrKind);			
			break;
		case "1":
			string[] textlist = _text.Split('&');
			string[][] ResultText = new string[textlist.Length][];

			for (int i = 0; i < textlist.Length; i++)
			{
				ResultText[i] = textlist[i].Split('`');
			}


			for (int i = 0; i < ResultText.Length - 1; i++)
			{
				
				// Field 1 is the held coupon count, field 2 fills the formatted notice, and field
				// 3 is the comma-separated count string.
				string StrState = ResultText[i][0];
				int iHaveChickenCouponCnt = int.Parse(ResultText[i][1]);
				int iChickenCouponCnt = int.Parse(ResultText[i][2]);
				string CouponData = ResultText[i][3];

				Main.m_UserData.m_ChickenCouponManager.SetChickenCoupon(iHaveChickenCouponCnt);

				Main.m_CouponWindowManager.LoadCouponData(CouponData);

				
				StrKind = string.Format(ErrorList.GetErrorText(402),iChickenCouponCnt);
				Main.m_NPCNotice.Add_Message(25 ,GameMessageType.NorMessage,StrKind);
				// The slots are refreshed inside the loop, once for each record.
				UpdateWindow();
			}	

			break;

		}

		return _Result;
    }
}
