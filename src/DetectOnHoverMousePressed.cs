using UnityEngine;

/// <summary>
/// While the mouse is held, sends OnClick to the target the first time the pointer enters this
/// collider.
/// </summary>
public class DetectOnHoverMousePressed : MonoBehaviour
{
	BoxCollider m_BoxCollider;

	void Start()
	{
		m_BoxCollider  = this.gameObject.GetComponent<BoxCollider>();
	}

	/// <summary>
	/// Static, so only one object across all instances counts as last hit; the previous one gets
	/// OnHover false. It is cleared when the mouse is released.
	/// </summary>
	private static GameObject m_LastHit;
	public GameObject target;
	void Update()
	{
		if (Application.isPlaying && Input.GetMouseButton(0))
		{
			if (m_LastHit != gameObject)
			{
				Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit _NGUIHit;

				// Raycast reach is limited to 100 units.
				if (m_BoxCollider.Raycast(ray, out _NGUIHit, 100.0f))
				{
					if (m_LastHit != null)
					{
						m_LastHit.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
					}

					m_LastHit = this.gameObject;

					if (target != null)
					{
						target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
						this.gameObject.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		else
		{
			// A release ends the press, so the next press sends the click again, even on the same
			// object.
			m_LastHit = null;
		}
	}
}
