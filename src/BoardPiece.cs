/*
 * Models one piece on a match board. It stores its grid index, row, column and the pieces above
 * and below, decides whether another piece may join a chain, and runs its own death animation.
 * Subclasses add visuals by overriding the virtual Reset, Select, Matched and MatchedInstantly.
 * Matched marks the piece dead, the next FixedUpdate tweens it toward a coin target or a spawned
 * unit, and the tween's completion calls MoveEnd, which disables it. Enable makes a reused piece
 * live again. Neighbour lists come from the board controller, which Awake takes from Main.
 */
using UnityEngine;
using System.Collections;

public class BoardPiece : MonoBehaviour
{
	// this is public because the map controller needs to chechk for which objects are finished.  Change map.
	public bool m_isActive = false;
	/// <summary>
	/// Holds Time.time of the latest match, written by Matched and MatchedInstantly.
	/// </summary>
	public float m_fDieTime = 0.0f;
	/// <summary>
	/// Key passed to FindSpawnIndex to find the unit a dead piece flies to. Enable sets it back to
	/// 0.
	/// </summary>
	public int m_StackCharIndex = 0;

    public bool m_debug = false;
    public bool m_debugGUI = false;
    private int m_boardIndex;
    private GameObject m_scriptsObj;
    protected BoardController m_boardController;
    private int m_boardColumn;
    private int m_boardRow;
    protected BoardPiece m_boardPositionAbove;
    protected BoardPiece m_boardPositionBelow;
    public bool m_isDead = false;
    private bool m_isUsed = false;
    public BoardType m_type = BoardType.GENERIC;
    
    /// <summary>
    /// For animation - to define if the board piece is currently bouncing into its resting spot...
    /// </summary>
    private bool m_inTransition;

    /// <summary>
    /// if the board piece is "Completing" some kind of transition - don't allow input 
    /// </summary>
    private bool m_allowInput;

    /// <summary>
    /// Added to the controller's score on each match.
    /// </summary>
    public int m_points = 5;
	public int m_unqiueBoardPieceID;
    public bool m_isRainbow = false;

    /// <summary>
    /// When 1, IsConnected accepts any adjacent piece whatever its ID and skips the rainbow rules.
    /// </summary>
    public int m_SubunqiueBoardPieceID = 0;
	
	private bool m_isSelected;

    public void SetIsUsed(bool a_used) { m_isUsed = a_used; }
    public bool GetIsUsed() { return m_isUsed; }

    #region Object Attributes
    public void SetBoardPieceAbove(BoardPiece a_boardPosAbove)
    {
        m_boardPositionAbove = a_boardPosAbove;
    }
    public BoardPiece GetBoardPieceAbove()
    {
        return m_boardPositionAbove;
    }

    public void SetBoardPieceBelow(BoardPiece a_boardPositionBelow)
    {
        m_boardPositionBelow = a_boardPositionBelow;
    }
    public BoardPiece GetBoardPieceBelow()
    {
        return m_boardPositionBelow;
    }
    public void SetBoardIndex(int a_index)
    {
        m_boardIndex = a_index;
    }
    public int GetBoardIndex()
    {
        return m_boardIndex;
    }

    public void SetBoardRow(int a_index)
    {
        m_boardRow = a_index;
    }

    public int GetBoardRow()
    {
        return m_boardRow;
    }

    public void SetBoardColumn(int a_index)
    {
        m_boardColumn = a_index;
    }

    public int GetBoardColumn()
    {
        return m_boardColumn;
    }

    /// <summary>
    /// Indexes the controller's saved neighbour table by this piece's board index, so SetBoardIndex
    /// must be correct before IsConnected or the debug drawing use it.
    /// </summary>
    public ArrayList GetNeighbouringIndices()
    {
        return m_boardController.m_BoardPiecesneighbouringIndiceSave[m_boardIndex];
    }
    public bool IsSelected()
    {
        return m_isSelected;
    }

    public bool AllowInput()
    {
        return m_allowInput;
    }
    #endregion

    #region Timer
    float m_canSelectTimer = 0.0f;
    /// <summary>
    /// Seconds that must build up over active, live FixedUpdate steps before CanSelect returns
    /// true.
    /// </summary>
    public float m_canSelectTimerMax;
    bool m_canSelect = false;
    float m_dieTime = 0;
    float m_dieTimer = 0;
    public bool CanSelect()
    {
        return m_canSelect;
    }
    #endregion    

    
    private void Awake()
    {
        // Matched and MatchedInstantly return early when this is null, so a piece without a
        // controller is never marked dead or scored.
        m_boardController = Main.m_PuzzleWindowManager.m_pBoardController;
		m_canSelect = false;
    }
    
    private void Start()
    {
    }
    
	/// <summary>
	/// Named as the iTween onComplete callback in FixedUpdate. iTween finds it by that string, so
	/// renaming it breaks the disable step.
	/// </summary>
	public void MoveEnd()
	{
		Disable();
	}
    private void FixedUpdate()
    {
		if(m_isActive == false)
		{
			return;
		}
        // Dead pieces skip the selection timer and the debug drawing below.
        if (m_isDead == true)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so once Matched has set
            // m_dieTime to 0 the very first step passes the check below.
            m_dieTimer += Time.deltaTime;

            if (m_dieTimer > m_dieTime)
            {
				if(m_unqiueBoardPieceID == 3)//a coin
				{
					Hashtable tween = new Hashtable();

					// Coins fly to the world position of the transform the NGUI ID manager holds
					// under this ID.
					Vector3 pos = NGUI_IDManager.FindInID<Transform>(1807).gameObject.transform.position;
					tween.Add( "position", pos);

					tween.Add("easetype", iTween.EaseType.easeInCubic);	
					tween.Add( "time", 0.25f );				
					tween.Add( "delay", 0f );
					tween.Add( "islocal", false );				
					tween.Add("onComplete", "MoveEnd");
					tween.Add("oncompletetarget", gameObject);
					
					iTween.MoveTo(gameObject,tween);
				}
				else
				{	
					// Other IDs fly to the unit registered for m_StackCharIndex, which
					// BoardPieceCircleBomb.Matched assigns.
					InMapObject pSpawnChar = Main.m_PuzzleWindowManager.FindSpawnIndex(m_StackCharIndex);

					if(pSpawnChar != null)
					{
						Hashtable tween = new Hashtable();
						
						Vector3 pos = pSpawnChar.transform.position;

						tween.Add("position", pos);
						
						tween.Add("easetype", iTween.EaseType.easeInCubic);	
						tween.Add( "time", 0.25f );				
						tween.Add( "delay", 0f );
						tween.Add( "islocal", false );				
						tween.Add("onComplete", "MoveEnd");
						tween.Add("oncompletetarget", gameObject);
						
						iTween.MoveTo(gameObject,tween);
					}
					else
					{
						// With no unit found, no tween starts, so the piece is disabled at once.
						print("pSpawnChar null");
						MoveEnd();
					}
				}



                // Clearing this makes the early return at the top skip later steps, so each death
                // launches one tween.
                m_isActive = false;//this will allow map to return to its orig
            }

            return;
        }
		
		
		// Counts up the delay until the piece may be selected. Nothing in this class sets
		// m_canSelect back to false after Awake.
		if(m_canSelect==false)
		{
			m_canSelectTimer += Time.deltaTime;
			if(m_canSelectTimer >= m_canSelectTimerMax)
			{
				m_canSelect = true;
			}
		}

        #region Enable Debugging
        // Debug only: each fixed step, draws a line in a random light colour to each neighbour,
        // then logs this piece's index and column and those of the pieces above and below.
        if (m_debug == true)
        {
            // neighbours
            for (int i = 0; i < GetNeighbouringIndices().Count; ++i)
            {
                if (i >= 0 && i < m_boardController.GetMaxBoardPosIndex())
                {
                    int index = (int)GetNeighbouringIndices()[i];

                    BoardPiece board = m_boardController.GetBoardPiece(index);
                    if (board)
                    {
                        Color color = new Color(Random.Range(100f, 255f) / 255f, Random.Range(100f, 255f) / 255f, Random.Range(100f, 255f) / 255f, 1f);
                        Debug.DrawLine(board.transform.position, transform.position, color);
                    }
                }
            }

            // allways above and below
            print("THIS BOARD PIECE - (index: " + m_boardIndex + ") && (column: " + m_boardColumn + ")");
            if (m_boardPositionAbove)
            {
                print("m_boardPositionAbove - (index: " + m_boardPositionAbove.GetBoardIndex() + ") && (column: " + m_boardPositionAbove.GetBoardColumn() + ")");
            }
            if (m_boardPositionBelow)
            {
                print("m_boardPositionBelow - (index: " + m_boardPositionBelow.GetBoardIndex() + ") && (column: " + m_boardPositionBelow.GetBoardColumn() + ")");
            }            
        }
        #endregion

    }
	
    /// <summary>
    /// Walks this piece's neighbour indices and returns true at the first entry equal to a_piece's
    /// board index that also passes the ID rules, or false if none does. For example, with
    /// neighbours [4, 5, 9] and a same-ID a_piece at index 5, it returns true at the second entry.
    /// The rainbow branches change IDs as a side effect, and Reset later restores the rainbow ID on
    /// pieces flagged m_isRainbow.
    /// </summary>
    public bool IsConnected(BoardPiece a_piece)
    {
		for(int i=0; i < GetNeighbouringIndices().Count; i++)
		{

			if(m_SubunqiueBoardPieceID == 1)
			{
                if (a_piece.GetBoardIndex() == (int)GetNeighbouringIndices()[i])
				{
					return true;
				}
			}
			else
			{
				// An adjacent a_piece that holds the rainbow ID takes this piece's ID and is
				// selected again so its visuals update.
				if(a_piece.m_unqiueBoardPieceID == (int)BoardController.ARMYTYPE.RAINBOW &&
			    	a_piece.GetBoardIndex() == (int)GetNeighbouringIndices()[i])
				{
					//turn temp rainbow into what its neighbour is
					a_piece.m_unqiueBoardPieceID = m_unqiueBoardPieceID;
					a_piece.Select();
					return true;
				}
				else if(m_unqiueBoardPieceID == (int)BoardController.ARMYTYPE.RAINBOW &&
				   a_piece.GetBoardIndex() == (int)GetNeighbouringIndices()[i])
				{
					//turn temp rainbow into what its neighbour is
					for(int x=0; x < m_boardController.m_playerInput.m_piecesSelected.Count; x++)
					{
						// When this piece holds the rainbow ID, every selected piece flagged
						// m_isRainbow takes a_piece's ID and is selected again. Entries that are
						// not a BoardPiece are skipped.
						BoardPiece pBP = m_boardController.m_playerInput.m_piecesSelected[x] as BoardPiece;
						
						if(pBP != null)
						{
							if(pBP.m_isRainbow == true)
							{
								pBP.m_unqiueBoardPieceID = a_piece.m_unqiueBoardPieceID;
								pBP.Select();
							}
						}
						
					}
					return true;
				}
				else if(a_piece.GetBoardIndex() == (int)GetNeighbouringIndices()[i] && 
                        a_piece.m_unqiueBoardPieceID == m_unqiueBoardPieceID)
				{
					// Ordinary case: the piece is adjacent and has the same ID.
					return true;
				}


			}

        }
        return false;
    }

    /// <summary>
    /// Copies grid index, row, column and the above and below links from another piece. Type, ID
    /// and state flags are left unchanged.
    /// </summary>
    public void SetAttributes(BoardPiece a_boardPos)
    {
        SetBoardIndex(a_boardPos.GetBoardIndex());
        SetBoardRow(a_boardPos.GetBoardRow());
        SetBoardColumn(a_boardPos.GetBoardColumn());
        SetBoardPieceAbove(a_boardPos.GetBoardPieceAbove());
        SetBoardPieceBelow(a_boardPos.GetBoardPieceBelow());
    }

    /// <summary>
    /// Springs the piece to a local-space position and blocks input until iTween calls
    /// TransitionTooRestingPlaceOnComplete by its name string.
    /// </summary>
    public void TransitionTooRestingPlace(Vector3 a_restingPos, float a_transitionTime)
    {
        m_inTransition = true;
        m_allowInput = false;

        iTween.MoveTo(gameObject,
            iTween.Hash(
                "name", "moveToRestingPlace",
                "position", a_restingPos,
                "time", a_transitionTime,
                "EaseType", "spring",
                "looptype", "none",
                "islocal", true,
                "oncomplete", "TransitionTooRestingPlaceOnComplete",
                "oncompletetarget", gameObject
            )
        );
    }    
    
    /// <summary>
    /// Also clears m_isUsed, so the settled piece can take part again.
    /// </summary>
    public void TransitionTooRestingPlaceOnComplete()
    {
        m_inTransition = false;
        m_allowInput = true;
        m_isUsed = false;
    }
    
    /// <summary>
    /// Snaps to a_scaleFrom first so the spring always starts from a known scale, then tweens to
    /// a_scaleTo. Input stays allowed throughout.
    /// </summary>
    public void ScaleSpawnedBoardPiece(Vector3 a_scaleFrom, Vector3 a_scaleTo, float a_transitionTime)
    {
        m_inTransition = true;
        m_allowInput = true;

        transform.localScale = a_scaleFrom;
        iTween.ScaleTo(gameObject,
            iTween.Hash(
                "name", "ScaleBoardPiece",
                "scale", a_scaleTo,
                "time", a_transitionTime,
                "looptype", "none",
                "EaseType", "spring",
                "oncomplete", "ScaleSpawnedBoardPieceOnComplete",
                "oncompletetarget", gameObject
            )
        );
    }
    
    public void ScaleSpawnedBoardPieceOnComplete()
    {
        m_inTransition = false;
        m_allowInput = true;
        m_isUsed = false;
    }
    
    /// <summary>
    /// Select runs before m_isSelected is cleared, so a restored rainbow gets its subclass
    /// selection visuals while the flag still ends false. Subclass code that runs after base.Reset
    /// can overwrite those visuals.
    /// </summary>
    public virtual void Reset()
    {
		//if its a rainbow, turn it back into one
		if(m_isRainbow == true)
		{
			m_unqiueBoardPieceID = (int)BoardController.ARMYTYPE.RAINBOW;
			Select();
		}
		
        m_isSelected = false;
    }

    public virtual void Select()
    {
        m_isSelected = true;
    }

    /// <summary>
    /// Setting m_dieTime to 0 makes the next FixedUpdate start the fly-off at once.
    /// </summary>
    public virtual void Matched()
    {
        if (!m_boardController) return;

        m_isDead = true;
        m_dieTime = 0;
        m_fDieTime = Time.time;

        m_boardController.AddToScore(m_points);
    }

	public void SpawnMoveEnd()
	{
	}
    public enum BoardType
    {
        GENERIC,
        CIRCLE_BOMB,
        ONE_TAP
    }

    /// <summary>
    /// Called by MoveEnd and Remove. It stops FixedUpdate and deactivates the object.
    /// </summary>
    public void Disable()
    {
        m_isActive = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Readies a reused piece: it clears the dead, used and stack-index state and turns FixedUpdate
    /// back on.
    /// </summary>
    public void Enable()
    {
        m_isDead = false;
        m_isUsed = false;
		m_StackCharIndex = 0;
        m_isActive = true;
        gameObject.SetActive(true);
    }

    public void Remove()
    {
        Disable();
    }

    #region Matched Instantly
    /// <summary>
    /// Like Matched, except that m_dieTime keeps its current value, so the fly-off starts once
    /// m_dieTimer exceeds it.
    /// </summary>
    public virtual void MatchedInstantly()
    {
        if (!m_boardController) return;

        m_isDead = true;
        m_fDieTime = Time.time;

        m_boardController.AddToScore(m_points);
    }
    #endregion

}
