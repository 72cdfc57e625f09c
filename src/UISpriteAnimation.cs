using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite Animation")]
public class CCharSpriteCollection
{
	public string m_ObjectName;
	public int m_ObjectType;
	public string m_AniName;
	public string m_NamePrefix;

	public List<string> mSpriteNames = new List<string>();
}

/// <summary>
/// MonoBehaviour that controls sprite animation. The control script should call Reset() in order to
/// start the animation over from the first frame.
/// </summary>

public class UISpriteAnimation : MonoBehaviour
{
	// tk2d
	public tk2dSprite mtkSprite;

	[HideInInspector][SerializeField] int mFPS = 30;
	[SerializeField][HideInInspector] string mPrefix = string.Empty;
	[HideInInspector][SerializeField] bool mLoop = true;

	public float mDelta = 0f;
	public int mIndex = 0;
	public bool m_LoopReverse = false;
	private bool m_InverseCnt = false;

	public CCharSpriteCollection m_pCurCharAniSet = null;
	private int m_RebuildCnt = 0;
	/// <summary>
	/// Static, so every instance shares it, and repeated calls add duplicate entries.
	/// </summary>
	public static List<CCharSpriteCollection> m_CharSpriteCollectionList = new List<CCharSpriteCollection>();

	public bool mActive = true;

	/// <summary>
	/// Number of frames in the current animation.
	/// </summary>

	public int frames { get { return m_pCurCharAniSet.mSpriteNames.Count; } }

	/// <summary>
	/// Animation framerate.
	/// </summary>

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	/// <summary>
	/// Sprite name prefix of this sprite animation, for example "idle".
	/// </summary>

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; } } }

	/// <summary>
	/// Whether the animation will loop when it reaches the end (or repeat from the end when played in reverse).
	/// </summary>

	public bool loop { get { return mLoop; } set { mLoop = value; } }

	/// <summary>
	/// Whether the animation is still playing.
	/// </summary>

	public bool isPlaying { get { return mActive; } }

	//====================================================================================================//

	public void AddCharSpriteAniSet(string _ObjType, int _Type, string _AniName, string _NamePrefix)
	{		
		CCharSpriteCollection tempCharSpriteCollection = new CCharSpriteCollection();
		tempCharSpriteCollection.m_ObjectName = _ObjType;
		tempCharSpriteCollection.m_ObjectType = _Type;
		tempCharSpriteCollection.m_AniName = _AniName;
		tempCharSpriteCollection.m_NamePrefix = _NamePrefix;
		// SpriteListSort reads this field, so it must be set before the Sort below.
		m_TempPrefix = _NamePrefix;

		if(mtkSprite == null)
			mtkSprite = GetComponent<tk2dSprite>();

		var spriteList = mtkSprite.Collection.spriteDefinitions;

		foreach(var sprite in spriteList)
		{
			var spriteName = sprite.name;

			// An empty name or prefix matches nothing; otherwise the name must share the prefix's
			// first character and contain the prefix anywhere.
			if(0 < spriteName.Length && 0 < _NamePrefix.Length && spriteName[0] == _NamePrefix[0] && spriteName.Contains(_NamePrefix))
			{
				tempCharSpriteCollection.mSpriteNames.Add(spriteName);
			}
		}

		tempCharSpriteCollection.mSpriteNames.Sort(SpriteListSort);

		m_CharSpriteCollectionList.Add(tempCharSpriteCollection);
	}
	string m_TempPrefix = string.Empty;

	int SpriteListSort(string a, string b)
	{
		int aNum, bNum;
		// Removes every occurrence of the prefix and parses the rest: with prefix "run", "run2"
		// precedes "run10"; if either fails, ordinal string order decides.
		bool aRslt = int.TryParse(a.Replace(m_TempPrefix, string.Empty), out aNum);
		bool bRslt = int.TryParse(b.Replace(m_TempPrefix, string.Empty), out bNum);

		if(aRslt && bRslt)
			return aNum - bNum;
		else
			return a.CompareTo(b);
	}

	/// <summary>
	/// Find a CCharSpriteCollection using info.
	/// </summary>
	public CCharSpriteCollection FindSpriteCollectionList(string _ObjName, int _Type, string _AniName, string _NamePrefix)
	{
		// Returns the first entry in insertion order whose four keys all match, or null.
		CCharSpriteCollection getCharAniSet = m_CharSpriteCollectionList.Find(pAniSet => pAniSet.m_ObjectName == _ObjName && pAniSet.m_ObjectType == _Type && pAniSet.m_AniName == _AniName && pAniSet.m_NamePrefix == _NamePrefix);
		if(getCharAniSet != null)
			return getCharAniSet;

		return null;
	}
	//====================================================================================================//

	void Update()
	{
		if(mtkSprite == null)
			mtkSprite = GetComponent<tk2dSprite>();

		// m_pCurCharAniSet must be assigned before Update runs; with fewer than two frames the
		// sprite stays unchanged.
		if (mActive && m_pCurCharAniSet.mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0)
		{
			mDelta += Time.deltaTime;

			float rate = 1f / mFPS;

			if (rate < mDelta)
			{
				// Advances at most one frame per Update and carries the surplus, e.g. at 30 FPS a
				// 0.05 s tick keeps about 0.0167 s.
				mDelta = (rate > 0f) ? mDelta - rate : 0f;

				if (m_InverseCnt)
				{
					// In back-and-forth play each end index is clamped and shown again, so end
					// frames hold for two steps.
					mIndex--;

					if (mIndex < 0)
					{
						// If the index is less than zero, we've looped
						mIndex = 0;
						mActive = loop;
						m_InverseCnt = !m_InverseCnt;
					}
				}
				else
				{
					mIndex++;
					
					if (mIndex >= m_pCurCharAniSet.mSpriteNames.Count)
					{
						if (m_LoopReverse == true)
						{
							mIndex = m_pCurCharAniSet.mSpriteNames.Count - 1;
							mActive = loop;
							m_InverseCnt = !m_InverseCnt;
						}
						else
						{
							// If the index is at the end, we need to check if we should loop.
							mIndex = 0;
							mActive = loop;
						}
					}
				}
				
				// When a non-looping run stops, the last shown frame stays even though mIndex was
				// reset.
				if (mActive)
				{
					mtkSprite.SetSprite(m_pCurCharAniSet.mSpriteNames[mIndex]);
				}
			}
		}
	}

	/// <summary>
	/// Reset the animation back to the first frame and continue playing, looping over again if previously set to looping.
	/// </summary>

	public void Reset()
	{
		if(mtkSprite == null)
			mtkSprite = GetComponent<tk2dSprite>();

		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		m_InverseCnt = false;
		
		if (m_pCurCharAniSet != null && m_pCurCharAniSet.mSpriteNames.Count > 0){
			mtkSprite.SetSprite(m_pCurCharAniSet.mSpriteNames[mIndex]);
		}
	}
}
