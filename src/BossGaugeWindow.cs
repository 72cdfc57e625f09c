/*
 * Shows a boss-respawn countdown as a slider filled by m_CurTime / m_CurBossRespawnTime.
 * Reset_Gauge arms it, and the owner feeds frame time into UpdateBossRespawnTime. On reaching the
 * respawn time, it calls the stage's FindObj for the enemy castle and re-arms through
 * SetBossRespawn. End_Gauge hides the icon, empties the slider and stops updates.
 */
using UnityEngine;

public class BossGaugeWindow : MonoBehaviour 
{
	private NGUI_MyPanelManager m_MainPanel;
	public UISlider m_BossRespawnGauge;
	public GameObject m_BossIconObj;
	

	bool m_InitGUI = false;


	public int m_CurBossArrayIndex;
	public void InitGUI()
	{
		
	}
	
	public void OpenWindow()
	{
		m_MainPanel.BringIn();
	}
	
	public void CloseWindow()
	{
		m_MainPanel.Dismiss();	
	}


	float m_CurTime;
	int m_CurBossIndex;
	float m_CurBossRespawnTime;
	
	public void Reset_Gauge()
	{
		m_CurBossArrayIndex = -1;
		m_RespawnEnd = false;

		// 보스 리스폰 시간 셋팅
		SetBossRespawn();
		Update_Gauge();
	}

	public void End_Gauge()
	{
		m_RespawnEnd = true;
		m_CurBossRespawnTime = 0f;
		m_BossIconObj.SetActive(false);
		m_BossRespawnGauge.sliderValue = 0f;

	}

	void SetBossRespawn()
	{
		m_CurBossArrayIndex++;
		if(m_CurBossIndex != -1)
		{
			m_CurTime = 0f;
			m_BossRespawnGauge.sliderValue = 1f;
			m_BossIconObj.SetActive(true);
		}
		else
		{
			End_Gauge();
		}
	}
	
	
	bool m_RespawnEnd;
	
	public void UpdateBossRespawnTime(float _DeltaTime)
	{
		if (m_RespawnEnd) return;

		m_CurTime += _DeltaTime;
		if (m_CurTime >= m_CurBossRespawnTime)
		{
			m_CurTime = m_CurBossRespawnTime;
			// Boss Respawn!
			Main.m_Stage.FindObj(OBJECTTYPE.ENEMYCASTLE, -1, -1);

			SetBossRespawn();
		}
		else
		{
			Update_Gauge();
		}
	}
	
	public void Update_Gauge()
	{
		// The clamp keeps the slider at most 1, e.g. 12 s elapsed of 10 shows 1.0.
		m_CurTime = Mathf.Min(m_CurTime, m_CurBossRespawnTime);
		m_BossRespawnGauge.sliderValue = m_CurTime / m_CurBossRespawnTime;
	}
}
