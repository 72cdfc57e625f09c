using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pool of drop items under m_ShowRoot; the pool grows as needed and never shrinks.
/// </summary>
public class EnemyDieDropItemManager : MonoBehaviour
{
	public Transform m_ShowRoot = null;					// Enemy 파괴될 경우 기타 아이템들이 쏟아질 위치
	public GameObject m_EnemyDieDropItemPrefab = null;
	List<EnemyDieDropItem> m_EnemyDieDropItemList = new List<EnemyDieDropItem>();

	/// <summary>
	/// Returns an idle drop already enabled, or clones a new one.
	/// </summary>
	public EnemyDieDropItem GetEmptyEnemyDieDropItem()
	{
		// 사용 가능한 녀석
		// 1) 현재 놀고 있는 애
		for (int i = 0; i < m_EnemyDieDropItemList.Count; i++)
		{
			if (m_EnemyDieDropItemList[i].m_Enable == false)
			{
				m_EnemyDieDropItemList[i].Enable();
				return m_EnemyDieDropItemList[i];
			}
		}

		// 2) 생성가능
		GameObject Clone = NGUITools.AddChild(m_ShowRoot.gameObject, m_EnemyDieDropItemPrefab);
		EnemyDieDropItem pScript = Clone.GetComponent<EnemyDieDropItem>();
		pScript.Enable();
		m_EnemyDieDropItemList.Add(pScript);
		return pScript;
	}

	/// <param name="_DropItemType">떨어지는 아이템의 종류</param>
	/// <param name="_Value">종류에 따른 값</param>
	/// <param name="_Position">생기는 위치</param>
	/// <param name="_MonsterUniqueIndex">보스 몬스터의 보상인 경우만 필요</param>
	public void CreateEnemyDieDropItem(DropItemType _DropItemType, int _Value, Vector3 _Position, long _MonsterUniqueIndex = -1)
	{
		EnemyDieDropItem pScript = GetEmptyEnemyDieDropItem();
		pScript.SetDropItem(_DropItemType, _Value, _Position, _MonsterUniqueIndex);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
