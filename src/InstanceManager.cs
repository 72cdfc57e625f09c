using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of map objects. Stage.DeleteObj disables an object when it is done with it; the next
/// request enables it again, and only when none is free is a new one made from the prefab.
/// </summary>
public class InstanceManager : MonoBehaviour
{
	public GameObject m_InMapObjPrefab;

	private List<InMapObject> m_InMapObjList = new List<InMapObject>();

	/// <summary>
	/// The object comes back enabled and active; the caller places and initialises it.
	/// </summary>
	public InMapObject GetEmptyInMapObj()
	{
		for (int i = 0; i < m_InMapObjList.Count; i++)
		{
			if (m_InMapObjList[i] != null && !m_InMapObjList[i].m_Enable && !m_InMapObjList[i].gameObject.activeSelf)
			{
				m_InMapObjList[i].Enable();
				return m_InMapObjList[i];
			}
		}

		GameObject obj = (GameObject)Instantiate(m_InMapObjPrefab);
		InMapObject pInMapObj = obj.GetComponent<InMapObject>();
		pInMapObj.Enable();
		m_InMapObjList.Add(pInMapObj);
		return pInMapObj;
	}
}
