/*
 * Plain data classes, one per table file, that GameTableManager's loaders fill row by row, plus
 * small helper records. Some fields are not read from any file and hold state set while the game
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponTable
{	
	public int	weapon_id;
	public string weapon_name;
	public int	wear_unit_id;
	public int	weapon_lv;
	/// <summary>
	/// Taken from CommonFuctions.m_ItemGradeMaxValue by weapon_lv, not read from a file column.
	/// </summary>
	public int	weapon_multipleAdd;
	public int	sell_price;
	
	/// <summary>
	/// Compared with ITEMTYPE values; STANE weapons get extra weight in GetRandomItem_Grade.
	/// </summary>
	public int	weapon_type;
	
	public string weapon_file_name;
	
	public int temp;
}

// 기본 20층부터 항상 시작 하기때문에
// 20 층 앞 부분의 스테이지는 필요가 없다.
public class StageStateTable
{
	/// <summary>
	/// A value of -1 marks a challenge-mode stage for ChallengeManger.isChallengeMode.
	/// </summary>
	public int				m_Floor;
	public int[]			m_BossTypeIndex;
	public float			m_fBossLevel;
	public int				m_MapIndex;
	public int[]			m_MonsterTypeIndex;		// 몬스터 역시 여러 종류가 나온다
	public float			m_fMonsterLevel;
	/// <summary>
	/// m_StarCost, m_StarCostUpdate and TutorialTalk are not filled by Load_SST_CSVFile.
	/// </summary>
	public int				m_StarCost;
	public bool				m_StarCostUpdate;

	public List<string>		StageIntroTalk = new List<string>();
	public List<string>		StageEndTalk = new List<string>();

	public List<string>		TutorialTalk = new List<string>();
}

public class QuestTable_NeedItem
{
	public int	m_Index;
	public int	m_Cnt;
	public int	m_DropPercent;
	public int m_tempValue;	
}

public class QuestTable
{
	public int	index;
	public int	QuestType;
	public int	RewardGold;
	public int	RewardRuby;
	public string QuestTitle;
	public string QuestText;
	public int	NPCIndex;
	public int	QuestStartFloor;
	public string RequestText;		// 퀘스트 하기전 대사
	public string CompleteText;		// 퀘스트 완료되었을 때의 대사
	
	public QuestTable_NeedItem m_NeedItems = new QuestTable_NeedItem();
	
	public int m_QuestState; //-> 쿼스트 상태 저장용, 0 : 진행 전, 1 : 진행 후, 2 : 완료
}

public class QuestItemTable
{
	public int	index;
	public string ItemName;
	public string ItemSpriteFileName;
}

public class LevelperValue	
{
	public float	fValue;
	public int		Price;
}

public class LevelUpTable
{	
	public int	m_iIndex;
	public int	m_iStatType;
	public int	m_iSlotIndex;
	public string m_StatName;
	public string m_StatSlotName;
	
	/// <summary>
	/// Thirteen slots, matching the loader's thirteen value-price pairs; the elements stay null
	/// until the loader creates them.
	/// </summary>
	public LevelperValue[] m_LevelPerValue = new LevelperValue[13];

	public int	m_MaxStatPoint;
	
	/// <summary>
	/// Current points and the current upgrade price are not loaded from the file.
	/// </summary>
	public int	m_CurStatPoint;
	
	public int	m_CurUpgradePrice;
}

public class CharStateTable
{
	public int		m_iIndex;
	public string	m_ObjectName;
	public int		m_SubType;
	public int		m_iLevel;
	public int		m_iPrice;
	public float	m_WalkingTime;
	public float	m_AttackRange;
	public float	m_fAttackTime;
	public float	m_AttackStr;
	public float	m_MaxHP;
	public float	m_DetectRange;	
};

public class ObjTable
{
	public int	m_SortType;
	public string m_ObjTypeName;
	public int	m_SubIndex;
	public int	m_MapIndex;
	public string m_FileName;

	public int	m_AniFrameRate;
	public int	m_Depth;	
	public int	m_Loop;
	public int	m_Reverse;
};


public class BossTable
{
	public int				Bossindex;
	public int				showfloor;
	
	public int				isBoss;
	public string			name;
	public int				challengeLevel;
	/// <summary>
	/// If no boss has the next index in sequence, CreateNextBoss sets the game-over state.
	/// </summary>
	public int				challengeIndex;
	public string			strJobText;
	public Vector3			FirePos;
	public string			WeaponType;
	public float			AttackAniSpeed;
	public float			WalkAniSpeed;
	public int				AniType;
	
	public string			StackImageName;
	
	public float			WalkingTime;
	public float			AttackRange;
	public float			AttackTime;
	public string			AttckSound;
	
	public int				isMyUnitAble;
	
	public string			SeletctTalk;
	public string			ExportTalk;

	public int				m_CallPrice;
	/// <summary>
	/// Not loaded from the file. ChallengeManger reads it to decide whether losing all allies ends
	/// a normal battle.
	/// </summary>
	public bool				m_isCall;
}

public class ShopTable
{
	public int				index;
	public string			itemname;
	public int				needpricetype;
	public int				needprice;
	public int				gettype;
	public int				getvalue;
	public string			googlecode;
	
	public string			ShopImageName;
}

public class CharTalk
{
	public int		m_CharTypeIndex;
	public string	m_Message;
}

public class CharTalkTable
{
	public int				talkPlace;		// 배치 모드, 로비 창
	public int				m_UseCnt;
	/// <summary>
	/// Each entry pairs a character type index with one line, parsed from '^'-separated text.
	/// </summary>
	public List<CharTalk>	Talk = new List<CharTalk>();
}

public class SoundDataTable
{
	public int		m_iIndex;
	public string	m_SoundFileName;
	public int		m_isBGM;
	public float	m_fDefaultVolume;
}


public class TutorialTable
{
	public int		m_iFloor;
	public List<string>	TutorialScript = new List<string>();
}
