/*
 * Aims a launcher by rotating it around z and fires BigArrow objects along its up axis. Holding
 * the fire button charges power, releasing launches an idle arrow, and a two-second reload blocks
 * firing until Update enables it again.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
	public Transform m_ArrowImgTr;

	public BigArrow[] m_Arrows;

	bool m_FireArrowEnable = false;
	float m_FireArrowInterval = 2.0f;
	float m_FireArrowLastTime = 0.0f;
	
	bool m_FireEnable = false;

	Vector3 m_CurDir = Vector3.zero;

	/// <summary>
	/// Start and both rotate buttons rebuild the rotation from this one angle, in 5-degree steps
	/// with no limit.
	/// </summary>
	float m_fCurRotz = -45.0f;
	void Start ()
	{
		m_fCurRotz = -45.0f;
		transform.rotation = Quaternion.Euler (0, 0, m_fCurRotz);
	}
	
	void SetDamageIngameObj()
	{

	}

	bool m_FireBtnPress = false;
	float m_fFirePower = 0.0f;
	public GameObject m_ReloadIcon;

	public UISlider m_ArrowPowerGauge = null;
	void FireArrowPress()
	{
		if (m_FireEnable) {
			m_FireBtnPress = true;
			print ( "press" );
		}
	}

	/// <summary>
	/// Launches the first arrow whose isEnable is false; if every arrow is in flight, the press is
	/// dropped but the charged power is kept.
	/// </summary>
	void FireArrowRelease()
	{
		if (m_FireEnable && m_FireBtnPress ) {
			m_FireBtnPress = false;
			for( int i = 0; i < m_Arrows.Length; i++ )
			{
				if( !m_Arrows[i].isEnable() )
				{
					m_Arrows[i].SetEnable( true );
					m_Arrows[i].SetDir( transform.up , m_fFirePower );

					m_ReloadIcon.SetActive(false);
					m_FireEnable = false;
					m_FireArrowLastTime = m_FireArrowInterval;

					m_fFirePower = 0.0f;
					m_ArrowPowerGauge.sliderValue = 0.0f;

					break;					
				}
			}	
		}			
	}

	public void ClickRotLeft()
	{
		m_fCurRotz += 5.0f;
		transform.rotation = Quaternion.Euler( 0 , 0 , m_fCurRotz );
	}

	public void ClickRotRight()
	{
		m_fCurRotz -= 5.0f;
		transform.rotation = Quaternion.Euler( 0 , 0 , m_fCurRotz );
	}

	// Update is called once per frame
	void Update ()
	{
		if (!m_FireEnable) {
			// The timer starts at 0 with firing off, so the first frame enables firing; after a
			// shot it counts down from 2 seconds.
			m_FireArrowLastTime -= Time.deltaTime;
			if( m_FireArrowLastTime < 0.0f )
			{
				m_FireEnable = true;
				m_ReloadIcon.SetActive(true);
			}
		}

		if (m_FireBtnPress) {
			// Power grows 500 per second up to 400, so a 0.5 s hold gives 250 and a gauge of
			// 0.625, and 0.8 s fills it.
			m_fFirePower += 500.0f * Time.deltaTime;
			if( m_fFirePower > 400.0f )
				m_fFirePower = 400.0f;
			m_ArrowPowerGauge.sliderValue = m_fFirePower / 400.0f;
		}	
	}
}
