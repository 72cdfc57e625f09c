/*
 * Shows one coupon slot: SetData picks the sprite from m_SlotIndex and m_CurCnt, then prints the
 * count as "x N".
 */
using UnityEngine;

public class ChickenCouponCntSlot : MonoBehaviour
{
	public UISprite m_CouponImage;
	public UILabel m_CouponCntLabel;

	public int m_CurCnt;
	public int m_SlotIndex;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetData()
	{
		// A zero count shows an empty sprite; slot 3 has its own empty image, and every other
		// index uses the shared one.
		if (m_CurCnt == 0)
		{
			if (m_SlotIndex == 3)
			{
				m_CouponImage.spriteName = "coupon_checken_empty";
			}
			else
			{
				m_CouponImage.spriteName = "coupon_empty";
			}
		}
		else
		{
			if (m_SlotIndex == 0)
			{
				m_CouponImage.spriteName = "item_36";
			}
			if (m_SlotIndex == 1)
			{
				m_CouponImage.spriteName = "item_35";
			}
			if (m_SlotIndex == 2)
			{
				m_CouponImage.spriteName = "item_34";
			}

			if (m_SlotIndex == 3)
			{
				m_CouponImage.spriteName = "ui_couponwindowicon";
			}
		}
		m_CouponCntLabel.text = string.Format("x {0}",m_CurCnt);
	}
}
