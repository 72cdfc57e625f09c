/*
 * Plain fields describing one animation's naming, frame rate, looping, direction and depth.
 */
using UnityEngine;

public class AnimationInfo
{
	public string m_AniName;
	public int m_FrameRate;
	public string m_NamePreFix;	
	public bool m_Loop;
	public bool m_Reverse = false;
	public int m_Depth;
}
