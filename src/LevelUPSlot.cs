using UnityEngine;
/// <summary>
/// Level-up row for one ARMYTYPE; click handling is empty here.
/// </summary>
public class LevelUPSlot : MonoBehaviour
{
	public GameObject m_FocusFrameObj;		// 현재 ARMYTYPE에 활성화 되는 프레임 오브젝트
	public UILabel m_LevelText;				// 현재 레벨를 출력할 UILabel
	public UILabel m_NameText;				// 이펙트 다른 UILabel 겹쳐서 표현
	public UILabel m_LevelUpPriceText;		// 레벨업 금액 텍스트
	public ARMYTYPE m_ArmyType;				// 몬스터 종류
	public UISlider m_ExpGauge;				// 경험치게이지
	public UILabel m_ExpPercentText;		// 퍼센트
	public LevelUpTable m_pLUT;				// 기타 레벨업에 필요한 데이터
	public int m_CurLevel;					// 현재 레벨

	void ClickLevelUp()
	{

	}

	void Start()
	{
	}

	void Update()
	{
	}
}
