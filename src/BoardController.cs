/*
 * Runs a staggered-grid linking puzzle board as one Unity component: it builds the grid, keeps
 * row-major slot lists of pieces with their resting positions and neighbour indices, and recycles
 * piece objects through a pool. Start loads board size and spacing from stored preferences, builds
 * the grid and requests a match scan, which LateUpdate runs whenever m_foundMatchRun is set.
 * Match, bomb and clear handlers spawn special replacements through SpawnBoardPiece, call Matched
 * on removed pieces and request a rescan. UpdateBoardPiece drops live pieces down each column and
 * fills the top, while Update runs the one-tap timer, a no-match fallback and the game-over check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoardController : MonoBehaviour {
	/// <summary>
	/// Only RAINBOW is used here: its value, 5, is compared against a prefab's m_unqiueBoardPieceID
	/// to set m_isRainbow.
	/// </summary>
	public enum ARMYTYPE { KNIGHT, ARCHER, MAGICIAN, HEALER, EXPLORER, RAINBOW }

	public GameType m_gameType;
	public PlayerInput m_playerInput = null;

	public int m_rows = 0;
	public int m_cols = 0;
	
	private int m_numOfBoardPieces = 0;

	/// <summary>
	/// Board slots in row-major order (index = row * m_cols + column), filled by CreateBoard;
	/// SpawnBoardPiece replaces entries in place, and SwapPiece can leave a slot null.
	/// </summary>
	public ArrayList m_boardPiecesSpawned = new ArrayList();
	public BoardPiece[] m_boardPieces;

	public BoardPiece m_boardPieceCircleBomb = null;
	private bool m_spawnBoardPieceCircleBomb	= false;

	public BoardPiece m_boardPieceOneTap = null;
	private bool m_spawnBoardPieceOneTap	= false;
	
	/// <summary>
	/// Resting local position per slot index, recorded once in CreateBoard and read back by
	/// SwapPiece and UpdateBoardPiece.
	/// </summary>
	private List<Vector3> m_BoardPiecesinitPositionSave = new List<Vector3>();
	public List<ArrayList> m_BoardPiecesneighbouringIndiceSave = new List<ArrayList>();

	/// <summary>
	/// Every piece object created by GetEmptyBoardPiece, live or dead; dead ones are handed out
	/// again by BoardType.
	/// </summary>
	public List < BoardPiece > m_BoardPieceReUseList = new List< BoardPiece >();

	public Camera m_camera = null;

	public float m_rowSpacing = 2.0f;
	public float m_colSpacing = 2.0f;
	public float m_boardPiecesStartFallTransitionTime = 0.5f;
	public float m_boardPiecesMatchedTransitionTime = 0.5f;
	/// <summary>
	/// Chain length FoundMatch needs before it stores a chain; GetBoardAttributes overwrites it
	/// from stored preferences at start.
	/// </summary>
	public int m_minNumOfPiecesLinked = 3;
	
	private int m_possibleMatches = 0;
	/// <summary>
	/// Chains found by the last FoundMatch scan, each an ArrayList of BoardPiece;
	/// ArePossibleLinksLow reads its count.
	/// </summary>
	private ArrayList m_allMatches = new ArrayList();
	/// <summary>
	/// Starts true so Update's no-match fallback cannot fire before the first scan has finished.
	/// </summary>
	private bool m_matchExists = true;
	
	private ArrayList m_clearAllPiecesWithIDs = new ArrayList();

	private Vector3 m_screenCenter = Vector3.zero;
	private Rect m_screenExtents = new Rect(0, 0, 0, 0);

	private float m_boardPosStartPosYSpacer = 5.0f;
	private Vector3 m_boardPosStartPos = Vector3.zero;
	private Vector3 m_boardPosEndPos   = Vector3.zero;

	private int m_score = 0;
	
	private GameMode m_mode;
	private int m_movesLeft = 30000;
	public int m_scoreToReach = 999999;
	
	/// <summary>
	/// Starts paused; SetupGameType unpauses KIDS games only.
	/// </summary>
	private bool m_pause = true;
	/// <summary>
	/// m_foundMatchRun asks LateUpdate for a scan; m_foundMatchIsRunning is true while FoundMatch
	/// runs, so scans never overlap.
	/// </summary>
	private bool m_foundMatchRun = false;
	private bool m_foundMatchIsRunning = false;
	private bool m_gameOver = false;

	/// <summary>
	/// While true, SpawnBoardPiece forces prefab index 3; Update clears it once
	/// m_OnOneTapLeftLifeTime drops below zero.
	/// </summary>
	public bool m_OnOneTap = false;
	public float m_OnOneTapLeftLifeTime = 2.0f;
	
	public float	m_NotMatchFindStartTime = 0.0f;

	/// <summary>
	/// Returns an object for the requested prefab: the first pooled piece that is inactive, dead,
	/// of the same BoardType and dead for over three seconds gets the prefab's IDs copied on, and
	/// otherwise a new copy is instantiated at the origin and pooled. Callers set parent, position
	/// and scale afterwards.
	/// </summary>
	private BoardPiece GetEmptyBoardPiece (BoardPiece _pBoardPiece) {

		for (int i = 0; i < m_BoardPieceReUseList.Count; i ++) {

			// The pool matches on BoardType only, so a reused piece takes the prefab's IDs below;
			// a piece that died at Time.time 10.0 first qualifies after 13.0.
			if ((m_BoardPieceReUseList[i].m_isActive == false) && 
			    (m_BoardPieceReUseList[i].m_isDead == true) && 
			    (m_BoardPieceReUseList[i].m_type == _pBoardPiece.m_type) &&
			    (Time.time - m_BoardPieceReUseList[i].m_fDieTime) > 3.0f) {

				m_BoardPieceReUseList[i].m_unqiueBoardPieceID = _pBoardPiece.m_unqiueBoardPieceID;
				m_BoardPieceReUseList[i].m_SubunqiueBoardPieceID = _pBoardPiece.m_SubunqiueBoardPieceID;
				
				if (_pBoardPiece.m_unqiueBoardPieceID == (int)ARMYTYPE.RAINBOW) {
					m_BoardPieceReUseList[i].m_isRainbow = true;
				} else {

					m_BoardPieceReUseList[i].m_isRainbow = false;
				}

				m_BoardPieceReUseList[i].Reset ();
				m_BoardPieceReUseList[i].Enable ();

				// A reused circle bomb has its component's Start called by hand, since Unity calls
				// Start only once per component.
				if (_pBoardPiece.m_type == BoardPiece.BoardType.CIRCLE_BOMB) {
					BoardPieceCircleBomb circleBomb = m_BoardPieceReUseList[i].gameObject.GetComponent< BoardPieceCircleBomb >();
					if (circleBomb != null) {
						circleBomb.Start ();
					}
				}

				print ("GetEmptyBoardPiece " + m_BoardPieceReUseList.Count);
				
				return m_BoardPieceReUseList[i];
			}
		}

		
		BoardPiece EmptyBP = Instantiate (_pBoardPiece, Vector3.zero, Quaternion.identity) as BoardPiece;
		EmptyBP.Enable ();

		if (_pBoardPiece.m_unqiueBoardPieceID == (int)ARMYTYPE.RAINBOW) {
			EmptyBP.m_isRainbow = true;
		} else {
			
			EmptyBP.m_isRainbow = false;
		}

		// New pieces join the pool already enabled, so they can be handed out again only once
		// m_isActive is false and m_isDead is true.
		m_BoardPieceReUseList.Add(EmptyBP);

		return EmptyBP;
	}

	/// <summary>
	/// Set by SetUP2 to the first board that starts; AddMoves and DecMoves ignore every other
	/// instance.
	/// </summary>
	public static BoardController Instance { get; private set; }
	
	public bool MatchExists () {
		return m_matchExists;
	}

	/// <summary>
	/// When a PlayerInput is present, input is turned off while paused and on otherwise; Update
	/// does nothing while paused.
	/// </summary>
	public void SetPause (bool a_pause) {
		m_pause = a_pause;
		
		if (m_playerInput) {
			m_playerInput.EnableInput(!m_pause);
		}
	}
	
	public int GetMaxBoardPosIndex () {
		return (m_rows*m_cols);
	}
	/// <summary>
	/// With m_cols = 7, cell (3, 2) is 7*2+3 = 17. No bounds check is made, so an X at or past
	/// m_cols lands in the next row.
	/// </summary>
	public int GetBoardPosIndex (int _X, int _Y) {
		return ((m_cols * _Y) + _X);
	}
	public BoardPiece GetBoardPiece (int _X, int _Y) {
		int iBoardIndex = ((m_cols * _Y) + _X);
		return (GetBoardPiece (iBoardIndex));
	}
	/// <summary>
	/// Inverse of GetBoardPosIndex: with m_cols = 7, index 17 gives X = 17 % 7 = 3 and Y = 17 / 7 =
	/// 2. m_cols must be nonzero.
	/// </summary>
	public Point2D GetBoardXYPosition (int _iBoardIndex) {
		Point2D pPoint2D = new Point2D (0, 0);
		pPoint2D._mX = (_iBoardIndex % m_cols);
		pPoint2D._mY = (_iBoardIndex / m_cols);

		return (pPoint2D);
	}

	public bool IsGameOver () {
		return m_gameOver;
	}
	/// <summary>
	/// Input is disabled only when a_gameOver is true; passing false clears the flag without
	/// re-enabling input, which is why ResumeGame follows it with SetPause(false). ConstantObj
	/// receives the win flag and the current score.
	/// </summary>
	public void SetGameOver (bool a_gameOver, bool a_didWin) {

		m_gameOver = a_gameOver;
		if (m_gameOver == true) {
			if (ConstantObj.Instance) {
				ConstantObj.Instance.GameOver (a_didWin, m_score);
			}
			if (m_playerInput) {
				m_playerInput.EnableInput (false);
			}
		}

		StartCoroutine (GameOverCoroutine(a_didWin));
	}
	
	IEnumerator GameOverCoroutine (bool a_didWin) {
		yield return new WaitForSeconds (1.15f);
	}
	
	int m_multiplyer = 1;
	public void SetMultiplyer (int a_num) {
		m_multiplyer = a_num;
	}
	public int GetMultiplyer () {
		return m_multiplyer;
	}
	
	public void ResumeGame () {
		
		SetGameOver (false, false);
		SetPause (false);
	}

	/// <summary>
	/// A second BoardController destroys its own game object and returns, leaving the first as
	/// Instance. GetBoardAttributes must run before CreateBoard, which reads m_rows, m_cols and
	/// both spacings.
	/// </summary>
	void SetUP2 () {
		//"singleton" use of script
		if (Instance) {
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		
		m_playerInput = GetComponent<PlayerInput>();
		
		//screen
		if (m_camera) {
			// Holds world-space edges, not a size: x and y are the bottom-left corner, width the
			// right edge x and height the top edge y.
			m_screenExtents = new Rect (
				m_camera.ScreenToWorldPoint(new Vector3 (0,0,0)).x,
				m_camera.ScreenToWorldPoint(new Vector3 (0,0,0)).y,
				m_camera.ScreenToWorldPoint(new Vector3 (Screen.width,0,0)).x,
				m_camera.ScreenToWorldPoint(new Vector3 (0,Screen.height,0)).y);
		} else {
			Debug.LogError ("No Camera assigned in BoardController");
		}
	
		GetBoardAttributes ();	
		CreateBoard ();
		
		// Requests the first match scan, which LateUpdate picks up.
		m_foundMatchRun = true;
	}
	
	public void Reset () {
	}

	/// <summary>
	/// SetupGameType runs first, so a KIDS game is unpaused before SetUP2 fetches PlayerInput; at
	/// that moment SetPause only reaches a PlayerInput assigned in the inspector.
	/// </summary>
	void Start () {
		SetupGameType();
		
		SetUP2 ();
	}

	void OnDestroy() {

	}

	/// <summary>
	/// Lays out m_rows by m_cols pieces around the board's local origin, odd columns raised by half
	/// a row, and records each slot's resting position, neighbour indices and above/below links.
	/// Slots are appended in row-major order, so m_boardPiecesSpawned must be empty on entry for
	/// list position and board index to agree.
	/// </summary>
	public void CreateBoard () {

		m_numOfBoardPieces = (m_rows * m_cols);
	
		int iOddRowEven = m_rows;
		bool iOddRow = false;
		// An odd count is reduced by one so half of it is a whole number of spacings from the
		// middle piece to the outermost one.
		if (iOddRowEven % 2 != 0) {
			iOddRowEven--;
			iOddRow = true;
		}

		int iOddColEven = m_cols;
		bool iOddCol = false;
		if (iOddColEven % 2 != 0) {
			iOddColEven--;

			iOddCol = true;
		}

		// Example with 5 rows, 4 columns and both spacings 2: the start is (-4, 4); the even
		// column count then moves x to -3, giving columns at -3, -1, 1, 3 and rows at 4, 2, 0, -2,
		// -4.
		m_boardPosStartPos = new Vector3 ( ((0-(iOddColEven/2) * m_colSpacing)), 
		                                  (iOddRowEven/2 * m_rowSpacing), 
		                                  0.0f);

		m_boardPosEndPos   = new Vector3 ((0+(iOddColEven/2) * m_colSpacing),
		                                  (0-(iOddRowEven/2) * m_rowSpacing),
		                                  0.0f);

		// An even count has no middle piece, so the first row or column is moved inward by half a
		// spacing.
		if (!iOddRow) {	
			m_boardPosStartPos.y -= (m_colSpacing/2);
		}
		if (!iOddCol) {
			m_boardPosStartPos.x += (m_rowSpacing/2);
		}
		
		int iBoardIndex = 0;
		
		float fChanger = 0.0f;
		
		for (int b=0; b<m_rows; ++b) {
			Vector3 rowStartPos = m_boardPosStartPos;
			
			fChanger = (m_rowSpacing * b);
			rowStartPos.y -= fChanger;
			
			bool bOddColumn = false;

			for (int i=0; i<m_cols; ++i) {

				// Odd columns sit half a row spacing higher; y is recomputed from the start
				// position each time, so the offset never accumulates along a row.
				if ((i % 2) != 0) {
					
					float cc = (m_rowSpacing * b);
					rowStartPos.y = m_boardPosStartPos.y - cc + (m_rowSpacing/2.0f);
					
					bOddColumn = true;
				} else { 
					
					float cc = (m_rowSpacing * b);
					rowStartPos.y = m_boardPosStartPos.y - cc;
					
					bOddColumn = false;
				}
				
				rowStartPos.x = m_boardPosStartPos.x + (m_colSpacing * i);
				BoardPiece newBoardPeice = SpawnInitialBoardPiece (rowStartPos);	
				newBoardPeice.SetBoardIndex (iBoardIndex);

				ArrayList neighbouringIndice = new ArrayList ();
				// Neighbours follow the stagger: a raised odd column touches the row above
				// diagonally, an even column the row below, giving up to six. With 4 columns,
				// index 5 (row 1, column 1) gets 0, 1, 2, 4, 6 and 9.
				if (bOddColumn) {
					//odd column
					if ((b != 0) && (i != 0)) {
						neighbouringIndice.Add (iBoardIndex - 1 - m_cols);
					}
					if ((b != 0)) {
						neighbouringIndice.Add (iBoardIndex - m_cols);
					}
					if ((b != 0) && (i+1 != m_cols)) {
						neighbouringIndice.Add (iBoardIndex + 1 - m_cols);
					}
						
					if (i != 0) {
						neighbouringIndice.Add (iBoardIndex - 1);
					} 
					if (i+1 != m_cols) {
						neighbouringIndice.Add (iBoardIndex + 1);
					}
					
					if (b+1 != m_rows) {
						neighbouringIndice.Add (iBoardIndex + m_cols);
					}
				} else {
					//even column
					if (i != 0) {
						neighbouringIndice.Add (iBoardIndex - 1);
					}
					if ((b != 0)) {
						neighbouringIndice.Add (iBoardIndex - m_cols);
					}
					if (i+1 != m_cols) {
						neighbouringIndice.Add (iBoardIndex + 1);
					}

					// The lower diagonals are guarded only by column checks, so on the last row
					// they give indices at or past m_rows*m_cols, which GetBoardPiece turns into
					// null.
					if ((i != 0)) {
						neighbouringIndice.Add (iBoardIndex - 1 + m_cols);
					}
					
					if ((i+1 != m_cols)) {
						neighbouringIndice.Add (iBoardIndex + 1 + m_cols);
					}
					
					if (b+1 != m_rows) {
						neighbouringIndice.Add (iBoardIndex + m_cols);
					}
				}

				newBoardPeice.SetBoardRow (b);
				newBoardPeice.SetBoardColumn (i);

				// Both save lists grow in step with m_boardPiecesSpawned, so entry k belongs to
				// slot k.
				m_BoardPiecesinitPositionSave.Add (rowStartPos);
				m_BoardPiecesneighbouringIndiceSave.Add (neighbouringIndice);
				
				//look back at the board pieces already spawned
				if (b != 0) {
					// (b*m_cols)+(i-m_cols) equals (b-1)*m_cols + i, the slot directly above,
					// appended one row earlier.
					BoardPiece above = m_boardPiecesSpawned[(b*m_cols)+(i-m_cols)] as BoardPiece;
					newBoardPeice.SetBoardPieceAbove (above);
					above.SetBoardPieceBelow (newBoardPeice);
				}
				m_boardPiecesSpawned.Add (newBoardPeice);
				++iBoardIndex;
			}
		}
	}

	/// <summary>
	/// An index at or past the list end gives null, which covers out-of-grid neighbour indices; a
	/// negative index makes the ArrayList throw.
	/// </summary>
	public BoardPiece GetBoardPiece (int a_index) {
		
		if (a_index < m_boardPiecesSpawned.Count) {
			
			BoardPiece piece = m_boardPiecesSpawned[a_index] as BoardPiece;
			return piece;
		}

		return null;
	}

	public BoardPiece SpawnInitialBoardPiece (Vector3 a_transitionPos) {
		
		BoardPiece newPiece = m_boardPieces[Random.Range(0, m_boardPiecesLength())];
		
		Vector3 startPos = a_transitionPos;
		startPos.y = m_screenExtents.height +  m_boardPosStartPosYSpacer;
		
	
		Quaternion rot = newPiece.transform.rotation;
		
		BoardPiece nextBoardPeice = GetEmptyBoardPiece(newPiece);
		
		nextBoardPeice.gameObject.transform.parent = gameObject.transform;
		nextBoardPeice.gameObject.transform.localScale = Vector3.one;
		nextBoardPeice.gameObject.transform.localPosition = a_transitionPos;
		nextBoardPeice.TransitionTooRestingPlaceOnComplete();
		
		return nextBoardPeice;
	}

	/// <summary>
	/// Exclusive upper bound for random prefab picks: 6 while the rainbow item is in use, else 5
	/// once m_LastClearStageIndex reaches 10, else 4. Random.Range on ints excludes the maximum, so
	/// 4 picks indices 0 to 3.
	/// </summary>
	public int m_boardPiecesLength () {
		if (Main.m_UserData.m_LastClearStageIndex >= 10) {
			//rainbow
			if (Main.m_PuzzleWindowManager.UseRainbowItem ()) {
				return 6;
			} else {
				return 5;
			}
		} else {
			//normal
			if (Main.m_PuzzleWindowManager.UseRainbowItem ()) {
				return 6;
			} else {
				return 4;
			}
		}
	}

	/// <summary>
	/// Chooses a replacement prefab for the given slot but only creates it when a circle bomb or
	/// one-tap spawn is pending or _isChangePiece is true. The new object takes the old piece's
	/// parent, position and list entry; a _BoardPeiceID other than -1 indexes m_boardPieces
	/// directly.
	/// </summary>
	public void SpawnBoardPiece (BoardPiece a_spawnInThisBoardPiecesPlace, int _BoardPeiceID = -1, bool _isChangePiece = false) {
		
		if (!a_spawnInThisBoardPiecesPlace) return;
		
		float transition = m_boardPiecesMatchedTransitionTime;
		
		BoardPiece newPiece = null;
		//get ids of neighbouring boardpieces
		if (ArePossibleLinksLow()) {
			// When ArePossibleLinksLow reports few chains, the ID comes from neighbouring pieces
			// rather than a random pick.
			int iIDtoSpawn = -1;
			ArrayList boardIndiceStorage = a_spawnInThisBoardPiecesPlace.GetNeighbouringIndices();
			for (int i = 0; i < boardIndiceStorage.Count; i ++) {	
				BoardPiece neighbourSort = GetBoardPiece((int)boardIndiceStorage[i]);
				if (neighbourSort && !neighbourSort.IsSelected()) {
					//check next to this one for their ids
					ArrayList nboardIndiceStorage = neighbourSort.GetNeighbouringIndices();
					for (int j = 0; j < nboardIndiceStorage.Count; j ++) {	
						BoardPiece nnneighbourSort = GetBoardPiece((int)nboardIndiceStorage[j]);
						if (nnneighbourSort && !nnneighbourSort.IsSelected()) {
							if (nnneighbourSort.m_unqiueBoardPieceID == neighbourSort.m_unqiueBoardPieceID) {
								iIDtoSpawn = neighbourSort.m_unqiueBoardPieceID;
								break;
							}
						}
					}
					// This runs for every unselected neighbour whatever the inner search found, so
					// iIDtoSpawn ends as the ID of the last unselected neighbour, or -1 if there
					// is none.
					iIDtoSpawn = neighbourSort.m_unqiueBoardPieceID;
				}
			}

			if (Main.m_PuzzleWindowManager.m_pBoardController.m_OnOneTap == true) {
				iIDtoSpawn = 3;
			}

			if (_BoardPeiceID == -1) {
				if (iIDtoSpawn != -1) {
					newPiece = m_boardPieces[iIDtoSpawn];
				} else {
					newPiece = m_boardPieces[Random.Range(0, m_boardPiecesLength())];
				}
			} else {
				newPiece = m_boardPieces[_BoardPeiceID];
			}
		} else {
			if (_BoardPeiceID == -1) {

				if (Main.m_PuzzleWindowManager.m_pBoardController.m_OnOneTap == true) {
					newPiece = m_boardPieces[3];
				} else {
					
					newPiece = m_boardPieces[Random.Range(0, m_boardPiecesLength())];
				}
			} else {
				newPiece = m_boardPieces[_BoardPeiceID];
			}
		}
		
		// Pending special spawns override any ID choice; the one-tap flag is checked last, so it
		// wins when both are set.
		if (m_spawnBoardPieceCircleBomb) {
			newPiece = m_boardPieceCircleBomb;
		}
		if (m_spawnBoardPieceOneTap) {
			newPiece = m_boardPieceOneTap;
		}
		
		Vector3 finalPos = a_spawnInThisBoardPiecesPlace.transform.localPosition;

		Quaternion rot = newPiece.transform.rotation;
		
		// Without a pending special spawn or _isChangePiece nothing is spawned and the chosen
		// prefab is dropped.
		if (!m_spawnBoardPieceCircleBomb && !m_spawnBoardPieceOneTap && !_isChangePiece) {
			return;
		}

		BoardPiece nextBoardPeice = GetEmptyBoardPiece(newPiece);
		nextBoardPeice.gameObject.transform.parent = a_spawnInThisBoardPiecesPlace.transform.parent;
		nextBoardPeice.gameObject.transform.localPosition = a_spawnInThisBoardPiecesPlace.transform.localPosition;
		nextBoardPeice.gameObject.transform.localScale = Vector3.one;
		
		if (m_spawnBoardPieceCircleBomb) {
			
			// A circle bomb keeps the replaced piece's ID unless an explicit ID was passed, and
			// gets sub ID 1 before Reset.
			if (_BoardPeiceID == -1) {
				nextBoardPeice.m_unqiueBoardPieceID = a_spawnInThisBoardPiecesPlace.m_unqiueBoardPieceID;
			} else {
				nextBoardPeice.m_unqiueBoardPieceID = _BoardPeiceID;
			}
			
			nextBoardPeice.m_SubunqiueBoardPieceID = 1;
			
			nextBoardPeice.Reset ();
		}
		nextBoardPeice.SetAttributes (a_spawnInThisBoardPiecesPlace);
		
		nextBoardPeice.TransitionTooRestingPlaceOnComplete();
		
		// RemoveAt then Insert at the same index replaces one entry while keeping the list length
		// and every other index.
		m_boardPiecesSpawned.RemoveAt (nextBoardPeice.GetBoardIndex());
		m_boardPiecesSpawned.Insert (nextBoardPeice.GetBoardIndex(), nextBoardPeice);
		
		// Both flags are one-shot, so later calls in the same loop spawn nothing unless
		// _isChangePiece is set.
		m_spawnBoardPieceCircleBomb = false;
		
		m_spawnBoardPieceOneTap = false;
	}

	//the method that is called if a valid match is found
	public void CompleteMatch (ref ArrayList a_selectedPieces, int _SpawnCharIndexCnt) {

		// Five or more pieces queue a circle bomb. The loop runs from the end, so the first
		// SpawnBoardPiece call, for the last selected piece, consumes the flag: a 6-piece
		// selection puts the bomb in the slot of piece 5.
		if (a_selectedPieces.Count >= 5) {
			m_spawnBoardPieceCircleBomb = true;	
		}
		
		for (int i = a_selectedPieces.Count-1; i >= 0; --i) {
			BoardPiece piece = a_selectedPieces[i] as BoardPiece;
			piece.m_StackCharIndex = _SpawnCharIndexCnt;

			SpawnBoardPiece(piece);

			piece.Matched ();
		}

		m_foundMatchRun = true;	//now lets see what else we can combine
		
		// Only MOVES mode spends a move per completed match.
		if (m_mode == GameMode.MOVES) {
			DecMoves ();
		}
	}

	/// <summary>
	/// Turns cell (_X, _Y) into a new piece with prefab index and ID _Type: a circle bomb or
	/// one-tap when _BoardType asks for one, else a plain piece. The slot is replaced before the
	/// old piece is removed.
	/// </summary>
	public void ChangeBoardPiece (int _X, int _Y, int _BoardType, int _Type) {

		int _BoardIndex = GetBoardPosIndex (_X, _Y);
		
		BoardPiece PushPiece = m_boardPiecesSpawned[_BoardIndex] as BoardPiece;

		if ((_BoardType == (int)BoardPiece.BoardType.CIRCLE_BOMB)) {
			m_spawnBoardPieceCircleBomb = true;
		}
		if (_BoardType == (int)BoardPiece.BoardType.ONE_TAP) {
			m_spawnBoardPieceOneTap = true;
		}

		SpawnBoardPiece(PushPiece, _Type, true);
		
		PushPiece.Remove ();
	}

	/// <summary>
	/// While running and unpaused: count down the one-tap window, apply queued clear-by-ID
	/// requests, run the no-match fallback and check KIDS game-over conditions.
	/// </summary>
	void Update () {
		
		if (m_gameOver == true) return;		
		if (m_pause == true) return;
		
		m_OnOneTapLeftLifeTime -= Time.deltaTime;

		if (m_OnOneTapLeftLifeTime < 0.0f) {
			m_OnOneTap = false;
		}
		////////////////////////////////
		//
		//	complete all the effects
		//

		if (m_clearAllPiecesWithIDs.Count > 0) {
			ProcessClearAllPiecesWithID (m_clearAllPiecesWithIDs);
			m_clearAllPiecesWithIDs.Clear ();
		}
		
		// If the last scan found no chain and over two seconds have passed since it ended, the
		// cells at X 5, Y 3 to 6 become circle bombs with IDs 1 to 4; as true cells this needs at
		// least 6 columns and 7 rows.
		if (!m_matchExists && (Time.time - m_NotMatchFindStartTime) > 2.0f) {

			ChangeBoardPiece (5,3,(int)BoardPiece.BoardType.CIRCLE_BOMB, 1);

			ChangeBoardPiece (5,4,(int)BoardPiece.BoardType.CIRCLE_BOMB, 2);

			ChangeBoardPiece (5,5,(int)BoardPiece.BoardType.CIRCLE_BOMB, 3);

			ChangeBoardPiece (5,6,(int)BoardPiece.BoardType.CIRCLE_BOMB, 4);

			// Marking a match as existing keeps the fallback from firing again until a later scan
			// finds no chain.
			m_matchExists = true;
		}

		////////////////////////////////
		//
		//	game over check
		//
		switch (m_gameType) {
		case GameType.KIDS:
			{
				if (m_mode == GameMode.TIME) {
				} else if (m_mode == GameMode.MOVES) {	
					// Score is tested before moves, so reaching m_scoreToReach on the last move
					// counts as a win. TIME mode has no check here.
					if (m_score >= m_scoreToReach) {
						SetGameOver (true, true);
					} else if (m_movesLeft <= 0) {
						SetGameOver (true, false);
					}
				}
			}
			break;
		default:
			{
			}
			break;
		}
	}
	
	void LateUpdate () {
		if (m_foundMatchRun && !m_foundMatchIsRunning) {
			StartCoroutine ("FoundMatch");
		}
	}

	/// <summary>
	/// Calls Matched on every piece on the board without spawning replacements, then requests a
	/// rescan.
	/// </summary>
	public void ProcessBoardPieceOneTap () {
		for (int i = m_boardPiecesSpawned.Count-1; i >= 0; --i) {
			BoardPiece piece = m_boardPiecesSpawned[i] as BoardPiece;

			piece.Matched ();
		}
		
		m_foundMatchRun = true;	//now lets see what else we can combine

	}

	int GetXHeightY (int _X) {
		return 0;
	}

	/// <summary>
	/// Moves the piece from (_sx, _sy) into (_dx, _dy), empties the source slot and animates the
	/// piece to the destination's saved position over 0.5 seconds. Only the board index is updated
	/// on the piece; its row, column and above/below links stay as they were.
	/// </summary>
	void SwapPiece (int _dx, int _dy, int _sx, int _sy) {
		int source = GetBoardPosIndex (_sx, _sy);
		int dest = GetBoardPosIndex (_dx, _dy);
		m_boardPiecesSpawned[dest] = m_boardPiecesSpawned[source];
	
		m_boardPiecesSpawned[source] = null;
		
		
		BoardPiece newOne  = GetBoardPiece (_dx,_dy);
		newOne.SetBoardIndex (dest);
		newOne.TransitionTooRestingPlace (m_BoardPiecesinitPositionSave[dest], 0.5f);
	}

	/// <summary>
	/// Refills column by column from the bottom row (highest Y, lowest on screen) upward: each
	/// empty or dead slot takes the nearest live piece above it, and once none is left a new piece
	/// enters at the top slot. In a 5-row column with rows 3 and 4 dead, rows 2, 1, 0 move to 4, 3,
	/// 2, then rows 1 and 0 each get a new piece.
	/// </summary>
	public void UpdateBoardPiece () {
		for (int x = 0; x < m_cols; x ++) {
			for (int y = m_rows-1; y >= 0; --y) {
				bool bCreateNew = false;

				BoardPiece current  = GetBoardPiece (x,y);
				if (current == null) {
					bCreateNew = true;
				
				} else if (current.m_isDead == true) {
					bCreateNew = true;
				}
				
				if (bCreateNew) {
					bool bFoundSlot = false;

					for (int i = y-1; i >= 0; --i) {
						bool isDead = false;
						BoardPiece cur  = GetBoardPiece (x,i);
						if (cur == null) {
							isDead = true;
						} else if (cur.m_isDead == true) {
							isDead = true;
						}
						if (! isDead) {
							SwapPiece (x,y,x,i);
							bFoundSlot = true;
							break;
						}
					}
					
					if (!bFoundSlot) {
						int Piece2Index =  GetBoardPosIndex (x, 0);
						
						BoardPiece nextBoardPieceTmp = m_boardPieces[Random.Range(0, m_boardPiecesLength())];
						BoardPiece nextBoardPeice = GetEmptyBoardPiece (nextBoardPieceTmp);
						
						nextBoardPeice.gameObject.transform.parent = this.transform;
						Vector3 startPos = m_BoardPiecesinitPositionSave[Piece2Index];
						// The new piece starts 70 units above the top slot's resting position in
						// board-local space, so it falls in from above.
						startPos.y += 70.0f;
						nextBoardPeice.gameObject.transform.localPosition = startPos;
						nextBoardPeice.gameObject.transform.localScale = Vector3.one;
						
						m_boardPiecesSpawned[Piece2Index] = nextBoardPeice;
						
						nextBoardPeice.SetBoardIndex (Piece2Index);
						
						// A lower target is reached by SwapPiece, which leaves the top slot null
						// for a later, higher iteration to fill.
						if (y != 0) {
							SwapPiece (x,y,x,0);
						} else {
							
							nextBoardPeice.TransitionTooRestingPlace (m_BoardPiecesinitPositionSave[Piece2Index], 
							                                          0.5f);
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Every selectable, unselected neighbour gets a SpawnBoardPiece call and is then matched; the
	/// bomb itself is not matched here, and a rescan is requested even for a null piece.
	/// </summary>
	public void ProcessBoardPieceCircleBomb (BoardPiece a_piece) {
		if (a_piece) {
			ArrayList boardIndexStorage = a_piece.GetNeighbouringIndices ();
			
			for (int i = 0; i < boardIndexStorage.Count; ++i) {
				BoardPiece neighbourSort = GetBoardPiece ((int)boardIndexStorage[i]);
				if (neighbourSort && !neighbourSort.IsSelected () && neighbourSort.CanSelect()) {
					
					SpawnBoardPiece (neighbourSort);
					
					neighbourSort.Matched ();
				}
			}
		}
		
		m_foundMatchRun = true;	//now lets see what else we can combine
	}

	/// <summary>
	/// The break keeps a piece from being matched twice when the ID list repeats an ID.
	/// </summary>
	private void ProcessClearAllPiecesWithID (ArrayList a_unqiueID) {
		for (int i = 0; i < m_boardPiecesSpawned.Count; ++i) {
			BoardPiece piece = m_boardPiecesSpawned[i] as BoardPiece;
			
			for (int ii = 0; ii < a_unqiueID.Count; ++ii) {
				int unqiueBoardPieceID = (int)a_unqiueID[ii];
				
				if (piece.m_unqiueBoardPieceID == unqiueBoardPieceID) {
					SpawnBoardPiece (piece);
					piece.Matched ();
					break;
				}
			}
	
		}
	}

	/// <summary>
	/// Integer division halves the chain count: 7 chains gives 3 and reports low, 8 gives 4 and
	/// does not.
	/// </summary>
	private bool ArePossibleLinksLow () {
		if (((m_allMatches.Count)/2) <= 3) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Follows chains step by step: from the current piece it moves to the first neighbour with the
	/// same ID that is not yet in the chain. Once the chain has m_minNumOfPiecesLinked pieces, a
	/// copy of it is stored in m_allMatches and a fresh chain starts from the next board piece.
	/// </summary>
	IEnumerator FoundMatch() {

		bool debug = false;

		// Set first so LateUpdate cannot start a second scan; chains are rebuilt from scratch
		// since m_allMatches is cleared.
		m_foundMatchIsRunning = true;

		ArrayList match = new ArrayList();
		m_allMatches.Clear();
		bool foundMatch = false;

		if (m_boardPiecesSpawned.Count > 0) {
			
			bool exhausted = false;
			
			int boardPiecesSpawnedCount = 0;
			int foundMatchesCount = 0;
			BoardPiece piece = m_boardPiecesSpawned[boardPiecesSpawnedCount] as BoardPiece;
			++boardPiecesSpawnedCount;
			
			while (!exhausted) {
				
				if (piece) {
					if (debug)
						print ("Piece = " + piece.GetBoardIndex () + " with ID = " + piece.m_unqiueBoardPieceID);
					//we have a piece so lets get the id and see what we have around it
					ArrayList neighbouringIndices = piece.GetNeighbouringIndices ();
					bool pieceAdded = false;
					
					for (int n = 0; n < neighbouringIndices.Count; ++n) {
						BoardPiece pieceNeighbour = GetBoardPiece ((int)neighbouringIndices[n]);
						
						if (pieceNeighbour) {
							
							if (debug)
								print ("pieceNeighbour = " + pieceNeighbour.GetBoardIndex () + " with ID = " + pieceNeighbour.m_unqiueBoardPieceID);

							//ok we have a neighbour, but lets test if it is already in our list first of all
							bool alreadyFoundThisPiece = false;
							
							for (int c = 0; c < match.Count; ++c) {
								BoardPiece foundMatchPiece = match[c] as BoardPiece;
								if (pieceNeighbour == foundMatchPiece) {
									if (debug)
										print ("<-- foundMatchPiece --> pieceNeighbour = " + pieceNeighbour.GetBoardIndex () + " with ID = " + pieceNeighbour.m_unqiueBoardPieceID);
									alreadyFoundThisPiece = true;
								}
							}
							
							// The starting piece itself is never added to match, so the walk may
							// step back onto it. Only the first neighbour with the same ID that is
							// not yet in match is followed.
							if (piece != pieceNeighbour    && 
							    piece.m_unqiueBoardPieceID == pieceNeighbour.m_unqiueBoardPieceID &&
							    !alreadyFoundThisPiece) {
								
								if (debug) 
									print ("** ADDED pieceNeighbour  = " + pieceNeighbour.GetBoardIndex () + " with ID = " + pieceNeighbour.m_unqiueBoardPieceID);
								
								piece = pieceNeighbour;
								match.Add (piece);
								pieceAdded = true;
								break;
							}
						}
					}
					
					//we have a match if match.Count >= m_minNumOfPiecesLinked
					if (match.Count >= m_minNumOfPiecesLinked) {
						foundMatch = true;

						// A copy is stored because match is cleared right after. Pieces are not
						// excluded from later walks, so one piece can belong to several stored
						// chains.
						ArrayList matchStore = new ArrayList(match.Count);
						
						for (int s = 0; s < match.Count; ++s) {
							matchStore.Add (match[s] as BoardPiece);
						}

						m_allMatches.Add (matchStore);
						match.Clear();
						if (boardPiecesSpawnedCount < m_boardPiecesSpawned.Count) {
							piece = m_boardPiecesSpawned[boardPiecesSpawnedCount] as BoardPiece;
							++boardPiecesSpawnedCount;
						} else {
							
							exhausted = true;
							
							if (debug)
								print ("exhausted = " + exhausted);
						}
					}
					
					// At a dead end the piece is dropped, and the branch below clears the shorter
					// chain and starts again from the next list position.
					if (!pieceAdded) {
						piece = null;//clear piece to continue at next piece in list
					}
					
				} else {
					//lets see if there is another one in the list, we always set it to null when we have finished
					//with it so we are safe to just ask for another and check it's existence
					if (boardPiecesSpawnedCount < m_boardPiecesSpawned.Count) {
						piece = m_boardPiecesSpawned[boardPiecesSpawnedCount] as BoardPiece;
						boardPiecesSpawnedCount++;
					} else {
						exhausted = true;
					}
					
					match.Clear();//this effectively starts us off on a new piece continuing through the list
					
					if (debug)
						print ("match.Clear()");
				}
			}
		}
		
		//do we have a match?
		if (debug) {
			for (int am = 0; am < m_allMatches.Count; ++am) {
				ArrayList matchTmp = m_allMatches[am] as ArrayList;
				
				print ("foundMatch: "  + foundMatch);
				
				for (int c = 0; c < matchTmp.Count; ++c) {
					BoardPiece foundMatchPiece = matchTmp[c] as BoardPiece;
					if (foundMatchPiece) {
						print ("foundMatchPiece: " + foundMatchPiece.GetBoardIndex () );
					}
				}
			}

			print ("m_allMatches.Count: " + m_allMatches.Count);
		}
		
		// Whether any chain was found, plus the finish time that Update's two-second fallback
		// measures from.
		m_matchExists = foundMatch;
		m_NotMatchFindStartTime = Time.time;
		m_foundMatchIsRunning = false;
		m_foundMatchRun = false;
		
		// The whole scan runs before this single yield, so it completes inside the StartCoroutine
		// call in LateUpdate.
		yield return null;
	}

	////////////////////////////////
	//
	//	score
	//
	public void AddToScore (int a_points) {
		// Score changes only in KIDS games; other game types ignore the points.
		switch (m_gameType) {
			case GameType.KIDS:
			{
				m_score += a_points;
			}
			break;
			default:
			{
				//do nothing
			}
			break;
		}
		UpdateGUI ();
	}
	
	/// <summary>
	/// No lower bound is applied, so the score can go negative.
	/// </summary>
	public void RemoveFromScore( int a_points ) {
		switch (m_gameType) {
			case GameType.KIDS:
			{
				m_score -= a_points;
			}
			break;
			default:
			{
				//do nothing
			}
			break;
		}
		UpdateGUI ();
	}
	
	private void UpdateGUI () {
	}
	
	////////////////////////////////
	//
	//	moves
	//
	public void AddMoves ( int a_moves ) {
		if (Instance != this) {
			return;
		}

		m_movesLeft += a_moves;
	}
	
	public void DecMoves () {
		if (Instance != this) {
			return;
		}
		m_movesLeft --;

		// Clamped at zero; Update treats zero as out of moves.
		if (m_movesLeft <= 0) {
			m_movesLeft = 0;
		}
	}
	
	////////////////////////////////
	//
	//	default stuff
	//
	void SetupGameType () {
		// Only KIDS games resume here; any other type stays paused from m_pause's initial value.
		switch (m_gameType) {
		case GameType.KIDS:
			{
				ResumeGame ();
			}
			break;
		}

		UpdateGUI ();
	}
	
	/// <summary>
	/// Reads rows, columns, spacings and the link minimum from EncryptedPlayerPrefs under fixed
	/// keys, passing each field's current value as text as the second argument; SetBoardAttributes
	/// writes the same keys.
	/// </summary>
	void GetBoardAttributes () {
		m_textFieldRows = EncryptedPlayerPrefs.GetString ("Rows", m_rows.ToString ());
		m_textFieldCols = EncryptedPlayerPrefs.GetString ("Cols", m_cols.ToString ());
		
		m_textFieldRowSpacer = EncryptedPlayerPrefs.GetString ("RowSpacing", m_rowSpacing.ToString ());
		m_textFieldColSpacer = EncryptedPlayerPrefs.GetString ("ColSpacing", m_colSpacing.ToString ());
		
		m_textFieldMinNumLinks = EncryptedPlayerPrefs.GetString ("MinNumLinks", m_minNumOfPiecesLinked.ToString ());

		// int.Parse and float.Parse throw FormatException on non-numeric text, which ends SetUP2
		// before CreateBoard. Parsing and ToString both use the current culture.
		m_rows = int.Parse (m_textFieldRows);
		m_cols = int.Parse (m_textFieldCols);
		
		m_rowSpacing = float.Parse (m_textFieldRowSpacer);
		m_colSpacing = float.Parse (m_textFieldColSpacer);

		m_minNumOfPiecesLinked = int.Parse (m_textFieldMinNumLinks);
	}
	
	void SetBoardAttributes ( int a_rows, int a_cols, float a_rowSpacing, float a_colSpacing, int a_minNumOfPiecesLinked ) {
		
		EncryptedPlayerPrefs.SetString ("Rows", a_rows.ToString ());
		EncryptedPlayerPrefs.SetString ("Cols", a_cols.ToString ());
		
		EncryptedPlayerPrefs.SetString ("RowSpacing", a_rowSpacing.ToString ());
		EncryptedPlayerPrefs.SetString ("ColSpacing", a_colSpacing.ToString ());
		
		EncryptedPlayerPrefs.SetString ("MinNumLinks", a_minNumOfPiecesLinked.ToString ());
	}
	
	private string m_textFieldRows = string.Empty;
	private string m_textFieldRowSpacer = string.Empty;
	private string m_textFieldCols = string.Empty;
	private string m_textFieldColSpacer = string.Empty;
	private string m_textFieldMinNumLinks = string.Empty;

	void OnGUI () {
	}
}
