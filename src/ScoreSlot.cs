using UnityEngine;

/// <summary>
/// One score row: rank, name, floor and play time, and a friend's face for the friend tab. The
/// face texture is added by ScoreWindow the first time the row shows a friend.
/// </summary>
public class ScoreSlot : MonoBehaviour
{
	[HideInInspector]
	public bool m_isUse;

	public UILabel m_RankNumLabel;
	public UILabel m_UserIDLabel;
	public UILabel m_FloorNumLabel;
	public UILabel m_PlayTimeLabel;

	public GameObject m_FriendFaceObj;
	[HideInInspector]
	public UITexture m_FriendFace;
}
