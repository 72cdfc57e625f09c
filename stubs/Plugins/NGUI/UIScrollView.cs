// Stand-in for NGUI's UIScrollView: nothing is clipped or dragged, so there is nothing to update.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;

	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	public void UpdatePosition()
	{
	}
}
