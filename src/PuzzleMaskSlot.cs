/*
 * Sizes a center sprite to its mask image and fits four edge sprites around it.
 */
using UnityEngine;

public class PuzzleMaskSlot : MonoBehaviour
{
	public UISprite m_c;
	public UISprite m_l;
	public UISprite m_r;
	public UISprite m_t;
	public UISprite m_b;

	void Start()
	{
	}

	public void SetMask(string _MaskName, int _X, int _Y)
	{
		m_c.spriteName = _MaskName;
		m_c.MakePixelPerfect();

		// After MakePixelPerfect, the right edge moves to x = width and the bottom edge to y =
		// -height; a 64x48 mask puts them at 64 and -48.
		Vector3 RightPos = m_r.gameObject.transform.localPosition;
		RightPos.x = m_c.width;
		m_r.gameObject.transform.localPosition = RightPos;

		m_t.width = m_c.width;
		m_b.width = m_c.width;

		Vector3 BottomPos = m_b.gameObject.transform.localPosition;
		BottomPos.y = -m_c.height;
		m_b.gameObject.transform.localPosition = BottomPos;

		this.gameObject.transform.localPosition = new Vector3(_X, _Y, 0f);
	}

	void Update()
	{
	}
}
