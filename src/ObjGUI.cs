/*
 * Gives a GUI object iTween punch-scale effects and can remove its BoxCollider. A punch can start
 * on Start, on EnableiTween, or once through SetDisabled. PunchStopped relaunches it while
 * m_loopPunchForever is set, and DisableiTween stops every tween on the object.
 */
using UnityEngine;

public class ObjGUI : MonoBehaviour 
{
    public bool m_removeButtonCollision = false;
    public bool m_punchScaleLoopOnStart = false;
    public Vector3 m_hitPunchScale = new Vector3(.4f, .4f, .4f);
    public float m_hitPunchTransitionTime = 2.0f;

    public bool m_loopPunchForever = false;

    public string m_loopOption = "loop";

    private bool m_lateInit = true;
    void Start()
	{
        if (m_punchScaleLoopOnStart)
        {
            iTween.PunchScale(gameObject,
                iTween.Hash(
                    "name", "punch",
                    "amount", m_hitPunchScale,
                    "time", m_hitPunchTransitionTime,
                    "looptype", m_loopOption,
                    "oncomplete", "PunchStopped"
                )
            );
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        // Tries again each frame until a BoxCollider exists, then destroys it once.
        if (m_lateInit && m_removeButtonCollision)
        {
            if (GetComponent<BoxCollider>())
            {
                Destroy(GetComponent<BoxCollider>());
                m_lateInit = false;
            }
        }
    }
    /// <summary>
    /// Reached through the oncomplete name string. When m_loopPunchForever is false, the chain of
    /// punches ends here.
    /// </summary>
    private void PunchStopped()
    {
        if (m_loopPunchForever)
        {
            iTween.PunchScale(gameObject,
                iTween.Hash(
                    "name", "punch",
                    "amount", m_hitPunchScale,
                    "time", m_hitPunchTransitionTime,
                    "looptype", m_loopOption,
                    "oncomplete", "PunchStopped"
                )
            );
        }
    }
    public void SetDisabled(bool a_disabled, bool a_punchScale = false, bool a_punchPosition = false)
    {
        if (a_punchScale)
        {
            // A plain one-off punch with no completion callback, so it never starts the loop.
            iTween.PunchScale(gameObject, m_hitPunchScale, m_hitPunchTransitionTime);
        }
    }

    public void EnableiTween(bool a_loopPunchForever)
    {
        m_loopPunchForever = a_loopPunchForever;

        iTween.PunchScale(gameObject,
            iTween.Hash(
                "name", "punch",
                "amount", m_hitPunchScale,
                "time", m_hitPunchTransitionTime,
                "looptype", m_loopOption,
                "oncomplete", "PunchStopped"
            )
        );
    }

    public void DisableiTween()
    {
        iTween.Stop(gameObject);
    }
}
