using UnityEngine;

/// <summary>
/// One side of the talk window: the speaker's face root, name frame, name and speech. The talk
/// window shows only the side that speaks.
/// </summary>
public class TalkWindowRightFace : MonoBehaviour
{
	public GameObject m_FaceSpriteRoot;
	public GameObject m_CharNameFrameObj;
	public UILabel m_CharName;
	public UILabel m_Speech;

	public void ShowWindow(bool _isShow)
	{
		gameObject.SetActive(_isShow);
	}
}
