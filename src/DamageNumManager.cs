/*
 * Pools DamageNum pop-ups under one root: CreateDamageNum reuses an idle entry or clones a new one
 * from the prefab, then starts its animation.
 */
using System.Collections.Generic;
using UnityEngine;
public class DamageNumManager : MonoBehaviour
{
	public Transform m_DamageShowRoot = null;
	public GameObject m_DamageNumPrefab = null;
	List<DamageNum> m_DamageNumList = new List<DamageNum>();

	public DamageNum GetEmptyDamageNum()
	{
		// 사용 가능한 녀석
		// 1) 현재 놀고 있는 애
		for (int i = 0; i < m_DamageNumList.Count; i++)
		{
			if (m_DamageNumList[i].m_Enable == false)
			{
				// 놀고있는 애입니다.
				m_DamageNumList[i].Enable();
				return m_DamageNumList[i];
			}
		}

		// 2) 생성가능
		GameObject Clone = NGUITools.AddChild(m_DamageShowRoot.gameObject, m_DamageNumPrefab);
		DamageNum pScript = Clone.GetComponent<DamageNum>();
		pScript.Enable();
		m_DamageNumList.Add(pScript);
		return pScript;
	}

	/// <param name="_Damage">출력할 데미지</param>
	/// <param name="_Position">출력할 월드좌표</param>
	/// <param name="_DamageType">0:일반, 1:플레이어 데미지</param>
	public void CreateDamageNum(int _Damage, Vector3 _Position, int _DamageType, bool _isCritical)
	{
		DamageNum pScript = GetEmptyDamageNum();
		pScript.initialize(_Damage, _Position, _DamageType, _isCritical);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
