/*
 * Runs a scripted dialog from a list of "key=value" strings. OpenWindow resets the state and shows
 * the first step; ShowNextSpeech reads entries up to the next speech entry and applies speaker,
 * animation, mask and board-piece changes. Update advances one step when SetTalkPassAction reports
 * the currently required action. When the list is exhausted, the window closes and the lobby or
 * stage state is set according to the talk type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TalkWindowManager : MonoBehaviour {

    private NGUI_MyPanelManager m_MainPanel;
	/// <summary>
	/// Two speech panels indexed by m_CharSide, so that value must be 0 or 1.
	/// </summary>
	private TalkWindowRightFace[] m_TalkWindowRightFace = new TalkWindowRightFace[2];
	private bool m_isVisible;
	
	private TalkWindowRightFace m_pCurTalkWindowRightFace;
	private TalkWindowState m_TalkWindowState = new TalkWindowState();
	

	#region UI Renderer
	private GameObject m_TalkBoxFrameObj;
	#endregion


	private List<string> m_CurTalkList;
	/// <summary>
	/// Index of the next list entry ShowNextSpeech will read.
	/// </summary>
	private int m_CurCTT_SubIndex = 0;

	/// <summary>
	/// Together with m_OldCharIndex, this detects a change of speaker; the first step of a
	/// conversation only records the speaker.
	/// </summary>
	private bool m_FirstOldCharIndexisSame = true;
	private int m_OldCharIndex = 0;					

	private PuzzleMaskSlot m_PuzzleMaskSlot;
	/// <summary>
	/// Board coordinates placed by SetPieceType in the current step; isMatchPiece checks selections
	/// against them.
	/// </summary>
	public List<Point2D> m_MatchPieaceList = new List<Point2D>();

	private AnimatorLink m_CurAnimatorLink;
	private GameObject m_pCurAnimatorObj;
	
	private TalkType m_TalkType = TalkType.StageIntro;


	public void InitGUI()
	{
		// Repeated calls return here, so the lookups by ID run once.
		if (m_InitGUI == true)
			return;
		m_InitGUI = true;

       
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(4700);
		m_TalkWindowRightFace[0] = NGUI_IDManager.FindInID<TalkWindowRightFace>(4701);
		m_TalkWindowRightFace[1] = NGUI_IDManager.FindInID<TalkWindowRightFace>(4702);
		
		m_TalkBoxFrameObj = NGUI_IDManager.FindInID<Transform>(4703).gameObject;
		m_PuzzleMaskSlot = NGUI_IDManager.FindInID<PuzzleMaskSlot>(4704);
		m_BlackPanelObj = NGUI_IDManager.FindInID<Transform>(4705).gameObject;
	}

	private bool m_TalkPass = false;
	

	private GameObject m_BlackPanelObj;

	public int GetPuzzleMatchCnt()
	{
		// The required count is reported only while the step waits for "normalpiece"; every other
		// action reports 1.
		if (m_TalkWindowState.m_CurTalkPassActionString == "normalpiece")
			return m_TalkWindowState.m_CurTalkPassActionRequireCnt;
		else
			return 1;
	}

	public void SetTalkPassAction(string _TalkPassAction, int _ActionCnt)
	{
		// An action other than the one the step requires is ignored, so a click does nothing while
		// a piece match is awaited.
		if (m_TalkWindowState.m_CurTalkPassActionString != _TalkPassAction)
			return;

		switch (_TalkPassAction)
		{
			case "mouseclick":
				m_TalkPass = true;				  
			break;

			case "normalpiece":
				
				// The count must equal the requirement exactly: with "normalpiece^3", a count of 3
				// passes and 2 or 4 does not.
				if (_ActionCnt == m_TalkWindowState.m_CurTalkPassActionRequireCnt)
				{
					m_TalkPass = true;
				}
			break;

			case "settingend":
				if (_ActionCnt == m_TalkWindowState.m_CurTalkPassActionRequireCnt)
				{
					m_TalkPass = true;
				}
			break;
		}
			
	}


	void Start()
	{
	}

	void Update()
	{
		if (m_isVisible == false)
			return;

		if (Input.GetMouseButtonDown(0))
		{	
			SetTalkPassAction("mouseclick", 1);				  
		}

		// The flag is consumed here, so each passed action advances exactly one step.
		if (m_TalkPass == true)
		{
			m_TalkPass = false;
			ShowNextSpeech();
		}
	}

	public void OpenWindow(TalkType _TalkType, List<string> _CurTalkList)
	{
		m_CurTalkList = _CurTalkList;
		m_TalkType =  _TalkType;

		m_isVisible = true;
		m_CurCTT_SubIndex = 0;
		m_FirstOldCharIndexisSame = true;

		//currnet show state reset.
		m_TalkWindowState.Reset();
	  
		ShowNextSpeech();		
		m_MainPanel.BringIn();
	}

	public Point2D FindPiecePosition(Point2D _Pos)
	{
		// Returns the stored entry with the same coordinates, or the list's default value when
		// none matches.
		return m_MatchPieaceList.Find(rdm =>
				rdm._mX == _Pos._mX && rdm._mY == _Pos._mY
		);
	}

	/// <summary>
	/// Every selected piece's board position must be in m_MatchPieaceList; an empty selection
	/// returns true.
	/// </summary>
	public bool isMatchPiece(System.Collections.ArrayList _piecesSelected)
	{
		List<BoardPiece> _SelectedPieces = new List<BoardPiece>();
		for (int i = 0; i < _piecesSelected.Count; i++)
		{
			BoardPiece _BoardPiece = _piecesSelected[i] as BoardPiece;
			_SelectedPieces.Add(_BoardPiece);
		}
		
		for (int i = 0; i < _SelectedPieces.Count; i++)
		{
			Point2D _PosPoint = Main.m_PuzzleWindowManager.m_pBoardController.GetBoardXYPosition(_SelectedPieces[i].GetBoardIndex());
			if(FindPiecePosition(_PosPoint) == null)
			{
				return false;
			}			 
		}

		return true;
		
	}

	public void CloseWindow()
	{		
		m_isVisible = false;
		m_MainPanel.Dismiss();
		if (m_pCurAnimatorObj != null)
		{
			Destroy(m_pCurAnimatorObj);
		}

		NGUI_IDManager.ClearSubObj(m_TalkWindowRightFace[0].m_FaceSpriteRoot);
		NGUI_IDManager.ClearSubObj(m_TalkWindowRightFace[1].m_FaceSpriteRoot);
			
		// Called after the animation and face objects are released, so their assets can be
		// unloaded.
		Resources.UnloadUnusedAssets();
	}


	private bool m_InitGUI = false;
	
	
	private void ShowNextSpeech()
	{
		// Past the last entry: close, then route by talk type; a type without a case only closes.
		if (m_CurCTT_SubIndex >= m_CurTalkList.Count)
		{
			CloseWindow();
			switch (m_TalkType)
			{
				case TalkType.Intro:
				Main.m_Lobby.SetState(LOBBYSTATE.LOBBY);
				break;
				case TalkType.StageIntro:
					//quest intro.
					Main.m_Stage.SetState(GAMEROOMSTATE.STARTQUEST);
				break;

				case TalkType.StageEnd:
					Main.m_Stage.SetState(GAMEROOMSTATE.SHOWLEVELUP);
				break;
			}
			
		}
		else
		{			
			Main.m_SFXManager.PlaySound("talknext_touch");
			
			// Each step waits for one click unless a mustNeedAction entry overrides it.
			m_TalkWindowState.m_CurTalkPassActionString = "mouseclick";
			m_TalkWindowState.m_CurTalkPassActionRequireCnt = 1;
			// The mask, the piece list and the black panel are reset every step; SetMask later
			// hides the black panel again.
			m_PuzzleMaskSlot.gameObject.SetActive(false);
			m_MatchPieaceList.Clear();
			m_BlackPanelObj.SetActive(true);
			// Keys are matched with Contains, so one entry could trigger several branches; values
			// are the text left after removing "key=". Without a "speech" entry the index still
			// moves past the entries read, so the next call closes the window.
			for (int i = m_CurCTT_SubIndex; i < m_CurTalkList.Count; ++i)
			{
				string _CurTalkListItem = m_CurTalkList[i];
				m_CurCTT_SubIndex = i + 1;

				if (_CurTalkListItem.Contains("charindex"))
				{
					string temp = _CurTalkListItem.Replace("charindex=", string.Empty);
					// int.Parse throws when the value is not a plain integer; this applies to each
					// numeric field below.
					m_TalkWindowState.m_CharIndex = int.Parse(temp);
				}

				if (_CurTalkListItem.Contains("charstate"))
				{
					string temp = _CurTalkListItem.Replace("charstate=", string.Empty);
					m_TalkWindowState.m_CharState = int.Parse(temp);
				}

				if (_CurTalkListItem.Contains("charside"))
				{
					string temp = _CurTalkListItem.Replace("charside=", string.Empty);
					m_TalkWindowState.m_CharSide = int.Parse(temp);
				}

				if (_CurTalkListItem.Contains("loadanifile"))
				{
					string temp = _CurTalkListItem.Replace("loadanifile=", string.Empty);
					m_TalkWindowState.m_LoadFileName = temp;
				}

				
				if (_CurTalkListItem.Contains("setaniname"))
				{
					string temp = _CurTalkListItem.Replace("setaniname=", string.Empty);
					m_TalkWindowState.m_SetAniName = temp;
				}


				if (_CurTalkListItem.Contains("mustNeedAction"))
				{
					string temp = _CurTalkListItem.Replace("mustNeedAction=", string.Empty);
					// The value is "action^count", e.g. "normalpiece^3" gives action normalpiece
					// and requirement 3.
					string[] temparray = temp.Split('^');
					m_TalkWindowState.m_CurTalkPassActionString = temparray[0];
					m_TalkWindowState.m_CurTalkPassActionRequireCnt = int.Parse(temparray[1]);
				}
				
				if (_CurTalkListItem.Contains("SetMask"))
				{
					string temp = _CurTalkListItem.Replace("SetMask=", string.Empty);
					string[] temparray = temp.Split('^');
					// Value "name^a^b": the first part is passed as a string and the next two as
					// integers.
					m_PuzzleMaskSlot.SetMask(temparray[0], int.Parse(temparray[1]), int.Parse(temparray[2]));
					m_PuzzleMaskSlot.gameObject.SetActive(true);
					m_BlackPanelObj.SetActive(false);
				}

				if (_CurTalkListItem.Contains("SetPieceType"))
				{
					string temp = _CurTalkListItem.Replace("SetPieceType=", string.Empty);
					string[] temparray = temp.Split('^');
					// Value "x^y^a^b": x and y are recorded for isMatchPiece, and all four parts
					// go to ChangeBoardPiece.
					m_MatchPieaceList.Add(new Point2D(int.Parse(temparray[0]), int.Parse(temparray[1])));

					Main.m_PuzzleWindowManager.m_pBoardController.ChangeBoardPiece(int.Parse(temparray[0]), int.Parse(temparray[1]), int.Parse(temparray[2]), int.Parse(temparray[3]));
					
					m_PuzzleMaskSlot.gameObject.SetActive(true);
				}

				if (_CurTalkListItem.Contains("speech"))
				{
					string temp = _CurTalkListItem.Replace("speech=", string.Empty);
					m_TalkWindowState.m_Speech =temp;
					// Stops at the speech entry, so the following entries belong to the next step.
					m_CurCTT_SubIndex = i + 1;
					break;
				}
			}

			// m_Speech is cleared only by Reset, so it is empty only before a conversation's first
			// speech entry.
			if (m_TalkWindowState.m_Speech.Length <= 0)
			{
				m_TalkBoxFrameObj.SetActive(false);
				m_BlackPanelObj.SetActive(false);
			}
			else
			{
				m_TalkBoxFrameObj.SetActive(true);
			}

			
			if (m_FirstOldCharIndexisSame == true)
			{
				m_FirstOldCharIndexisSame = false;
				m_OldCharIndex = m_TalkWindowState.m_CharIndex;
			}

			// When the speaker changes, the side flips between 0 and 1, even if this step set
			// charside explicitly; e.g. speaker 3 on side 0 then speaker 5 gives side 1.
			if (m_OldCharIndex != m_TalkWindowState.m_CharIndex)
			{
				m_OldCharIndex = m_TalkWindowState.m_CharIndex;

				if (m_TalkWindowState.m_CharSide == 0)
				{
					m_TalkWindowState.m_CharSide = 1;
				}
				else if (m_TalkWindowState.m_CharSide == 1)
				{
					m_TalkWindowState.m_CharSide = 0;
				}
			}

			m_pCurTalkWindowRightFace = m_TalkWindowRightFace[m_TalkWindowState.m_CharSide];

			// With no boss row, the name frame is hidden but m_CharName keeps its previous value
			// for the label below.
			BossTable _BST = Main.m_GameTableManager.Find_BST_Table(m_TalkWindowState.m_CharIndex);
			if (_BST != null)
			{
				m_TalkWindowState.m_CharName = string.Format("{0}", _BST.name);
				m_pCurTalkWindowRightFace.m_CharNameFrameObj.SetActive(true);
			}
			else
			{ 
				m_pCurTalkWindowRightFace.m_CharNameFrameObj.SetActive(false);
			}

			// The new prefab replaces the previous animation object and is placed under the panel
			// with an identity local transform. The name is cleared so it loads only once.
			if (m_TalkWindowState.m_LoadFileName.Length > 0)
			{
				if (m_pCurAnimatorObj != null)
				{
					Destroy(m_pCurAnimatorObj);
				}
				m_pCurAnimatorObj = (GameObject)Instantiate(Resources.Load(m_TalkWindowState.m_LoadFileName));

				if (m_pCurAnimatorObj != null)
				{
					Transform _ObjTransform = m_pCurAnimatorObj.transform;
					//attach. 
					_ObjTransform.parent = m_MainPanel.gameObject.transform;

					_ObjTransform.localPosition = Vector3.zero;
					_ObjTransform.localRotation = Quaternion.identity;
					_ObjTransform.localScale = Vector3.one;

					m_CurAnimatorLink = m_pCurAnimatorObj.GetComponent<AnimatorLink>();
				}
				m_TalkWindowState.m_LoadFileName = string.Empty;
			}
			
			// The animation is cross-faded with zero duration; the name is cleared so it plays
			// once.
			if (m_TalkWindowState.m_SetAniName.Length > 0)
			{
				if (m_CurAnimatorLink != null)
				{
					m_CurAnimatorLink.m_AnimatorLink.CrossFade(m_TalkWindowState.m_SetAniName, 0f);	
				}
				m_TalkWindowState.m_SetAniName = string.Empty;
			}


			// The previous face is removed first so only one face is shown; a speaker index of -1
			// shows none.
			NGUI_IDManager.ClearSubObj(m_pCurTalkWindowRightFace.m_FaceSpriteRoot);
			if (m_TalkWindowState.m_CharIndex != -1)
			{
				Main.m_TalkWindowManager.AttachFaceObj(m_TalkWindowState.m_CharIndex, m_pCurTalkWindowRightFace.m_FaceSpriteRoot);
			}

			m_pCurTalkWindowRightFace.m_CharName.text = m_TalkWindowState.m_CharName;
			m_pCurTalkWindowRightFace.m_Speech.text = m_TalkWindowState.m_Speech;

			// Only the panel on the current side is shown.
			if (m_TalkWindowState.m_Speech.Length > 0)
			{
				if (m_TalkWindowState.m_CharSide == 0)
				{
					m_TalkWindowRightFace[0].ShowWindow(true);
					m_TalkWindowRightFace[1].ShowWindow(false);
				}
				else
				{
					m_TalkWindowRightFace[0].ShowWindow(false);
					m_TalkWindowRightFace[1].ShowWindow(true);
				}

				m_TalkBoxFrameObj.SetActive(true);
			}
			else
			{
				m_TalkBoxFrameObj.SetActive(false);
				m_TalkWindowRightFace[0].ShowWindow(false);
				m_TalkWindowRightFace[1].ShowWindow(false);
			}
		}
	}

	
	public void AttachFaceObj(int _iNPCIndex, GameObject _pParent)
	{
		//no effect
		if (_iNPCIndex == -1)
			return;

		// The index is zero-padded to two digits: 7 gives "CharFace/CharIndex07".
		string _CharFacePath = string.Format("CharFace/CharIndex{0:00}", _iNPCIndex);	   

		print(_CharFacePath);
			
		// The face prefab is instantiated under the given parent with an identity local transform.
		GameObject _pRightFace = (GameObject)Instantiate(Resources.Load(_CharFacePath));
		if (_pRightFace != null)
		{
			Transform _ObjTransform = _pRightFace.transform;
			_ObjTransform.parent = _pParent.transform;
			
			_ObjTransform.localPosition = Vector3.zero;
			_ObjTransform.localRotation = Quaternion.identity;
			_ObjTransform.localScale = Vector3.one;
		}

	}

}
