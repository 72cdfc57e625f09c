/*
 * Animates an NGUI panel in and out with iTween value tweens. The tweens call back into this class
 * by method name (changeAlpha, MoveAction, ScaleAction and their InBring variants), so renaming
 * those methods silently stops the animation. init records the rest position and scale and hides
 * the panel. BringIn then runs BringInProcess, which puts the panel in its start pose with
 * ResetPos, tweens it to rest and calls BringEnd to start idle loops or an automatic exit. Dismiss
 * runs DismissProcess, which fades the panel out, reverses the motion and ends in Disable.
 * m_SaveLocalPos, m_CurLocalPos, m_TargetPos and alpha are shared between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum enum_OpenClosePanelMode
{
	Tween=0,
	Instantiate=1,
}

/// <summary>
/// One component drives one panel. m_CurAction picks the intro and exit style, and m_InBringAction
/// picks a separate bounce that BringInAction plays and DismissInAction undoes.
/// </summary>
public class NGUI_MyPanelManager : MonoBehaviour
{
	/// <summary>
	/// When true, init calls BringIn, so the panel animates in as soon as Start runs.
	/// </summary>
	public bool m_PlayOnStart=false;
	public bool m_isDragActionPanel=false;
	float m_OldAlpha=0f;
	public bool m_StartParentAlpha=false;
	public bool m_AutoStartParentBringIn=false;
	public bool m_AutoStartParentBringInEnd=false;
	/// <summary>
	/// Seconds BringInProcess waits before doing anything, including init and ResetPos.
	/// </summary>
	public float m_StartDelay=0f;
	[HideInInspector]
	public bool m_isOpen=false;
	float m_time=0f;
	public UIPanel m_UIPanel;
	public enum_Actions m_CurAction=enum_Actions.DisableAlpha;
	public enum_InBring_Actions m_InBringAction=enum_InBring_Actions.None;
	public float m_BringInActionStartDelay=0f;
	public bool m_Blink=false;
	public bool m_BlickScaleExplo=false;
	public float m_BlinkingTime=0.25f;
	public float m_BlinkingDelayTime=0.25f;
	public float m_BlinkingMinAlpha=0.25f;
	public float m_ExploTime=0.75f;
	public float m_ExploSize=3f;

	public float m_InBring_MoveLength=2f;

	public float appearSpeed = 10f;

	/// <summary>
	/// Last local position written by MoveAction or MoveActionInBring. Intro and exit move tweens
	/// read it as their "from" value, so ResetPos must refresh it before the intro builds its
	/// tweens.
	/// </summary>
	Vector3 m_CurLocalPos=Vector3.zero;
	/// <summary>
	/// Off-screen coordinate on the action's axis, computed by ResetPos. The intro starts from here
	/// and DismissProcess moves the panel back to it.
	/// </summary>
	float m_TargetPos=0f;
	/// <summary>
	/// Used only by the two CenterSlow actions: the far-side x where the slide ends, mirrored from
	/// the start side.
	/// </summary>
	float m_EndPos=0f;

	[HideInInspector]
	public Camera uiCamera;

	Transform mTrans;

	float mTarget = 1f;
	float mCurrent = 1f;
	Vector3 mPos, mStartPos;
	/// <summary>
	/// Scale captured in init. ScaleAction and ScaleActionInBring multiply it, so a tween value of
	/// 1 means the original size.
	/// </summary>
	Vector3 m_StartLocalScale;
	Vector3 mSize;
	/// <summary>
	/// Rest local position captured in init. Every move tween goes to or from this anchor.
	/// </summary>
	Vector3 m_SaveLocalPos;
	NGUI_MyPanelManager m_ParentActionPanel;
	public float m_ApearOffsetX=0f;
	public float m_ApearOffsetY=0f;

	/// <summary>
	/// Current opacity, written by changeAlpha. Update clamps this field to 0..1 each frame, but
	/// the value already passed to m_UIPanel is not clamped there.
	/// </summary>
	public float alpha=1f;
	private float Targetalpha=1f;
	private float mLastAlpha=1f;
	private int mLevel = 2;

	bool m_init=false;

	public bool m_GhostExplotion=false;
	public float m_AutoDismissTime=1f;

	/// <summary>
	/// World position captured in init. ScaleAction lerps toward it when m_TransformRoot is set.
	/// </summary>
	Vector3 m_TransformRootStartPos;
	Vector3 m_TransformRootLerpPos;
	/// <summary>
	/// When assigned, ScaleAction also slides the panel's world position from this transform's
	/// position toward the start position as the scale value grows.
	/// </summary>
	public Transform m_TransformRoot;
	public bool m_AutoDismiss=false;

	public Transform m_PanelRadioBtnRoot;

	public float m_LeftRightTopBottomMoveSpeed=0.25f;

	public bool m_Rotation=false;
	public float m_RotationSpeed=2f;
	public float m_RotationDir=-360f;

	public bool m_PingPong=false;
	public float m_PingPongMoveRange=2f;
	public float m_PingPongMoveTime=2f;

	public bool m_HeartBeat=false;
	public float m_HeartBeatMaxScale=1.2f;
	public float m_HeartBeatTime=0.15f;
	/// <summary>
	/// Beats played since the last pause. HeartBeat resets it once it reaches m_HeartBeatCount.
	/// </summary>
	int m_HeartBeatCnt=0;
	public int m_HeartBeatCount=2;
	public float m_HeartBeatDelay=1f;

	public bool m_Dalang=false;
	/// <summary>
	/// Dalang uses this as an absolute z angle in degrees, not as a scale.
	/// </summary>
	public float m_DalangMaxScale=-10f;
	public float m_DalangTime=0.05f;
	int m_DalangCnt=0;
	public int m_DalangCount=3;
	public float m_DalangDelay=1f;

	/// <summary>
	/// Set false by BringIn and true by Disable, so callers can poll whether the exit has finished.
	/// </summary>
	public bool m_DismissComplete=false;
#region Awake_family
	/// <summary>
	/// BringInProcess and DismissProcess also call init, so a panel driven before Start still
	/// captures its rest pose. The m_init guard turns later calls into no-ops.
	/// </summary>
	void Start()
	{
		init();
	}

	/// <summary>
	/// Puts the panel in its pre-intro pose for m_CurAction. Moves go 1.55 screen sizes off-screen;
	/// for example, with a 1080-wide screen and rest x 0, Left gives m_TargetPos = -1674. Scale
	/// actions collapse to 0.001 or enlarge to 1.5. MoveAction and ScaleAction also update
	/// m_CurLocalPos and the scale that the intro tweens start from.
	/// </summary>
	void ResetPos()
	{
		switch(m_CurAction)
		{
			case enum_Actions.Left:
				m_TargetPos=m_SaveLocalPos.x-Screen.width*1.55f;
				MoveAction(m_TargetPos);
				break;
			case enum_Actions.Right:
				m_TargetPos=m_SaveLocalPos.x+Screen.width*1.55f;
				MoveAction(m_TargetPos);
				break;
			case enum_Actions.Top:
				m_TargetPos=m_SaveLocalPos.y+Screen.height*1.55f;
				MoveAction(m_TargetPos);
				break;
			case enum_Actions.Bottom:
				m_TargetPos=m_SaveLocalPos.y-Screen.height*1.55f;
				MoveAction(m_TargetPos);
				break;
			case enum_Actions.X:
			case enum_Actions.Y:
			case enum_Actions.XY:
				ScaleAction(0.001f);
				break;
			case enum_Actions.XYInverse:
				ScaleAction(1.5f);
				break;
			case enum_Actions.XYExplo:
				ScaleAction(1f);
				break;
			case enum_Actions.LeftToRightCenterSlow:
				m_TargetPos=m_SaveLocalPos.x-Screen.width*1.4f;
				m_EndPos=m_SaveLocalPos.x+Screen.width*1.4f;
				MoveAction(m_TargetPos);
				break;
			case enum_Actions.RightToLeftCenterSlow:
				m_TargetPos=m_SaveLocalPos.x+Screen.width*1.4f;
				m_EndPos=m_SaveLocalPos.x-Screen.width*1.4f;
				MoveAction(m_TargetPos);
				break;
		}
	}

	void init()
	{
		if(m_init)
			return;
		m_init=true;
		// This is a world position, not a local one, because ScaleAction writes mTrans.position
		// when lerping with m_TransformRoot.
		m_TransformRootStartPos=gameObject.transform.position;
		m_UIPanel=GetComponent<UIPanel>();
		// The panel starts fully transparent so nothing shows before the intro fades it in.
		alpha=0f;
		if(m_UIPanel)
			m_UIPanel.alpha=0f;
		mTrans = transform;
		mPos = mTrans.localPosition;
		mStartPos = mPos;
		m_StartLocalScale=mTrans.localScale;
		// Captured before ResetPos moves the panel. Reversing the order would save the off-screen
		// position as the rest pose.
		m_SaveLocalPos=mTrans.localPosition;
		
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		ResetPos();
		UpdateAlpha();

		if(m_PlayOnStart)
			BringIn();
	}

	/// <summary>
	/// Does nothing until init has run. Afterwards it keeps alpha within 0..1 and runs UpdateAlpha
	/// only when the value changed since the last frame.
	/// </summary>
	void Update()
	{
		if(m_init==false) return;
		
		alpha = Mathf.Clamp01(alpha);
		
		if(mLastAlpha != alpha)
		{
			m_OldAlpha=alpha;
			mLastAlpha = alpha;
			UpdateAlpha();
		}
	}
#endregion

#region Action_Family

#region HeartBeat
	/// <summary>
	/// Two-state loop driven by iTween's onComplete: "0" grows the object to m_HeartBeatMaxScale
	/// and "1" returns it to 1 and counts a beat. With m_HeartBeatCount 2 the counter goes 0, 1, 2,
	/// so two beats play back to back. The third grow sees 2 &gt;= 2, resets the counter and waits
	/// m_HeartBeatDelay first. Any other string does nothing.
	/// </summary>
	public void HeartBeat(string _State)
	{
		Hashtable ht = new Hashtable();
		switch(_State)
		{
			case "0":
				// An absolute scale, so this ignores m_StartLocalScale. State "1" likewise returns
				// to exactly (1,1,1).
				ht.Add("scale", new Vector3(m_HeartBeatMaxScale,m_HeartBeatMaxScale,m_HeartBeatMaxScale));
				ht.Add("time", m_HeartBeatTime);
				if(m_HeartBeatCnt>=m_HeartBeatCount)
				{
					m_HeartBeatCnt=0;
					ht.Add("delay", m_HeartBeatDelay);
				}
				ht.Add("onComplete", "HeartBeat");
				ht.Add("onCompleteParams", "1");
				ht.Add("easetype", iTween.EaseType.linear);
				iTween.ScaleTo(gameObject, ht);
				break;
			case "1":
				ht.Add("scale", new Vector3(1f,1f,1f));
				ht.Add("time", m_HeartBeatTime);
				ht.Add("delay", 0f);
				ht.Add("onComplete", "HeartBeat");
				ht.Add("onCompleteParams", "0");
				ht.Add("easetype", iTween.EaseType.linear);
				iTween.ScaleTo(gameObject, ht);
				m_HeartBeatCnt++;
				break;
		}
	}
#endregion

#region Dalang
	/// <summary>
	/// Same two-state loop as HeartBeat, but it rotates z to m_DalangMaxScale degrees and back to
	/// 0. A pause of m_DalangDelay comes after every m_DalangCount swings.
	/// </summary>
	public void Dalang(string _State)
	{
		Hashtable ht = new Hashtable();
		switch(_State)
		{
			case "0":
				ht.Add("z", m_DalangMaxScale);
				ht.Add("time", m_DalangTime);
				if(m_DalangCnt>=m_DalangCount)
				{
					m_DalangCnt=0;
					ht.Add("delay", m_DalangDelay);
				}
				ht.Add("onComplete", "Dalang");
				ht.Add("onCompleteParams", "1");
				ht.Add("easetype", iTween.EaseType.linear);
				iTween.RotateTo(gameObject, ht);
				break;
			case "1":
				ht.Add("z", 0f);
				ht.Add("time", m_DalangTime);
				ht.Add("delay", 0f);
				ht.Add("onComplete", "Dalang");
				ht.Add("onCompleteParams", "0");
				ht.Add("easetype", iTween.EaseType.linear);
				iTween.RotateTo(gameObject, ht);
				m_DalangCnt++;
				break;
		}
	}

#endregion

#region BringInEnd
	/// <summary>
	/// Runs when the intro's final tween completes and starts every idle effect whose flag is set.
	/// Several flags can be combined.
	/// </summary>
	void BringEnd()
	{
		if(m_AutoDismiss)
		{
			// With m_AutoDismiss set, DismissProcess waits m_AutoDismissTime first. If the action
			// below also calls Dismiss, the m_isOpen check drops the second exit.
			Dismiss();
		}
		if(m_Rotation)
		{
			Hashtable ht = new Hashtable();
			ht.Add("time", m_RotationSpeed);
			ht.Add("amount", new Vector3 (0,0,m_RotationDir));
			ht.Add("easetype", iTween.EaseType.linear);
			ht.Add("looptype", "loop");
			iTween.RotateAdd(gameObject, ht);
		}

		if(m_PingPong)
		{
			// Snaps to the rest position so the looping y offset is measured from it and not from
			// wherever the intro left the panel.
			gameObject.transform.localPosition=m_SaveLocalPos;
			Hashtable ht = new Hashtable();
			ht.Add("time", m_PingPongMoveTime);
			ht.Add("y", m_SaveLocalPos.y+m_PingPongMoveRange);
			ht.Add("easetype", iTween.EaseType.linear);
			ht.Add("looptype", "pingpong");
			ht.Add("islocal", true);
			iTween.MoveTo(gameObject, ht);
		}

		if(m_HeartBeat)
		{
			HeartBeat("0");
		}

		if(m_Dalang)
		{
			Dalang("0");
		}

		// Loops alpha from 1 down to m_BlinkingMinAlpha through changeAlpha. It ping-pongs, or
		// restarts from 1 in a loop when combined with the scale burst.
		if(m_Blink)
		{
			Hashtable ht = new Hashtable();
			ht.Add("from", 1f);
			ht.Add("to", m_BlinkingMinAlpha);
			ht.Add("time", m_BlinkingTime);
			ht.Add("delay", m_BlinkingDelayTime);
			ht.Add("onupdate", "changeAlpha");
			if(m_BlickScaleExplo)
			{
				ht.Add("easetype", iTween.EaseType.easeInCirc);
				ht.Add("looptype", "loop");
			}
			else
			{
				ht.Add("easetype", iTween.EaseType.easeInOutQuart);
				ht.Add("looptype", "pingpong");
			}
			iTween.ValueTo(gameObject, ht);

			// Runs alongside the blink, with the same time and delay, so scale and fade restart
			// together. ScaleAction's m_BlickScaleExplo branch scales both axes whatever
			// m_CurAction is.
			if(m_BlickScaleExplo)
			{
				Hashtable htScale = new Hashtable();
				htScale.Add("from", 1f);
				htScale.Add("to", m_ExploSize);
				htScale.Add("time", m_BlinkingTime);
				htScale.Add("delay", m_BlinkingDelayTime);
				htScale.Add("easetype", iTween.EaseType.easeInCirc);
				htScale.Add("onupdate", "ScaleAction");
				htScale.Add("looptype", "loop");
				iTween.ValueTo(gameObject, htScale);
			}
		}

		// These actions end off-screen or faded out, so their exit starts as soon as the intro
		// finishes.
		switch(m_CurAction)
		{
			case enum_Actions.XYExplo:
			case enum_Actions.LeftToRightCenterSlow:
			case enum_Actions.RightToLeftCenterSlow:
				Dismiss();
				break;
		}
	}
#endregion

	/// <summary>
	/// In each case only one tween carries oncomplete BringEnd. The other tweens in that case have
	/// the same duration or end earlier, so BringEnd fires after the whole intro.
	/// </summary>
	IEnumerator BringInProcess()
	{
		yield return new WaitForSeconds (m_StartDelay);
		// Runs after the delay, so a panel started before Start still records its rest pose before
		// ResetPos moves it.
		init();
		m_isOpen=true;
			
		// Must run before the switch because the move tweens read m_CurLocalPos, which ResetPos
		// has just set to the off-screen point.
		ResetPos();

		switch (m_CurAction)
		{
			case enum_Actions.DisableAlpha:
			{
				Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 1f);
					ht.Add("time", 0.1f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "changeAlpha");
					ht.Add("oncomplete", "BringEnd");
					ht.Add("onCompleteTarget", gameObject);
				iTween.ValueTo(gameObject, ht);
				break;
			}

			case enum_Actions.Alpha:
			{
				Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 1f);
					ht.Add("time", 1.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "changeAlpha");
					ht.Add("oncomplete", "BringEnd");
					ht.Add("onCompleteTarget", gameObject);
				iTween.ValueTo(gameObject, ht);
				break;
			}

			case enum_Actions.Left:
			case enum_Actions.Right:
			{
				{
					// Slides x from the off-screen point to rest. It shares
					// m_LeftRightTopBottomMoveSpeed with the alpha tween so that BringEnd fires
					// when the slide lands.
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.x);
					ht.Add("to", m_SaveLocalPos.x);
					ht.Add("time", m_LeftRightTopBottomMoveSpeed);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}

				{
					Hashtable ht = new Hashtable();
						ht.Add("from", alpha);
						ht.Add("to", 1f);
						ht.Add("time", m_LeftRightTopBottomMoveSpeed);
						ht.Add("easetype", iTween.EaseType.easeInOutQuart);
						ht.Add("onupdate", "changeAlpha");
						ht.Add("oncomplete", "BringEnd");
						ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}

				break;
			}

			case enum_Actions.Top:
			case enum_Actions.Bottom:
			{
				{
					// Top and Bottom use a fixed 0.25 s intro, while their exit in DismissProcess
					// uses m_LeftRightTopBottomMoveSpeed.
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.y);
					ht.Add("to", m_SaveLocalPos.y);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}

				{
					Hashtable ht = new Hashtable();
						ht.Add("from", alpha);
						ht.Add("to", 1f);
						ht.Add("time", 0.25f);
						ht.Add("easetype", iTween.EaseType.easeInOutQuart);
						ht.Add("onupdate", "changeAlpha");
						ht.Add("oncomplete", "BringEnd");
						ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
				break;
			}
			
			case enum_Actions.X:
			case enum_Actions.Y:
			case enum_Actions.XY:
			{
				{
					// Grows from 0.01 rather than from the 0.001 set by ResetPos, so the first
					// frame jumps slightly.
					Hashtable ht = new Hashtable();
					ht.Add("from", 0.01f);
					ht.Add("to", 1f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
						ht.Add("from", alpha);
						ht.Add("to", 1f);
						ht.Add("time", 0.25f);
						// easeOutBack overshoots, so alpha passes above 1 before settling at 1.
						ht.Add("easetype", iTween.EaseType.easeOutBack);
						ht.Add("onupdate", "changeAlpha");
						ht.Add("oncomplete", "BringEnd");
						ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
			break;
			}

			case enum_Actions.XYInverse:
			{
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1.5f);
					ht.Add("to", 1f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInCirc);
					ht.Add("onupdate", "ScaleAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
						ht.Add("from", 0f);
						ht.Add("to", 1f);
						ht.Add("time", 0.25f);
						ht.Add("easetype", iTween.EaseType.linear);
						ht.Add("onupdate", "changeAlpha");
						ht.Add("oncomplete", "BringEnd");
						ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
			break;
			}

			case enum_Actions.XYExplo:
			{
				{
					// Shows the panel at once, fades it to 0 after 0.1 s while it grows to
					// m_ExploSize, and then BringEnd dismisses it. Both alpha tweens write through
					// changeAlpha.
					Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 1f);
					ht.Add("time", 0f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "changeAlpha");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 0f);
					ht.Add("delay", 0.1f);
					ht.Add("time", m_ExploTime);
					ht.Add("onupdate", "changeAlpha");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", m_ExploSize);
					ht.Add("time", m_ExploTime);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleAction");
					ht.Add("oncomplete", "BringEnd");
					ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
			break;
			}

			case enum_Actions.LeftToRightCenterSlow:
			{
				{
					// A zero-time tween that just makes the panel fully opaque for the slide.
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 1f);
					ht.Add("time", 0f);
					ht.Add("easetype", iTween.EaseType.easeOutQuart);
					ht.Add("onupdate", "changeAlpha");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					// Hand-chained timeline: 0 to 0.6 s fast approach to rest-50, 0.6 to 3.6 s
					// slow drift to rest+50, 3.6 to 4.6 s exit to m_EndPos. Each delay equals the
					// sum of the earlier times, so changing one time means shifting the later
					// delays.
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.x);
					ht.Add("to", m_SaveLocalPos.x-50f);
					ht.Add("delay", 0f);
					ht.Add("time", 0.6f);
					ht.Add("easetype", iTween.EaseType.easeInCirc);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.x-50f);
					ht.Add("to", m_SaveLocalPos.x+50f);
					ht.Add("delay", 0.6f);
					ht.Add("time", 3f);
					ht.Add("easetype", iTween.EaseType.linear);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.x+50f);
					ht.Add("to", m_EndPos);
					ht.Add("delay", 3.6f);
					ht.Add("time", 1f);
					ht.Add("easetype", iTween.EaseType.easeOutCirc);
					ht.Add("onupdate", "MoveAction");
					ht.Add("oncomplete", "BringEnd");
					ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
			break;
			}

			case enum_Actions.RightToLeftCenterSlow:
			{
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 1f);
					ht.Add("time", 0f);
					ht.Add("easetype", iTween.EaseType.easeOutQuart);
					ht.Add("onupdate", "changeAlpha");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.x);
					ht.Add("to", m_SaveLocalPos.x+50f);
					ht.Add("delay", 0f);
					ht.Add("time", 0.6f);
					ht.Add("easetype", iTween.EaseType.easeInCirc);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.x+50f);
					ht.Add("to", m_SaveLocalPos.x-50f);
					ht.Add("delay", 0.6f);
					ht.Add("time", 3f);
					ht.Add("easetype", iTween.EaseType.linear);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.x-50f);
					ht.Add("to", m_EndPos);
					ht.Add("delay", 3.6f);
					ht.Add("time", 1f);
					ht.Add("easetype", iTween.EaseType.easeOutCirc);
					ht.Add("onupdate", "MoveAction");
					ht.Add("oncomplete", "BringEnd");
					ht.Add("onCompleteTarget", gameObject);
					iTween.ValueTo(gameObject, ht);
				}
			break;
			}
		}
	}
#endregion

#region Bring_In_Action
	/// <summary>
	/// After m_BringInActionStartDelay, bounces y from rest by ±m_InBring_MoveLength with an
	/// elastic ease and grows x and y to 1.2 times the start scale. It is independent of BringIn
	/// and leaves the panel in the offset pose.
	/// </summary>
	IEnumerator BringInActionProcess()
	{
		yield return new WaitForSeconds (m_BringInActionStartDelay);	
		switch(m_InBringAction)
		{
			case enum_InBring_Actions.None:
			{
				break;
			}

			case enum_InBring_Actions.Up:
			{
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.y);
					ht.Add("to", m_SaveLocalPos.y + m_InBring_MoveLength);
					ht.Add("time", 0.5f);
					ht.Add("easetype", iTween.EaseType.easeOutElastic);
					ht.Add("onupdate", "MoveActionInBring");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 1.2f);
					ht.Add("time", 0.5f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleActionInBring");
					iTween.ValueTo(gameObject, ht);
				}

				break;
			}

			case enum_InBring_Actions.Down:
			{
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.y);
					ht.Add("to", m_SaveLocalPos.y - m_InBring_MoveLength);
					ht.Add("time", 0.5f);
					ht.Add("easetype", iTween.EaseType.easeOutElastic);
					ht.Add("onupdate", "MoveActionInBring");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 1.2f);
					ht.Add("time", 0.5f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleActionInBring");
					iTween.ValueTo(gameObject, ht);
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Must be called on an active object, because Unity cannot start a coroutine on an inactive
	/// GameObject.
	/// </summary>
	public void BringInAction()
	{
		StartCoroutine(BringInActionProcess());
	}
#endregion

	/// <summary>
	/// Stops every running tween and coroutine on this object first, so loops or a pending auto
	/// dismiss from an earlier opening cannot fight the new intro.
	/// </summary>
	public void BringIn()
	{
		iTween.Stop(gameObject);
		StopAllCoroutines();
		if(gameObject.activeSelf==false)
			gameObject.SetActive(true);

		m_DismissComplete=false;

		StartCoroutine(BringInProcess());
	}

	/// <summary>
	/// Destroying every iTween component also ends looping tweens such as rotation, ping-pong and
	/// blink. The GameObject itself stays active.
	/// </summary>
	public void Disable()
	{
		iTween[] tweens= GetComponents<iTween> ();
		for(int i=0,max=tweens.Length;i<max;i++)
		{
			Destroy(tweens[i]);
		}
		m_DismissComplete=true;
	}

	/// <summary>
	/// Reverses BringInActionProcess over 0.25 s, from the offset and 1.2 scale back to rest and 1.
	/// It assumes the bounce has already reached its offset.
	/// </summary>
	public void DismissInAction()
	{
		switch(m_InBringAction)
		{
			case enum_InBring_Actions.None:
			{
			break;
			}
			
			case enum_InBring_Actions.Up:
			{
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.y + m_InBring_MoveLength);
					ht.Add("to", m_SaveLocalPos.y);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveActionInBring");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1.2f);
					ht.Add("to", 1f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleActionInBring");
					iTween.ValueTo(gameObject, ht);
				}

				break;
			}
			
			case enum_InBring_Actions.Down:
			{
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_SaveLocalPos.y - m_InBring_MoveLength);
					ht.Add("to", m_SaveLocalPos.y);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveActionInBring");
					iTween.ValueTo(gameObject, ht);
				}
				
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1.2f);
					ht.Add("to", 1f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleActionInBring");
					iTween.ValueTo(gameObject, ht);
				}

				break;
			}
		}
	}

	/// <summary>
	/// The activeSelf check is there because coroutines cannot start on an inactive GameObject; an
	/// inactive panel is simply left alone.
	/// </summary>
	public void Dismiss()
	{
		if(gameObject.activeSelf)
		{
			StartCoroutine(DismissProcess());
		}
	}

	/// <summary>
	/// init runs first so that a panel dismissed before Start still has its cached transform and
	/// rest pose.
	/// </summary>
	IEnumerator DismissProcess()
	{
		init();
		
		if(m_AutoDismiss)
		{
			yield return new WaitForSeconds (m_AutoDismissTime);
		}
		
		// Checked after the auto-dismiss wait, so a BringIn or another Dismiss during that wait
		// decides whether this exit still runs.
		if(m_isOpen==false)
			yield break;
		m_isOpen=false;

		// Fade-out for every action. DisableAlpha is instant, Alpha takes 1.25 s and the rest take
		// 0.25 s. The fade's completion calls Disable, which destroys all tweens on the object.
		switch (m_CurAction)
		{
			case enum_Actions.DisableAlpha:
			{
				Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 0f);
					ht.Add("delay", 0f);
					ht.Add("time", 0f);
					ht.Add("oncomplete", "Disable");
					ht.Add("onCompleteTarget", gameObject);
					ht.Add("onupdate", "changeAlpha");
				iTween.ValueTo(gameObject, ht);
				break;
			}
			
			case enum_Actions.Alpha:
			{
				Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 0f);
					ht.Add("time", 1.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "changeAlpha");
					ht.Add("oncomplete", "Disable");
					ht.Add("onCompleteTarget", gameObject);
				iTween.ValueTo(gameObject, ht);
				break;
			}
			
			default:
			{
				Hashtable ht = new Hashtable();
					ht.Add("from", alpha);
					ht.Add("to", 0f);
					ht.Add("delay", 0f);
					ht.Add("time", 0.25f);
					ht.Add("oncomplete", "Disable");
					ht.Add("onCompleteTarget", gameObject);
					ht.Add("onupdate", "changeAlpha");
				iTween.ValueTo(gameObject, ht);
				break;
			}
		}

		// Motion for the exit runs in parallel with the fade. Actions with no case here, including
		// the CenterSlow pair, only fade.
		switch (m_CurAction)
		{
			case enum_Actions.Alpha:
			{
				break;
			}

			case enum_Actions.Left:
			case enum_Actions.Right:
			{
				{
					// Slides from the current x back to the off-screen m_TargetPos. Disable fires
					// at the end of the 0.25 s fade and removes every tween, including this move.
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.x);
					ht.Add("to", m_TargetPos);
					ht.Add("time", m_LeftRightTopBottomMoveSpeed);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				break;
			}
			
			case enum_Actions.Top:
			case enum_Actions.Bottom:
			{
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", m_CurLocalPos.y);
					ht.Add("to", m_TargetPos);
					ht.Add("time", m_LeftRightTopBottomMoveSpeed);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "MoveAction");
					iTween.ValueTo(gameObject, ht);
				}
				break;
			}

			case enum_Actions.X:
			case enum_Actions.Y:
			case enum_Actions.XY:
			{
				{
					// Shrinks from full size to 0.001 of the start scale. XYInverse shrinks as
					// well instead of growing back to 1.5.
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 0.001f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleAction");
					iTween.ValueTo(gameObject, ht);
				}
				break;
			}

			case enum_Actions.XYInverse:
			{
				{
					Hashtable ht = new Hashtable();
					ht.Add("from", 1f);
					ht.Add("to", 0.001f);
					ht.Add("time", 0.25f);
					ht.Add("easetype", iTween.EaseType.easeInOutQuart);
					ht.Add("onupdate", "ScaleAction");
					iTween.ValueTo(gameObject, ht);
				}
				break;
			}

			case enum_Actions.XYExplo:
			{
				break;
			}
		}
	}

#region _alpha_Func
	/// <summary>
	/// Writes only the axis that m_CurAction moves along; for other actions the position is
	/// rewritten unchanged. It then records the result in m_CurLocalPos for the next tween's start.
	/// </summary>
	void MoveAction(float newPosValue)
	{
		Vector3 localPos = mTrans.localPosition;
		
		switch(m_CurAction)
		{
			case enum_Actions.Left:
			case enum_Actions.Right:
			case enum_Actions.LeftToRightCenterSlow:
			case enum_Actions.RightToLeftCenterSlow:
			{
				localPos.x = newPosValue;
				break;
			}
			case enum_Actions.Top:
			case enum_Actions.Bottom:
			{
				localPos.y = newPosValue;
				break;
			}
		}
		
		mTrans.localPosition = localPos;

		m_CurLocalPos=mTrans.localPosition;
	}

	/// <summary>
	/// Moves y for the Up and Down bounce and also updates m_CurLocalPos, which the next main intro
	/// or exit move starts from.
	/// </summary>
	void MoveActionInBring (float newPosValue)
	{
		Vector3 localPos = mTrans.localPosition;
		
		switch(m_InBringAction)
		{
			case enum_InBring_Actions.Up:
			case enum_InBring_Actions.Down:
			{
				localPos.y = newPosValue;
				break;
			}
		}
		
		mTrans.localPosition = localPos;
		
		m_CurLocalPos=mTrans.localPosition;
	}

	/// <summary>
	/// Sets x and y to the tween value times the start scale and leaves z unchanged.
	/// </summary>
	void ScaleActionInBring (float newScaleValue)
	{
		Vector3 v = mTrans.localScale;
		
		switch(m_InBringAction)
		{
			case enum_InBring_Actions.Up:
			case enum_InBring_Actions.Down:
			{
				v.x = newScaleValue*m_StartLocalScale.x;
				v.y = newScaleValue*m_StartLocalScale.y;
				break;
			}
		}
		
		mTrans.localScale = v;
	}

	/// <summary>
	/// Scales the axes that m_CurAction selects relative to m_StartLocalScale; for example, a value
	/// of 0.5 on XY halves x and y.
	/// </summary>
	void ScaleAction(float newScaleValue)
	{
		Vector3 v = mTrans.localScale;
		Vector3 localPos = mTrans.localPosition;
		
		switch(m_CurAction)
		{
			case enum_Actions.X:
			{
				v.x = newScaleValue * m_StartLocalScale.x;
				break;
			}
			case enum_Actions.Y:
			{
				v.y = newScaleValue * m_StartLocalScale.y;
				break;
			}
			case enum_Actions.XY:
			case enum_Actions.XYInverse:
			case enum_Actions.XYExplo:
			{
				v.x = newScaleValue * m_StartLocalScale.x;
				v.y = newScaleValue * m_StartLocalScale.y;
			break;
			}
		}

		// During the blink burst both axes scale whatever m_CurAction is.
		if(m_BlickScaleExplo)
		{
			v.x = newScaleValue * m_StartLocalScale.x;
			v.y = newScaleValue * m_StartLocalScale.y;
		}
		
		mTrans.localScale = v;

		// Vector3.Lerp clamps its factor to 0..1. A value of 0 puts the panel on m_TransformRoot,
		// 0.5 halfway and 1 or more at the start position, so the panel appears to grow out of the
		// root.
		if(m_TransformRoot)
		{
			m_TransformRootLerpPos=Vector3.Lerp(m_TransformRoot.position, m_TransformRootStartPos, newScaleValue);
			// Snaps exactly to the start position near the end of the tween, so rounding does not
			// leave the panel slightly off.
			if(newScaleValue>0.999)
				m_TransformRootLerpPos=m_TransformRootStartPos;
			mTrans.position=m_TransformRootLerpPos;
		}
	}

	void ScaleEnd()
	{
		mTrans.localScale=Vector3.one;
		print("ScaleEnd 2");
	}
	
	/// <summary>
	/// Every alpha tween calls this by name each frame. It keeps the alpha field and the UIPanel in
	/// step.
	/// </summary>
	void changeAlpha(float newAlphaValue)
	{
		alpha=newAlphaValue;
		if(m_UIPanel)
			m_UIPanel.alpha=newAlphaValue;
	}

	public void UpdateAlphaList()
	{
	}

	public void UpdateAlpha()
	{
	}


#endregion
}
