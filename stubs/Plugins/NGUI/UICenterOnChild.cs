// Stand-in for NGUI's UICenterOnChild: remembers the child it was asked to centre on.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
	}
}
