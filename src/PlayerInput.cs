using UnityEngine;
using System.Collections;

/// <summary>
/// Link input of the puzzle board. Holding the mouse button and dragging over the pieces builds a
/// chain of connected pieces; dragging back onto the piece before the last takes the last one off.
/// When the button is let go, a chain of at least m_minNumOfPiecesLinked pieces is completed:
/// coins give gold, any other kind becomes one unit card, bombs in the chain clear their
/// neighbours, and the board refills. A shorter chain is dropped. While a tutorial step names the
/// pieces to match, only those can be picked.
/// </summary>
public class PlayerInput : MonoBehaviour
{
	public ArrayList m_piecesSelected = new ArrayList();

	private BoardController m_boardController;
	private bool m_inputEnabled = true;

	// Unit cards made by chains take their own spawn indexes, below those of the circle bombs
	// (1000001 and up).
	private static int m_SpawnCharIndexCnt = 0;

	// Gold for each coin in a chain.
	private int m_CoinGold = 10;

	void Awake()
	{
		m_boardController = GetComponent<BoardController>();
	}

	public void EnableInput(bool a_enable)
	{
		m_inputEnabled = a_enable;
		if (!a_enable)
			ResetSelection();
	}

	void Update()
	{
		if (!m_inputEnabled)
			return;

		if (Input.GetMouseButton(0))
		{
			BoardPiece piece = GetPieceUnderMouse();
			if (piece != null)
				AddToChain(piece);
		}
		else if (m_piecesSelected.Count > 0)
		{
			DropChain();
		}
	}

	/// <summary>
	/// The piece whose centre is nearest the mouse on screen, if the mouse is within half the
	/// distance to that piece's nearest neighbour.
	/// </summary>
	BoardPiece GetPieceUnderMouse()
	{
		Camera pCamera = m_boardController.m_camera != null ? m_boardController.m_camera : Camera.main;
		if (pCamera == null)
			return null;

		Vector3 mousePos = Input.mousePosition;
		mousePos.z = 0.0f;
		BoardPiece nearest = null;
		float nearestDist = float.MaxValue;
		for (int i = 0; i < m_boardController.m_boardPiecesSpawned.Count; i++)
		{
			BoardPiece piece = m_boardController.m_boardPiecesSpawned[i] as BoardPiece;
			if (piece == null || !piece.gameObject.activeInHierarchy)
				continue;
			float dist = (ScreenPos(pCamera, piece) - mousePos).magnitude;
			if (dist < nearestDist)
			{
				nearestDist = dist;
				nearest = piece;
			}
		}
		if (nearest == null)
			return null;

		float radius = float.MaxValue;
		ArrayList neighbours = nearest.GetNeighbouringIndices();
		for (int i = 0; i < neighbours.Count; i++)
		{
			BoardPiece neighbour = m_boardController.GetBoardPiece((int)neighbours[i]);
			if (neighbour != null)
				radius = Mathf.Min(radius, (ScreenPos(pCamera, neighbour) - ScreenPos(pCamera, nearest)).magnitude / 2.0f);
		}
		if (nearestDist > radius)
			return null;
		return nearest;
	}

	Vector3 ScreenPos(Camera _Camera, BoardPiece _Piece)
	{
		Vector3 pos = _Camera.WorldToScreenPoint(_Piece.transform.position);
		pos.z = 0.0f;
		return pos;
	}

	void AddToChain(BoardPiece a_piece)
	{
		if (a_piece.IsSelected())
		{
			// Back onto the piece before the last: the last one leaves the chain.
			if (m_piecesSelected.Count >= 2 && (m_piecesSelected[m_piecesSelected.Count - 2] as BoardPiece) == a_piece)
			{
				BoardPiece last = m_piecesSelected[m_piecesSelected.Count - 1] as BoardPiece;
				m_piecesSelected.RemoveAt(m_piecesSelected.Count - 1);
				last.Reset();
			}
			return;
		}

		if (a_piece.m_isDead || !a_piece.CanSelect() || !a_piece.AllowInput())
			return;

		TalkWindowManager pTalk = Main.m_TalkWindowManager;
		if (pTalk.m_MatchPieaceList.Count > 0 && pTalk.FindPiecePosition(m_boardController.GetBoardXYPosition(a_piece.GetBoardIndex())) == null)
			return;

		if (m_piecesSelected.Count > 0)
		{
			BoardPiece last = m_piecesSelected[m_piecesSelected.Count - 1] as BoardPiece;
			if (!last.IsConnected(a_piece))
				return;
		}

		m_piecesSelected.Add(a_piece);
		a_piece.Select();
	}

	void DropChain()
	{
		if (m_piecesSelected.Count < m_boardController.m_minNumOfPiecesLinked)
		{
			ResetSelection();
			return;
		}

		int iCount = m_piecesSelected.Count;
		int iPieceID = (int)BoardController.ARMYTYPE.RAINBOW;
		for (int i = 0; i < iCount; i++)
		{
			BoardPiece piece = m_piecesSelected[i] as BoardPiece;
			if (piece.m_unqiueBoardPieceID != (int)BoardController.ARMYTYPE.RAINBOW)
			{
				iPieceID = piece.m_unqiueBoardPieceID;
				break;
			}
		}
		// A chain of rainbows alone is taken as knights.
		if (iPieceID == (int)BoardController.ARMYTYPE.RAINBOW)
			iPieceID = (int)ARMYTYPE.KNIGHT;

		int iSpawnCharIndex = 0;
		if (iPieceID == 3)
		{
			// Coins.
			Main.m_UserData.AddImageGold(iCount * m_CoinGold);
			Main.m_UserData.AddInGameRealGold(iCount * m_CoinGold);
		}
		else
		{
			// Three pieces make a level 1 card, each further piece one level more, up to 5.
			int iLevel = Mathf.Clamp(iCount - 2, 1, 5);
			if (!Main.m_StackingWindowManager.m_ExportLeftTimeWindow.isExportAble(iLevel))
			{
				ResetSelection();
				return;
			}
			m_SpawnCharIndexCnt++;
			iSpawnCharIndex = m_SpawnCharIndexCnt;
			Main.m_PuzzleWindowManager.m_LastSpawnCharIndexCnt = iSpawnCharIndex;
			Main.m_StackingWindowManager.AddCharInfo((ARMYTYPE)iPieceID, iLevel, iSpawnCharIndex);
		}

		// Bombs clear their neighbours while the chain is still selected, so the chain itself is
		// left for CompleteMatch.
		for (int i = 0; i < iCount; i++)
		{
			BoardPiece piece = m_piecesSelected[i] as BoardPiece;
			if (piece.m_type == BoardPiece.BoardType.CIRCLE_BOMB)
				m_boardController.ProcessBoardPieceCircleBomb(piece);
		}

		m_boardController.CompleteMatch(ref m_piecesSelected, iSpawnCharIndex);
		m_boardController.UpdateBoardPiece();
		m_piecesSelected.Clear();

		Main.m_TalkWindowManager.SetTalkPassAction("normalpiece", iCount);
	}

	void ResetSelection()
	{
		for (int i = 0; i < m_piecesSelected.Count; i++)
		{
			BoardPiece piece = m_piecesSelected[i] as BoardPiece;
			if (piece != null)
				piece.Reset();
		}
		m_piecesSelected.Clear();
	}
}
