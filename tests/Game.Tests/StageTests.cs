using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : PlayerTest
{
	/// <summary>
	/// From the lobby: a tap on floor 1, start, the intro talk tapped through, the quest taken.
	/// </summary>
	GameServer.UserRecord EnterFloor1()
	{
		GameServer.UserRecord user = LoginToLobby();
		Object.FindObjectsOfType<TowerSlot>().First(s => s.m_pSST != null && s.m_pSST.m_Floor == 1).SendMessage("OnClick");
		Do("wait 1", "click 7720", "wait 2");
		for (int i = 0; i < 12 && Main.m_Stage.GetState() == GAMEROOMSTATE.READY; i++)
			Do("drag 360,640");
		Do("click 9218", "wait 2");
		return user;
	}

	/// <summary>
	/// Chains dragged on the board until no card is left to make.
	/// </summary>
	void MakeCards()
	{
		for (int i = 0; i < 15 && Main.m_StackingWindowManager.m_ExportLeftTimeWindow.m_CurExportCardCnt > 0; i++)
			Do(ChainDrag(), "wait 1");
	}

	/// <summary>
	/// The longest chain of one army kind on the board (coins left out), up to 7.
	/// </summary>
	static List<BoardPiece> LongestChain()
	{
		BoardController board = Main.m_PuzzleWindowManager.m_pBoardController;
		List<BoardPiece> best = new List<BoardPiece>();
		foreach (BoardPiece a in board.m_boardPiecesSpawned)
			if (a.m_unqiueBoardPieceID != 3)
				Longest(board, new List<BoardPiece> { a }, ref best);
		return best;
	}

	static string Drag(IEnumerable<BoardPiece> _Pieces)
	{
		return "drag " + string.Join(" ", _Pieces.Select(p => { Vector3 s = Camera.main.WorldToScreenPoint(p.transform.position); return (int)s.x + "," + (int)s.y; }));
	}

	static string ChainDrag()
	{
		return Drag(LongestChain());
	}

	static void Longest(BoardController _Board, List<BoardPiece> _Chain, ref List<BoardPiece> _Best)
	{
		if (_Chain.Count > _Best.Count)
			_Best = new List<BoardPiece>(_Chain);
		if (_Best.Count >= 7)
			return;
		BoardPiece last = _Chain[_Chain.Count - 1];
		foreach (int i in last.GetNeighbouringIndices())
		{
			BoardPiece next = _Board.GetBoardPiece(i);
			if (next != null && next.m_unqiueBoardPieceID == last.m_unqiueBoardPieceID && !_Chain.Contains(next))
			{
				_Chain.Add(next);
				Longest(_Board, _Chain, ref _Best);
				_Chain.RemoveAt(_Chain.Count - 1);
			}
		}
	}

	[Fact]
	public void StageRunsFromTheFloorTapToTheResultAndBackToTheLobby()
	{
		GameServer.UserRecord user = EnterFloor1();
		Assert.Equal(GAMEROOMSTATE.PUZZLE, Main.m_Stage.GetState());
		// Earlier exp in each army, and a best of three stars from an earlier clear.
		user.m_ArmyExp = new[] { 300, 300, 300 };
		Main.m_Stage.m_CurSST.m_StarCost = 3;
		MakeCards();
		string log = Do("click 9063", "click 6003", "wait 2");
		for (int i = 0; i < 80 && Main.m_Stage.GetState() == GAMEROOMSTATE.PLAYING; i++)
		{
			log += Do("wait 5");
			// A shot reaches its target within a second or two, so few are in flight at once.
			Assert.InRange(Object.FindObjectsOfType<Arrow>().Count(a => a.m_Enable), 0, 9);
		}
		Assert.Equal(GAMEROOMSTATE.STAGECLEAR, Main.m_Stage.GetState());
		for (int i = 0; i < 12 && Main.m_Stage.GetState() == GAMEROOMSTATE.STAGECLEAR; i++)
			log += Do("drag 360,640");
		log += Do("wait 3");
		string shown = Do("show");

		// The stageclear reply is applied: the floor is cleared on the server and in the game.
		Assert.Equal(1, user.m_LastClearFloor);
		Assert.Equal(1, Main.m_UserData.m_LastClearStageIndex);
		Assert.Equal(user.m_Gold, Main.m_UserData.m_GoldController.GetValue());
		Assert.Contains("2012 button", shown);
		Assert.DoesNotContain("[Exception]", log);
		// Sounds by SDT name (the battle music) and by SoundManager's enum (a result star).
		Assert.Contains("bgm_battle_2", Host.PlayedClips);
		Assert.Contains("Star_Cost", Host.PlayedClips);
		// Each army's bonus and its gain from this clear, zero where it earned nothing.
		for (int i = 0; i < 3; i++)
		{
			float bonus = CommonFuctions.GetArmyExpBonus(300 + Main.m_UserData.m_AddArmyExp[i], i);
			Assert.Equal(string.Format("{0:N0} (+{1:N0})", bonus, bonus - CommonFuctions.GetArmyExpBonus(300, i)), NGUI_IDManager.FindInID<StageClearCharLevelUpManager>(2005 + i).m_LevelLabel.text);
		}
		// This clear earns fewer stars, and the best stays.
		Assert.InRange(user.m_StageStars[1], 1, 2);
		Assert.Equal(3, Main.m_GameTableManager.Find_SST_Table(1).m_StarCost);

		// Next past the floor after the last cleared one is refused, and costs no coupon.
		Main.m_UserData.m_LastClearStageIndex = -1;
		long coupons = Main.m_UserData.m_ChickenCouponController.GetValue();
		Do("click 2013", "wait 1");
		Assert.Equal(coupons, Main.m_UserData.m_ChickenCouponController.GetValue());
		Main.m_UserData.m_LastClearStageIndex = 1;

		Do("click 2012", "wait 3");
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());

		// The next stage starts with no battle exp of its own yet.
		Assert.NotEqual(0, Main.m_UserData.m_AddArmyExp.Sum());
		Object.FindObjectsOfType<TowerSlot>().First(s => s.m_pSST != null && s.m_pSST.m_Floor == 2).SendMessage("OnClick");
		Do("wait 1", "click 7720", "wait 1");
		Assert.Equal(2, Main.m_Stage.m_CurSST.m_Floor);
		Assert.Equal(0, Main.m_UserData.m_AddArmyExp.Sum());
	}

	[Fact]
	public void ChallengeFightsItsBossesOneAfterAnotherToTheResult()
	{
		LoginToLobby();
		Do("click 7017", "click 9203", "wait 2");
		Assert.Equal(GAMEROOMSTATE.PLAYING, Main.m_Stage.GetState());
		string log = "";
		for (int i = 0; i < 60 && Main.m_Stage.GetState() == GAMEROOMSTATE.PLAYING; i++)
			log += Do("wait 10");
		log += Do("wait 3");

		// Every boss of the challenge came and fell, and the last one's fall ended the stage in its result.
		Assert.Equal(Main.m_GameTableManager.m_BST.Where(b => b != null).Max(b => b.challengeIndex), Main.m_ChallengeManger.m_CurBossArrayIndex);
		Assert.Null(Main.m_Stage.FindObj(OBJECTTYPE.ENEMY));
		Assert.Contains("2012 button", Do("show"));
		Assert.DoesNotContain("[Exception]", log);
	}

	[Fact]
	public void ChainOfThreeOrMorePiecesBecomesACardAndAShorterOneIsDropped()
	{
		EnterFloor1();
		string drag = ChainDrag();
		int length = drag.Split(' ').Length - 1;
		Do(string.Join(" ", drag.Split(' ').Take(3)));
		Assert.Empty(Main.m_StackingWindowManager.m_StackCharList);

		Do(drag);
		StackCharInfo card = Assert.Single(Main.m_StackingWindowManager.m_StackCharList);
		Assert.Equal(Mathf.Clamp(length - 2, 1, 5), card.m_Level);
		Assert.Equal(9, Main.m_StackingWindowManager.m_ExportLeftTimeWindow.m_CurExportCardCnt);
		Assert.All(Main.m_PuzzleWindowManager.m_pBoardController.m_boardPiecesSpawned.Cast<BoardPiece>(), p => Assert.False(p.m_isDead));
	}

	[Fact]
	public void ChainThroughACircleBombClearsItsNeighboursAndMakesALevelFiveCard()
	{
		EnterFloor1();
		BoardController board = Main.m_PuzzleWindowManager.m_pBoardController;
		// The middle piece of a chain of three becomes a bomb of its unit, as the tutorial's talk makes one.
		List<BoardPiece> chain = LongestChain().Take(3).ToList();
		board.ChangeBoardPiece(chain[1].GetBoardColumn(), chain[1].GetBoardRow(), (int)BoardPiece.BoardType.CIRCLE_BOMB, chain[1].m_unqiueBoardPieceID);
		chain[1] = board.GetBoardPiece(chain[1].GetBoardIndex());
		Assert.Equal(BoardPiece.BoardType.CIRCLE_BOMB, chain[1].m_type);
		string[] pictures = { "ui_knight05_off_", "ui_archer05_off_", "ui_magician05_off_", "ui_coin5_", "ui_explorer05_off_" };
		Assert.Contains("sprite " + pictures[chain[1].m_unqiueBoardPieceID], Do("wait 1", "show"));

		List<BoardPiece> neighbours = chain[1].GetNeighbouringIndices().Cast<int>().Select(i => board.GetBoardPiece(i)).Except(chain).ToList();
		Do(Drag(chain));
		Assert.Contains(Main.m_StackingWindowManager.m_StackCharList, c => c.m_Level == 5);
		Assert.All(neighbours, p => Assert.DoesNotContain(p, board.m_boardPiecesSpawned.Cast<BoardPiece>()));

		// A one-tap change spawns the one-tap piece.
		Do("wait 2");
		BoardPiece other = board.GetBoardPiece(0);
		board.ChangeBoardPiece(other.GetBoardColumn(), other.GetBoardRow(), (int)BoardPiece.BoardType.ONE_TAP, other.m_unqiueBoardPieceID);
		Assert.Equal(BoardPiece.BoardType.ONE_TAP, board.GetBoardPiece(0).m_type);
	}

	[Fact]
	public void PauseStopsTheBattleAndContinueResumesIt()
	{
		EnterFloor1();
		MakeCards();
		Do("click 9063", "wait 2");
		Assert.Equal(GAMEROOMSTATE.PLAYING, Main.m_Stage.GetState());

		Do("click 6002");
		Assert.Equal(GAMEROOMSTATE.PAUSE, Main.m_Stage.GetState());
		Assert.True(Main.m_FouseWindow.m_isVisible);

		Do("click 5902");
		Assert.Equal(GAMEROOMSTATE.PLAYING, Main.m_Stage.GetState());
		Assert.False(Main.m_FouseWindow.m_isVisible);
	}

	[Fact]
	public void PathFindingGoesRoundAnObstacle()
	{
		Grid_Manager grid = Main.m_Grid_Manager;
		grid.Reset();
		for (int x = 0; x < 5; x++)
			for (int y = 0; y < 3; y++)
				grid.SetGroundTileType(x, y, 1);
		grid.SetObstacle(ObstacleType.StaticObstacle, new XY_INT_POSITION(2, 0), true);
		List<XY_INT_POSITION> path = new List<XY_INT_POSITION>();

		grid.GetNextNode(new XY_INT_POSITION(0, 0), new XY_INT_POSITION(4, 0), GOALTYPE.ARRIVE, ref path);
		Assert.Equal(6, path.Count);
		Assert.DoesNotContain(new XY_INT_POSITION(2, 0), path);
		Assert.Equal(new XY_INT_POSITION(4, 0), path[path.Count - 1]);

		// A busy cell on the way round makes the path take the longer free way.
		grid.SetWeight(new XY_INT_POSITION(2, 1), 5.0f);
		grid.GetNextNode(new XY_INT_POSITION(0, 0), new XY_INT_POSITION(4, 0), GOALTYPE.ARRIVE, ref path);
		Assert.Contains(new XY_INT_POSITION(2, 2), path);
	}

	[Fact]
	public void InGameShopRefusesAnItemWithoutEnoughGold()
	{
		EnterFloor1();
		InGameShopItemIcon fourCards = Object.FindObjectsOfType<InGameShopItemIcon>().First(i => i.m_ItemType == INGAMEITEMTYPE.FOURCARD && i.GetComponent<NGUI_ID>() == null);
		Main.m_UserData.AddImageGold(69);
		fourCards.SendMessage("OnClick");
		Assert.Equal(69, Main.m_UserData.m_InGameGoldController.GetValue());
		Assert.Equal(fourCards.m_ExplainText, NGUI_IDManager.FindInID<UILabel>(6203).text);

		Main.m_UserData.AddImageGold(1);
		fourCards.SendMessage("OnClick");
		Assert.Equal(0, Main.m_UserData.m_InGameGoldController.GetValue());

		// Every other item adds floor times 20 to its price, and the check counts it.
		InGameShopItemIcon sevenCards = Object.FindObjectsOfType<InGameShopItemIcon>().First(i => i.m_ItemType == INGAMEITEMTYPE.SEVENCARD && i.GetComponent<NGUI_ID>() == null);
		Assert.Equal(1, Main.m_Stage.m_CurSST.m_Floor);
		Main.m_UserData.AddImageGold(sevenCards.m_Price + 19);
		sevenCards.SendMessage("OnClick");
		Assert.Equal(sevenCards.m_Price + 19, Main.m_UserData.m_InGameGoldController.GetValue());
	}

	[Fact]
	public void TowerPopupBuildsALaserTowerOnAnEmptyTowerSpot()
	{
		EnterFloor1();
		MakeCards();
		Do("click 9063", "wait 1");
		InMapObject spot = Main.m_Stage.ADDIngameObject("emptytower", 0, 3, 5);
		spot.SendMessage("OnClick");
		// The build costs the button's price.
		Main.m_UserData.AddImageGold(100);
		long gold = Main.m_UserData.m_InGameGoldController.GetValue();
		Do("wait 1", "click 6310");
		InMapObject tower = Main.m_Stage.FindObj(OBJECTTYPE.LASERTOWER, 3, 5);
		Assert.NotNull(tower);
		Assert.Equal(1, tower.m_Level);
		Assert.Equal(gold - 100, Main.m_UserData.m_InGameGoldController.GetValue());
	}
}
