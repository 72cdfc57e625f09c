using UnityEngine;

/// <summary>
/// Runs challenge mode: bosses are spawned one at a time, in challengeIndex order, taken from the
/// boss table.
/// </summary>
public class ChallengeManger : MonoBehaviour 
{
	private BossTable m_CurBossTable;
	public int m_CurBossArrayIndex = -1;

	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ChallengeModeOn()
	{
		// -1 makes the first CreateNextBoss look for challengeIndex 0.
		m_CurBossArrayIndex = -1;
	}

	// 현재 나의 챌린지 중인 보스 레벨
	public int GetCurBossLevel()
	{
		// m_CurBossTable is null until the first boss has been created.
		return m_CurBossTable.challengeLevel;
	}


	// 다음으로 나타나는 보스 캐리터 생성
	public void CreateNextBoss()
	{
		bool bfind = false;

		for (int i = 0; i < Main.m_GameTableManager.m_BST.Length; i++)
		{
			BossTable temp_BST = Main.m_GameTableManager.m_BST[i];
			if (temp_BST == null)
				continue;

			// Matches on challengeIndex, not on the array position, so the table can be in any
			// order. A gap in the indexes ends the run early.
			if (temp_BST.challengeIndex == m_CurBossArrayIndex + 1)
			{
				// Spawns the boss as an enemy at map cell (7, 19), using its challenge level.
				Main.m_Stage.ADDIngameObject("enemy", temp_BST.Bossindex, 7, 19, temp_BST.challengeLevel);
				bfind = true;
				m_CurBossTable = temp_BST;
				m_CurBossArrayIndex++;		// 불려진 보스 숫자를 세준다
				return;
			}
		}

		// 스테이지 완료
		if (!bfind)  
		{
			// When no next index is found, every boss has been beaten, and the stage ends.
			Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
		}
	}


	// 플레이어 용병이 살아있느지 체크 한다
	public void AlliesAliveCheck()
	{
		if (isChallengeMode())
		{
			// In challenge mode, losing all mercenaries always ends the game.
			if (Main.m_MyBossHPAndSkillWindow.m_CurManCnt.m_AlliesList.Count <= 0)		{
				Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
			}
		}
		else
		{
			if (Main.m_MyBossHPAndSkillWindow.m_CurManCnt.m_AlliesList.Count <= 0)  // 클레임 모드가 아닌경우
			{
				// 일반 전투에서 보스 호출 이후에 용병이 전멸 하는 경우
				if (Main.m_UserData.m_SelectedBossTable == null)
					Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
				else
				{
					// In normal battle, losing all mercenaries ends the game only if no boss was
					// selected, or the selected boss has already been called.
					if(Main.m_UserData.m_SelectedBossTable.m_isCall)
						Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
				}
			}
		}
	}

	// 챌린지 모드인지 여부를 리턴한다
	public bool isChallengeMode()
	{
		StageStateTable temp_SST = Main.m_Stage.m_CurSST;
		if (temp_SST != null)
		{
			// The stage table marks challenge mode with floor -1.
			if (temp_SST.m_Floor == -1)
				return true;
		}

		return false;
	}
}
