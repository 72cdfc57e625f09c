using UnityEngine;

/// <summary>
/// Limits how many units a player may place in a stage by time, unit count or total cost, and shows
/// a short error notice when a placement is refused.
/// </summary>
public class ExportLeftTimeWindow : MonoBehaviour
{
	private GameObject m_LockPanelObj;
	private GameObject m_ExportLeftTimePanel;
	private UILabel m_ExportLeftTime;
	private UISlider m_ProgressBar;
	private UILabel m_ExportTypeExp;
	private UILabel m_ExportErrorMessage;
	
	private float m_fLeftTime;
	private bool m_Active = false;
	private float m_LeftErrorMessageShowTime = 3f;
	private bool m_InitGUI = false;

	// 시간, 갯수, 코스트 방식에서 공통적으로 쓰임
	private float m_ExportTime = 10f;
	private int m_ExportCardCnt = 10;
	private int m_ExportCardCost = 45;	/// 스테이지에 필요한 코스트

	public int m_CurExportCardCnt = 0;			/// 실제로 공장에서 뺀 카드는 카드개수에 영향이 있으므로 이 변수에 항상 남은 개수를 저장해 준다
	private int m_CurExportCardCost = 0;		/// 이것은 뽑는 카드에 따라서 달라질수 있으므로 추가한 것
	
	private ExportGameType m_CurExportType = ExportGameType.CARDCNT;

	public bool m_AutoExportEnable = false;
	public float m_fAutoExportInterval = 0.3f;

	public void InitGUI()
	{
		// Runs once; later calls keep the links found the first time.
		if(m_InitGUI == true)										return ;
		m_InitGUI = true;

		/// 패널링크
		m_LockPanelObj = NGUI_IDManager.FindInID<Transform>(2320).gameObject;
		m_LockPanelObj.SetActive(false);

		m_ExportLeftTimePanel = NGUI_IDManager.FindInID<Transform>(2310).gameObject;
		m_ExportLeftTime = NGUI_IDManager.FindInID<UILabel>(2311);
		m_ProgressBar = NGUI_IDManager.FindInID<UISlider>(2312);
		m_ExportTypeExp = NGUI_IDManager.FindInID<UILabel>(2313);
		m_ExportErrorMessage = NGUI_IDManager.FindInID<UILabel>(2314);
	}

	public void SetErrorMessage(string _strErrorMessage)		/// 카드를 제작할 수 없을 경우 메시지를 보여준다.
	{
		// Each new message restarts the three second display countdown counted down in Update.
		m_LeftErrorMessageShowTime = 3f;

		m_ExportErrorMessage.text = _strErrorMessage;
		m_ExportErrorMessage.gameObject.SetActive(true);
	}

/*======================================================
이니셜 컨트롤
======================================================*/
	public void SetExportType(ExportGameType _CurExportType)
	{
		m_CurExportType = _CurExportType;
		// Stays locked until SetActive(true) is called, so nothing can be placed while the panel
		// is being set up.
		m_Active = false;
		m_LockPanelObj.SetActive(true);
		m_ExportLeftTimePanel.SetActive(true);
		m_ProgressBar.value = 1f;
		StageStateTable pStageStateTable = Main.m_Stage.GetCurStageTable();	/// 스테이지 테이블
		switch(m_CurExportType)
		{
		case ExportGameType.TIME:
			// The floor bonus rounds up: floor 1 gives 11 seconds, floor 40 gives 11, floor 41
			// gives 12.
			m_fLeftTime = m_ExportTime + (int)(((float)pStageStateTable.m_Floor / 40f) + 0.9999f);	/// 원래 10초 + 40스테이지마다 1초씩 늘어남
			m_ExportLeftTime.text = string.Format("{0:F2}", m_fLeftTime);
			m_ExportTypeExp.text = "유닛을 뽑을 수 있는 남은 시간";
			break;
		case ExportGameType.CARDCNT:
			// The count is the base of 10 plus the NormalArmyCnt stat, truncated to an int.
			m_CurExportCardCnt = m_ExportCardCnt + (int)(Main.m_StatWindow.GetStatValue(StatTypeIndex.NormalArmyCnt));
			m_ExportLeftTime.text = string.Format("{0}", m_CurExportCardCnt);
			m_ExportTypeExp.text = ErrorList.GetErrorText(500);
			break;
		case ExportGameType.COST:
			// Integer division of the floor by 5, so floor 20 adds 4 and the cost budget is 49.
			m_CurExportCardCost = m_ExportCardCost + (int)((float)pStageStateTable.m_Floor / 5f);	/// 20스테이지마다 코스트가 4개씩 늘어나는걸로 계산한것
			m_ExportLeftTime.text = string.Format("{0}", m_CurExportCardCost);
			m_ExportTypeExp.text = "유닛을 뽑을수 있는 남은 코스트수";
			break;
		}
	}
	public void SetActive(bool _isActive)
	{ 
		m_Active = _isActive;
		m_LockPanelObj.SetActive(false);
	}   
	/// 공장에서 카드를 빼는 문제로 필요한 함수.
	/// 시간/코스트 기반에서는 편하게 해결이 가능하지만 카드장수 기반에서는 뽑힌 카드가 넘어오기 때문에 카드개수를 스택쌓기윈도우에서 정확히 처리하기 힘들다.
	/// 그래서 카드개수를 관리하기 어려우므로 추가한 함수임
	public bool isExportAble(int _CardLevel)
	{
		// Check before ExportCard; in time mode placement is always allowed here.
		switch(m_CurExportType)
		{
		case ExportGameType.TIME:
			return true;
		case ExportGameType.CARDCNT:
			if(m_CurExportCardCnt >= 1)			return true;
			break;
		case ExportGameType.COST:
			if(m_CurExportCardCost >= _CardLevel)		return true;
			// Auto placement retries every 0.3 seconds, so the notice is held back to stop it
			// reappearing each try.
			if(m_AutoExportEnable == false)				SetErrorMessage("남은 코스트보다 뽑으려는 카드의 코스트가 높습니다.");
			break;
		}
		return false;
	}
	public void ExportCard(int _CardLevel)	/// 카드를 뺄때 남은갯수나 코스트를 줄여줌.. ㅡㅡ;
	{
		/// 카드 갯수
		switch(m_CurExportType)
		{
		case ExportGameType.TIME:
			break;
		case ExportGameType.CARDCNT:
			/// 카드 한장 뺄때 마다 갯수를 줄임.. 카드갯수 차감
			m_CurExportCardCnt--;
			m_ExportLeftTime.text = string.Format("{0}", m_CurExportCardCnt);
			// Clamps the count at zero so it never goes negative if this is called again after it
			// runs out.
			if(m_CurExportCardCnt <= 0)		m_CurExportCardCnt = 0;

			/// 유닛생성개수 소진된 상황
			if(m_CurExportCardCnt == 0)
			{
				/// 카드에 락걸어 유닛을 더이상 못뽑게 한다.
				Main.m_StackingWindowManager.m_ExportLeftTimeWindow.LockCardPanel();

				/// start버튼 보이기
				Main.m_PuzzleWindowManager.ShowStartBtn(true);

				// When the count runs out, the cards lock, the start button shows, and the talk
				// step "settingend" is passed.
				Main.m_TalkWindowManager.SetTalkPassAction("settingend", 1);
				LockCardPanel();
			}

			break;
		case ExportGameType.COST:
			m_CurExportCardCost -= _CardLevel;
			m_ExportLeftTime.text = string.Format("{0}", m_CurExportCardCost);
			// Only an exact zero locks the panel; a smaller remainder stays open and isExportAble
			// refuses cards that cost more than it.
			if(m_CurExportCardCost == 0)		LockCardPanel();
			break;
		}
	}

	public void LockCardPanel()		{ m_Active = false; m_LockPanelObj.SetActive(true); }
	/// <summary>
	/// Every 0.3 seconds it clicks the slot holding the highest level card.
	/// </summary>
	private void AutoExport()	// 자동 제작
	{
		if(m_AutoExportEnable == false)
			return;
		
		
		m_fAutoExportInterval -= Time.deltaTime;
		if(m_fAutoExportInterval > 0f)
			return;
		m_fAutoExportInterval = 0.3f;
		
		int iSlotIndex = 0;
		int iHighLevel = 0;
		// The scan runs from the last slot down with a strict greater-than, so on equal levels the
		// lowest index wins; with no slot above level 0, slot 0 is clicked.
		for(int i = Main.m_StackingWindowManager.m_MaxSlotCnt - 1; i >= 0; i--)
		{
			/// 가장 레벨이 높은것부터 만든다.
			if(Main.m_StackingWindowManager.m_SlotArray[i] != null && iHighLevel < Main.m_StackingWindowManager.m_SlotArray[i].m_CurLevel)
			{
				iSlotIndex = i;
				iHighLevel = Main.m_StackingWindowManager.m_SlotArray[i].m_CurLevel;
			}
		}
		
		Main.m_StackingWindowManager.m_SlotArray[iSlotIndex].ClickBtn();
	}

	private void Update()
	{
		// The notice hides itself after three seconds.
		if(m_ExportErrorMessage.gameObject.activeSelf == true)		/// 카드제작 못하는 오류 메시지를 표시중일때
		{
			/// 메시지 표시시간
			m_LeftErrorMessageShowTime -= Time.deltaTime;
			if(m_LeftErrorMessageShowTime < 0f)		m_ExportErrorMessage.gameObject.SetActive(false);
		}

		// In time mode the placement time runs down while placing is open and locks the cards at zero.
		if(m_Active == true && m_CurExportType == ExportGameType.TIME)
		{
			m_fLeftTime = Mathf.Max(m_fLeftTime - Time.deltaTime, 0f);
			m_ExportLeftTime.text = string.Format("{0:F2}", m_fLeftTime);
			if(m_fLeftTime == 0f)		LockCardPanel();
		}
	}
}
