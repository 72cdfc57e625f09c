using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// In-battle window: the army gauge with its three stars (CurManCnt), the auto export toggle and
/// the skill buttons (ice, fireball, and calling my boss).
/// </summary>
public class MyBossHPAndSkillWindow : MonoBehaviour
{
	private NGUI_MyPanelManager m_MainPanel;
	public CurManCnt m_CurManCnt;
	public UISprite[] m_StarImage = new UISprite[3];
	public UIToggle m_AutoToggleBtn;
	private InGameSkillBtn m_IceSkillBtn;
	private InGameSkillBtn m_FireBallSkillBtn;
	private InGameSkillBtn m_MyUnitSkillBtn;
	private bool m_InitGUI = false;

	// Ice stops every enemy for m_IceTime seconds; the fireball takes m_FireBallDamage of every
	// enemy's full HP.
	private float m_IceTime = 5.0f;
	private float m_FireBallDamage = 0.3f;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(6100);
		for (int i = 0; i < m_StarImage.Length; i++)
		{
			m_StarImage[i] = NGUI_IDManager.FindInID<UISprite>(6101 + i);
		}
		m_AutoToggleBtn = NGUI_IDManager.FindInID<UIToggle>(6104);
		NGUI_IDManager.SetButtonEvent(6104, gameObject, "ClickAutoToggle");

		m_IceSkillBtn = NGUI_IDManager.FindInID<InGameSkillBtn>(6105);
		m_FireBallSkillBtn = NGUI_IDManager.FindInID<InGameSkillBtn>(6106);
		m_MyUnitSkillBtn = NGUI_IDManager.FindInID<InGameSkillBtn>(6107);
		NGUI_IDManager.SetButtonEvent(6105, m_IceSkillBtn.gameObject, "ClickBtn");
		NGUI_IDManager.SetButtonEvent(6106, m_FireBallSkillBtn.gameObject, "ClickBtn");
		NGUI_IDManager.SetButtonEvent(6107, m_MyUnitSkillBtn.gameObject, "ClickBtn");

		m_CurManCnt = NGUI_IDManager.FindInID<CurManCnt>(6108);
	}

	void ClickAutoToggle()
	{
		Main.m_StackingWindowManager.m_ExportLeftTimeWindow.m_AutoExportEnable = m_AutoToggleBtn.value;
	}

	public void OpenWindow()
	{
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}

	/// <summary>
	/// Starts the skill cool-downs when the battle begins. My boss can be called once a stage,
	/// after a wait that the MyHeroCoolTimeDown stat shortens.
	/// </summary>
	public void StartRestore()
	{
		m_IceSkillBtn.Init(30.0f, InGameSkillType.ICE);
		m_FireBallSkillBtn.Init(20.0f, InGameSkillType.FIREBALL);
		m_MyUnitSkillBtn.Init(CommonFuctions.PercentMinusValue(60.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MyHeroCoolTimeDown)), InGameSkillType.MYUNIT, true);
	}

	/// <summary>
	/// At the end of a battle the skill buttons stop: no more skills and no boss call.
	/// </summary>
	public void StopCreateBoss()
	{
		m_IceSkillBtn.SetState(InGameSkillBtnState.NONE);
		m_FireBallSkillBtn.SetState(InGameSkillBtnState.NONE);
		m_MyUnitSkillBtn.SetState(InGameSkillBtnState.NONE);
	}

	public void ClickSkillBtn(InGameSkillType _SkillType)
	{
		List<InMapObject> EnemyList = Main.m_Stage.FindObjs(OBJECTTYPE.ENEMY, -1);
		switch (_SkillType)
		{
			case InGameSkillType.ICE:
				// A walk or an attack that takes this long does not end before the ice melts.
				for (int i = 0; i < EnemyList.Count; i++)
				{
					EnemyList[i].m_CharStatInfo.m_WalkingTime = 9999.0f;
					EnemyList[i].m_CharStatInfo.m_fAttackTime = 9999.0f;
				}
				StopCoroutine("IceEnd");
				StartCoroutine("IceEnd");
				break;
			case InGameSkillType.FIREBALL:
				for (int i = 0; i < EnemyList.Count; i++)
				{
					EnemyList[i].AddDamage(EnemyList[i].m_CharStatInfo.m_MaxHP * m_FireBallDamage);
				}
				break;
		}
	}

	/// <summary>
	/// Gives every enemy back the walking and attack times it had before the ice.
	/// </summary>
	IEnumerator IceEnd()
	{
		yield return new WaitForSeconds(m_IceTime);

		List<InMapObject> EnemyList = Main.m_Stage.FindObjs(OBJECTTYPE.ENEMY, -1);
		for (int i = 0; i < EnemyList.Count; i++)
		{
			EnemyList[i].m_CharStatInfo.m_WalkingTime = EnemyList[i].m_CharStatInfo.m_WalkingTimeOri;
			EnemyList[i].m_CharStatInfo.m_fAttackTime = EnemyList[i].m_CharStatInfo.m_fAttackTimeOri;
		}
	}
}
