/// <summary>
/// NGUI_ID numbers of the score, PvP, quest reward, puzzle and block card windows (9000-9099).
/// </summary>
public static class NGUI_IDList
{
	/// <summary>
	/// Values are grouped by window: 9000-9011 score, 9020-9029 score slots, 9040-9041 PvP,
	/// 9050-9056 quest reward, 9060-9066 puzzle, 9070-9071 block card. A new id goes in its
	/// window's block.
	/// </summary>
	public enum idList
	{
		iPanelManager_ScorePanel = 9000,
		iButtonImage_ScoreCloseButton = 9001,
		iROOT_ScoreWindowTab_Ixlevo = 9002,
		iROOT_ScoreWindowTab_Friend = 9003,
		iSprite2DImage_ScoreTabAll = 9004,
		iSprite2DImage_ScoreTabFaceBook = 9005,
		iScrollView_ScoreWindowUIScrollView = 9006,
		iPanel_ScoreWindow_ScorrlViewPanel = 9007,
		iGrid_ScoreListGrid = 9008,
		iROOT_ScoreSlotPrefab = 9009,
		iButtonImage_ScoreTabAll = 9010,
		iButtonImage_ScoreTabFaceBook = 9011,
		// Ten score slots, 9020 to 9029; every id between the two is a slot.
		iMinScoreSlotUnit_T = 9020,
		/// <summary>
		/// Adding a slot means raising this bound while keeping it below 9040, where the PvP block
		/// begins.
		/// </summary>
		iMaxScoreSlotUnit_T = 9029,

		iPanelManager_PvPSettingPanel = 9040,
		iButtonImage_PvESettingCloseButton = 9041,

		iPanelManager_QuestRewardWindowPanel = 9050,
		iLabel_QuestRewardWindowLvLabel = 9051,
		iLabel_QuestRewardWindowQuestNameLabel = 9052,
		iLabel_QuestRewardWindowRewardGoldCntLabel = 9053,
		iROOT_QuestRewardWindowRewardRubyRoot = 9054,
		iLabel_QuestRewardWindowRewardRubyCntLabel = 9055,
		iButtonImage_QuestWindowCloseButton = 9056,

		iPanelManager_GamePuzzleWindowPanel = 9060,
		iPanel_GamePuzzleWindowUIScrollViewPanel = 9061,
		iGrid_GamePuzzleGrid = 9062,
		iButtonImage_GamePuzzleWindowStartBtn = 9063,
		iBoardController_GamePuzzleBoardController = 9064,
		iToggle_GamePuzzleWindowClearItemCheckBox = 9065,
		iToggle_GamePuzzleWindowRainbowItemCheckBox = 9066,

		iPanelManager_BlockCardWindow = 9070,
		/// <summary>
		/// This is the last value of the enum, so a new window block can start at 9080 and still
		/// stay within 9000-9099.
		/// </summary>
		iROOT_BlockCardWindow = 9071
	}
}
