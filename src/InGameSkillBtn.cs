/*
 * Drives one in-game skill button through a cooldown state machine: RESTORE counts down and fills
 * a gauge, RESTORECOMPLETE shows a restore effect until that effect object becomes inactive, and
 * ENABLE turns the collider on so the button can be clicked. SetState arms a one-time entry block
 * run by the next Update. A click in ENABLE during play returns to RESTORE and triggers an ice or
 * fireball skill, or for MYUNIT spends gold to place the selected boss at the player castle.
 */
using UnityEngine;

// 인게임 스킬 생성자 마왕소환
public class InGameSkillBtn : MonoBehaviour
{
	public UISpriteAnimation2 m_SkillRestoreEffectObj = null;
	public UISpriteAnimation2 m_SkillEnableEffectObj = null;

	public UISlider m_SkillRestoreGauge = null;

	public Collider m_BtnCollider = null;

	public UILabel m_LeftTimeLabel = null;

	public InGameSkillBtnState m_State;

	[HideInInspector]
	InGameSkillType m_SkillType;

	bool m_OnceAction = true;
	float m_RestoreTime = 1.0f;
	float m_RestoreLeftTime = 1.0f;

	bool m_isOnce = false;
	
	public UISprite m_BossImageSprite = null;
	public UILabel m_BossCallPrice = null;
	public BossTable m_pBST = null;

	private void SetBoss( BossTable _pBST )
	{
		m_pBST = _pBST;
		// The index is padded to two digits, so Bossindex 3 gives "ui_charimage_03".
		m_BossImageSprite.spriteName = string.Format("ui_charimage_{0:00}", m_pBST.Bossindex );
		m_BossCallPrice.text = string.Format ( "{0:N0}" , m_pBST.m_CallPrice );
	}


	// Use this for initialization
	void Start ()
	{
		

	}

	public void Init( float _RestoreTime , InGameSkillType _SkillType, bool _Once = false )
	{
		m_SkillType = _SkillType;
		m_RestoreTime = _RestoreTime;
		m_isOnce = _Once;
		
		if( m_LeftTimeLabel != null)
		{
			m_LeftTimeLabel.text = string.Empty;
		}

		// Every button starts in RESTORE, so it cools down once before its first use.
		SetState( InGameSkillBtnState.RESTORE );	

		// The MYUNIT button stays hidden when no boss is selected, and its boss data is taken from
		// the selection at Init time.
		if (m_SkillType == InGameSkillType.MYUNIT) 
		{
			if( Main.m_UserData.m_SelectedBossTable != null )
			{
				SetBoss( Main.m_UserData.m_SelectedBossTable );
				gameObject.SetActive ( true );
			}
			else
			{
				gameObject.SetActive( false );
			}
		}

	}

	public void ClickBtn()
	{
		if (m_SkillType == InGameSkillType.MYUNIT) {
			// The gold check comes before the play-state and ENABLE checks, so too little gold
			// shows the error even while the button is cooling down.
			if( Main.m_UserData.m_InGameGoldController2.GetValue() < m_pBST.m_CallPrice )
			{
				Main.m_StackingWindowManager.m_ExportLeftTimeWindow.SetErrorMessage( ErrorList.GetErrorText(116) );
				return;
			}
		}
		GAMEROOMSTATE ePreGameState = Main.m_Stage.GetState (); // 인게임이 아닐 경우 스킬을 사용할 수 없다
		if (ePreGameState != GAMEROOMSTATE.PLAYING) {
			return;
		}

		if (m_State != InGameSkillBtnState.ENABLE)
			return;

		// RESTORE is set before the skill runs, so a MYUNIT click still starts the cooldown when
		// no player castle is found.
		SetState (InGameSkillBtnState.RESTORE);

		switch (m_SkillType) {
		case InGameSkillType.ICE: Main.m_MyBossHPAndSkillWindow.ClickSkillBtn(InGameSkillType.ICE); break;
		case InGameSkillType.FIREBALL: Main.m_MyBossHPAndSkillWindow.ClickSkillBtn(InGameSkillType.FIREBALL); break;
		case InGameSkillType.MYUNIT: 
		InMapObject PlayerCastle = Main.m_Stage.FindObj ( OBJECTTYPE.PLAYERCASTLE , - 1 , - 1 );
		if( PlayerCastle != null && Main.m_UserData.m_SelectedBossTable != null )
		{
			Main.m_Stage.ADDIngameObject ( "player", m_pBST.Bossindex , PlayerCastle.m_CurMapPosition.nX , PlayerCastle.m_CurMapPosition.nY , 5 );
			Main.m_UserData.m_SelectedBossTable.m_isCall = true;
			// The call price is taken from both the displayed in-game gold and the real gold
			// total.
			Main.m_UserData.AddImageGold(-Main.m_UserData.m_SelectedBossTable.m_CallPrice );
			Main.m_UserData.AddInGameRealGold(-Main.m_UserData.m_SelectedBossTable.m_CallPrice );

			Main.m_QuestProcess.QuestRequirment_InGame_CallBoss( Main.m_UserData.m_SelectedBossTable.Bossindex );
		}
		break;
		}
	}


	public void SetState( InGameSkillBtnState _State )
	{
		m_State = _State;
		// Resetting this flag makes the new state's entry block run once on the next Update.
		m_OnceAction = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (m_State) {
		case InGameSkillBtnState.NONE:
			if( m_OnceAction == true )
			{
				m_OnceAction = false;
			}
			break;
		case InGameSkillBtnState.RESTORE: 
		{
			if( m_OnceAction == true )
			{
				m_OnceAction = false;
				m_SkillEnableEffectObj.gameObject.SetActive( false );
				m_BtnCollider.enabled = false;

				m_RestoreLeftTime = m_RestoreTime;
			}

			if( Main.m_Stage.GetState() != GAMEROOMSTATE.PAUSE )
			{
				// The countdown stops while paused, but the completion check below still runs.
				m_RestoreLeftTime -= Time.deltaTime;
				m_SkillRestoreGauge.sliderValue = m_RestoreLeftTime / m_RestoreTime;

				if( m_RestoreTime < 99999.0f && m_LeftTimeLabel != null)
				{
					// Whole seconds are shown by truncation, so 3.7 left shows "3"; restore times
					// of 99999 or more show no number.
					m_LeftTimeLabel.text = string.Format ( "{0}" , (int)m_RestoreLeftTime  );
				}
			}

			if( m_RestoreLeftTime <= 0.0f )
			{
				SetState( InGameSkillBtnState.RESTORECOMPLETE );
			}
		}break;
		case InGameSkillBtnState.RESTORECOMPLETE:
		{
			if( m_OnceAction == true )
			{
				m_OnceAction = false;
				m_SkillRestoreGauge.value = 0.0f;

				m_SkillRestoreEffectObj.gameObject.SetActive( true );

				if( m_isOnce == true )
				{
					// A once-only button gets a restore time so long that its next cooldown never
					// ends in practice, and the check above keeps its countdown hidden.
					m_RestoreTime = 999999.0f;
				}

				if( m_LeftTimeLabel != null)
				{
					m_LeftTimeLabel.text = string.Empty;
				}
			}
			
			if( m_SkillRestoreEffectObj.gameObject.activeSelf == false)
			{
				m_SkillEnableEffectObj.gameObject.SetActive( true );
				SetState( InGameSkillBtnState.ENABLE );
			}			

		}break;
		case InGameSkillBtnState.ENABLE: 
		{
			if( m_OnceAction == true )
			{
				m_OnceAction = false;
				m_BtnCollider.enabled = true;
			}
		}break;
		}				

	}
}
