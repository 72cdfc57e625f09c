// Stand-in for NGUI's UIScrollView: nothing is clipped; a press on a collider inside it that then
// drags moves the content (the scroll view's own place) up and down with the finger, so a list longer
// than the screen can be brought into view. A tap that does not move leaves it where it is.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;

	bool mDragging;
	float mLastY;

	void Update()
	{
		if (!Input.GetMouseButton(0))
		{
			mDragging = false;
			return;
		}
		Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
		float y = ray.origin.y;
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			mDragging = false;
			foreach (Collider c in GetComponentsInChildren<Collider>())
				mDragging |= c.Raycast(ray, out hit, float.MaxValue);
		}
		else if (mDragging)
			transform.position += new Vector3(0f, y - mLastY, 0f);
		mLastY = y;
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	public void UpdatePosition()
	{
	}
}
