// Stand-in for 2D Toolkit's tk2dBaseSprite: keeps the sprite's name; draws nothing.
using System;
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	/// <summary>
	/// Holds no sprites until the host gives it some.
	/// </summary>
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	tk2dSpriteDefinition m_Current = new tk2dSpriteDefinition();

	/// <summary>
	/// A name the collection does not hold still becomes the current sprite, with the default bounds.
	/// </summary>
	public void SetSprite(string name)
	{
		m_Current = Array.Find(Collection.spriteDefinitions, def => def.name == name);
		if (m_Current == null) m_Current = new tk2dSpriteDefinition { name = name };
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return m_Current;
	}

	/// <summary>
	/// With no art there is no pixel size to match.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}
