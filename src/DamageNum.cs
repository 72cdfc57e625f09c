/*
 * Pops a damage number on screen: initialize sets the label's text, color and critical marker,
 * then chains five iTween tweens that grow, shrink, bounce and drop it. The last tween calls
 * Disable so the pool can reuse the object, and m_Enable tells the pool whether it is free.
 */
using System.Collections;
using UnityEngine;

public class DamageNum : MonoBehaviour
{
	[HideInInspector]
	public bool m_Enable;

	public UILabel m_DamageLabel;
	public UISprite m_CriticalImage;

	public void initialize(int _Damage, Vector3 _Position, int DamageType, bool _isCritical)
	{
		// Depth follows the damage value, so bigger hits draw above smaller ones, with the
		// critical sprite one step under its label.
		m_DamageLabel.depth = _Damage;
		m_CriticalImage.depth = _Damage - 1;

		if (_isCritical == true)
		{
			m_CriticalImage.gameObject.SetActive(true);
		}
		else
		{
			m_CriticalImage.gameObject.SetActive(false);
		}


		if (DamageType == 1)
		{
			m_DamageLabel.applyGradient = false;
			m_DamageLabel.color = new Color32(255, 0, 0, 255);
		}
		else
		{
			m_DamageLabel.applyGradient = true;
			m_DamageLabel.color = new Color32(255, 255, 255, 255);
		}
		// Zero damage shows "Guard!" and is treated as 20000, so the pop-up animates at full size.
		if (_Damage == 0)
		{
			m_DamageLabel.text = string.Format("Guard!");
			_Damage = 20000;
		}
		else
		{
			m_DamageLabel.text = string.Format("{0:N0}", _Damage);
		}


		m_DamageLabel.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		this.transform.localPosition = _Position;
		this.gameObject.transform.localRotation = Quaternion.identity;

		// Damage maps to a pop strength between 0 and 1, capped at 1: 10000 damage gives 0.5, so
		// the first tween grows to 1.5 over 0.15 s.
		float fValueP = Mathf.Abs(_Damage) / 20000f;
		fValueP = Mathf.Min(fValueP, 1.0f);

		float fTime1 = 0.1f + fValueP * 0.1f;
		float fTime2 = 0.1f;
		float fTime3 = 0.1f;

		// 1번 처리
		Hashtable args1 = new Hashtable();
		args1.Add("scale", new Vector3(1f + fValueP, 1f + fValueP, 1f));
		args1.Add("time", fTime1);
		args1.Add("easetype", iTween.EaseType.easeInQuart);
		args1.Add("islocal", true);
		iTween.ScaleTo(this.gameObject, args1);

		// 2번 처리
		Hashtable args2 = new Hashtable();
		args2.Add("scale", new Vector3(0.5f, 0.5f, 1f));
		args2.Add("delay", fTime1);
		args2.Add("time", fTime2);
		args2.Add("easetype", iTween.EaseType.easeInQuart);
		args2.Add("islocal", true);
		iTween.ScaleTo(this.gameObject, args2);

		// 3번째 처리 (뽀용 아래 액션) (y 랜덤 같이 치면 피가 위로
		Hashtable args3 = new Hashtable();
		// Steps 3 and 5 start after steps 1 and 2 finish, while step 4 starts at the same time as
		// step 2.
		args3.Add("delay", fTime1 + fTime2);
		args3.Add("y", UnityEngine.Random.Range(80, 100));
		args3.Add("time", fTime3);
		args3.Add("islocal", true);
		args3.Add("easetype", iTween.EaseType.easeInQuart);
		iTween.MoveTo(m_DamageLabel.gameObject, args3);

		// 4번째 처리 (옆으로 조금 이동)
		Hashtable args4 = new Hashtable();
		args4.Add("delay", fTime1);
		args4.Add("x", -UnityEngine.Random.Range(30, 40));
		args4.Add("time", 0.1f);
		args4.Add("islocal", true);
		args4.Add("easetype", iTween.EaseType.easeInQuart);
		iTween.MoveTo(m_DamageLabel.gameObject, args4);

		// 5번째 처리
		Hashtable args5 = new Hashtable();
		args5.Add("delay", fTime1 + fTime2);
		args5.Add("y", 0f);
		args5.Add("time", 0.25f);
		args5.Add("islocal", true);
		// In the shown code Disable is private and reached only through this completion message,
		// which frees the object for reuse.
		args5.Add("oncomplete", "Disable");
		args5.Add("oncompletetarget", this.gameObject);
		args5.Add("easetype", iTween.EaseType.easeInQuart);
		iTween.MoveAdd(this.gameObject, args5);
	}


	public void Enable()
	{
		this.gameObject.SetActive(true);
		m_Enable = true;
	}

	private void Disable()
	{
		m_Enable = false;
		this.gameObject.SetActive(false);
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
