/*
 * Tracks two coupon pools: a timer-refilled pool capped at five and a pool set from outside. After
 * each change it writes their sum to the shared chicken coupon value controller. Update accrues
 * real time and shows a mm:ss countdown, so InitGUI must run before the first Update. UseCoupon
 * spends an ad pass first, then timed coupons, then set coupons.
 */
using UnityEngine;

public class ChickenCouponManager : MonoBehaviour 
{
	public int m_iChickenCoupon;
	public int m_iChickenCouponTimeCnt;
	
	/// <summary>
	/// Seconds per timed coupon: 600, which the label shows as 10:00.
	/// </summary>
	public float m_fRespawnTime = 10.0f * 60;
	public float m_fChickenCouponRespawnElapsedTime;
	public UILabel m_ChickenCouponRespawnTimerLabel;
	public float m_fUpdateLastTime;

	public int m_LastUseCouponType = 0; 

	public void InitGUI(int _iGUI_ID)
	{
		m_ChickenCouponRespawnTimerLabel = NGUI_IDManager.FindInID< UILabel>(_iGUI_ID);
		m_fUpdateLastTime = RealTime.time;
	}

	public void SetChickenCoupon(int _iChickenCoupon)
	{
		m_iChickenCoupon = _iChickenCoupon;
		Main.m_UserData.m_ChickenCouponController.SetValue(m_iChickenCouponTimeCnt + m_iChickenCoupon);
	}

	/// <summary>
	/// Returns 2 for an ad pass, 0 for a timed coupon, 1 for a set coupon and -1 when none is left;
	/// the ad pass path leaves both counts and the controller as they were.
	/// </summary>
	public int UseCoupon()
	{
		int _RetVal = -1;
		if (Main.m_UserData.m_AdPass == true)
		{
			Main.m_UserData.m_AdPass = false;
			_RetVal = 2;

			m_LastUseCouponType = _RetVal;
			return _RetVal;
		}

		if (m_iChickenCouponTimeCnt > 0)
		{
			m_iChickenCouponTimeCnt--;
			_RetVal = 0;			
		}
		else if (m_iChickenCoupon > 0)
		{
			m_iChickenCoupon--;
			_RetVal = 1;			
		}

		Main.m_UserData.m_ChickenCouponController.SetValue(m_iChickenCouponTimeCnt + m_iChickenCoupon);

		m_LastUseCouponType = _RetVal;
		return _RetVal;
	}

	private void Update()
	{		
		m_fChickenCouponRespawnElapsedTime += RealTime.time - m_fUpdateLastTime;
		m_fUpdateLastTime = RealTime.time;

		// Example: 1250 accrued seconds grant 2 coupons and leave 50, so the label reads 09:10;
		// coupons above five are dropped at the cap.
		int iBonus = (int)(m_fChickenCouponRespawnElapsedTime / m_fRespawnTime);
		if(iBonus >= 1)
		{
			m_fChickenCouponRespawnElapsedTime -= iBonus * m_fRespawnTime;

			m_iChickenCouponTimeCnt += iBonus;
			if(m_iChickenCouponTimeCnt > 5)
			{
				m_iChickenCouponTimeCnt = 5;
			}

			Main.m_UserData.m_ChickenCouponController.SetValue(m_iChickenCouponTimeCnt + m_iChickenCoupon);
		}

		int _RemainSec = (int)(m_fRespawnTime - m_fChickenCouponRespawnElapsedTime);

		int _RemainMin = _RemainSec/60;
		int _RemainSecMin = _RemainSec % 60;
		m_ChickenCouponRespawnTimerLabel.text = string.Format("{0:00}:{1:00}", _RemainMin, _RemainSecMin);
		if (m_iChickenCouponTimeCnt < 5)
		{
			m_ChickenCouponRespawnTimerLabel.gameObject.SetActive(true);
		}
		else
		{
			m_ChickenCouponRespawnTimerLabel.gameObject.SetActive(false);
		}
	}

}
