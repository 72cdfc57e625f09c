/*
 * Animates a pooled drop from a defeated enemy: SetDropItem places it, resets its motion state and
 * sets sprite, size and lifetime by DropItemType, then Update runs the phases. It waits out
 * m_DelayTime, bounces the sprite under a simple force model until m_LifeTime runs out, then
 * tweens the sprite to the gold or quest UI. The tween's completion handler adds gold where some
 * was set and calls Disable.
 */
using System.Collections;
using UnityEngine;

public class EnemyDieDropItem : MonoBehaviour
{

	public UISprite m_DropItemSprite;
	public UISpriteAnimation2 m_CoinAnimation; 
	public bool m_Enable;

	private Vector3 m_vTotalForce;

	public Vector3 m_vUpForce = new Vector3(0, 3f, 0);
	public float m_DelayTime = 1.0f;
	public float m_LifeTime = 5.0f; 
	public Vector3 m_vGavity = new Vector3(0, -1f, 0);
	public float m_GroundPos = -100;

	/// <summary>
	/// Copies of the Inspector values taken in Awake; Reset restores them each time the item is
	/// reused.
	/// </summary>
	private float m_Default_DelayTime;
	private float m_Default_LifeTime;
	private Vector3 m_Default_vUpForce;

	private DropItemType m_DropItemType;

	private int m_iGold = 0;

	/// <summary>
	/// Keeps the sprite hidden through the delay; Update shows it on the first bounce frame.
	/// </summary>
	private bool m_SetActiveOnce = true; 

	/// <summary>
	/// Set once the fly-to-UI tween starts, so Update stops and no second tween is launched.
	/// </summary>
	bool m_CoinMove = false;

	void Awake()
	{
		m_Default_vUpForce = m_vUpForce;
		m_Default_DelayTime = m_DelayTime;
		m_Default_LifeTime = m_LifeTime; 
	}

	public void Enable()
	{
		this.gameObject.SetActive(true);
		m_Enable = true;

		// Clears per-use state; m_iGold stays zero unless SetDropItem receives a GOLD drop.
		m_CoinMove = false;
		m_iGold = 0;
	}

	public void Disable()
	{
		this.gameObject.SetActive(false);
		m_Enable = false;
	}

	void Reset()
	{
		m_DropItemSprite.gameObject.SetActive(false);
		m_DropItemSprite.transform.localPosition = Vector3.zero;
		m_vUpForce = m_Default_vUpForce;
		m_vTotalForce = Vector3.zero;
		m_DelayTime = m_Default_DelayTime;
		m_LifeTime = m_Default_LifeTime;
		m_SetActiveOnce = true; 
	}

	/// <param name="_DropItemType">떨어지는 아이템의 종류</param>
	/// <param name="_Value">종류에 따른 값</param>
	/// <param name="_Position">생기는 위치</param>
	/// <param name="_MonsterUniqueIndex">보스 몬스터의 보상인 경우만 필요</param>
	public void SetDropItem(DropItemType _DropItemType, int _Value, Vector3 _Position, long _MonsterUniqueIndex = -1)
	{
		// -1 means no boss, so the given position is used; otherwise the drop starts at the boss
		// object's position and flags it, and if no object matches, the position is left as it
		// was.
		if (_MonsterUniqueIndex == -1)
		{
			this.transform.localPosition = _Position;
		}
		else
		{
			InMapObject pObj = Main.m_Stage.FindObj_UniqueIndex(_MonsterUniqueIndex);
			if (pObj != null)
			{
				pObj.m_ReceiveBossRewardItem = true;
				this.transform.localPosition = pObj.gameObject.transform.localPosition;
			}
		}

		// Reset runs after positioning and before the type switch, which then overrides the
		// lifetime it restored.
		Reset();

		m_DropItemType = _DropItemType;

		switch (m_DropItemType)
		{
			case DropItemType.GOLD:
				m_CoinAnimation.enabled = true;
				m_DropItemSprite.SetDimensions(60, 60);
				m_LifeTime = 2.0f;
				m_iGold = _Value;
				break;
			case DropItemType.ITEM:
				m_CoinAnimation.enabled = false;
				m_DropItemSprite.SetDimensions(90, 90);
				m_LifeTime = 5.0f;
				// _Value : ID Index
				m_DropItemSprite.spriteName = string.Format("item_{0:00}", _Value);
				break;
			case DropItemType.WEAPON:
				{
					WeaponTable pWPT = Main.m_GameTableManager.Find_WPT_Table(_Value);
					if (pWPT != null)
					{
						m_DropItemSprite.spriteName = string.Format("{0}", pWPT.weapon_file_name);
					}
				}
				m_CoinAnimation.enabled = false;
				m_DropItemSprite.SetDimensions(90, 90);
				m_LifeTime = 5.0f;
				break;
		}
	}

	private void MoveCoinToGoldUI()
	{
		Vector3 vGoldUI = Main.m_UserData.m_InGameGoldController.GetValueUIPos();

		Hashtable args2 = new Hashtable();
		args2.Add("position", vGoldUI);
		args2.Add("easetype", iTween.EaseType.easeInQuart);
		args2.Add("time", 0.5f);
		args2.Add("delay", 0.0f);
		args2.Add("islocal", false);
		args2.Add("onComplete", "MoveCoinToGoldUIEndEvent");
		args2.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(m_DropItemSprite.gameObject, args2);
	}


	private void MoveCoinToQuestUI()
	{
		GameObject Target = NGUI_IDManager.FindInID<Transform>(1510).gameObject;
		Vector3 vQuestUI = Target.transform.position;

		Hashtable args2 = new Hashtable();
		args2.Add("position", vQuestUI);
		args2.Add("easetype", iTween.EaseType.easeInQuart);
		args2.Add("time", 0.5f);
		args2.Add("delay", 0.0f);
		args2.Add("islocal", false);
		args2.Add("onComplete", "MoveCoinToQuestUIEndEvent");
		args2.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(m_DropItemSprite.gameObject, args2);
	}

	private void MoveCoinToGoldUIEndEvent()
	{
		if (m_iGold != 0)
		{
			Main.m_UserData.AddImageGold(m_iGold);
		}
		Disable();
	}

	private void MoveCoinToQuestUIEndEvent()
	{
		Disable();
	}

	void Update()
	{
		if (m_CoinMove)
		{
			return;
		}

		if (m_Enable == false)
		{
			return;
		}

		// With the field defaults, nothing moves for 1 s, then a GOLD drop bounces for 2 s before
		// flying to the gold UI.
		m_DelayTime -= Time.deltaTime;
		if (m_DelayTime > 0)
		{
			return;
		}

		m_LifeTime -= Time.deltaTime;
		if (m_LifeTime < 0)
		{
			// 이동 딤
			switch (m_DropItemType)
			{
				case DropItemType.GOLD:
					MoveCoinToGoldUI();
					break;
				case DropItemType.ITEM:
					MoveCoinToQuestUI();
					break;
				case DropItemType.WEAPON:
					MoveCoinToGoldUI();
					break;
			}
			m_CoinMove = true;
			return;
		}


		if (m_SetActiveOnce == true)
		{
			m_SetActiveOnce = false;
			m_DropItemSprite.gameObject.SetActive(true);
		}
		Vector3 vLocalPosition = m_DropItemSprite.transform.localPosition;
		// The upward push decays by 10 per second down to zero while gravity adds -1 each frame,
		// so the drop rises, then falls faster.
		m_vUpForce.y -= 10f * Time.deltaTime;
		if (m_vUpForce.y < 0)
		{
			m_vUpForce.y = 0;
		}
		m_vTotalForce = m_vTotalForce + m_vUpForce + m_vGavity;

		Vector3 vPos = new Vector3();
		vPos = m_DropItemSprite.transform.localPosition + m_vTotalForce;
		// Crossing m_GroundPos reverses and halves the velocity, giving a bounce that loses
		// energy.
		if (vPos.y < m_GroundPos)
		{
			m_vTotalForce *= -0.5f;
		}

		// Moves only while vertical speed exceeds 2, so it settles once the bounces get small.
		if (Mathf.Abs(m_vTotalForce.y) > 2)
		{
			m_DropItemSprite.transform.localPosition += m_vTotalForce;
		}
	}
}
