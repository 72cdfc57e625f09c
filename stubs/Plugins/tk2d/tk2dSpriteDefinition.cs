// Stand-in for 2D Toolkit's tk2dSpriteDefinition: a sprite is its name and an untrimmed bounds box.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;

	/// <summary>
	/// Centre, then size. There is no art, so every sprite has the same default size.
	/// </summary>
	public Vector3[] untrimmedBoundsData = { Vector3.zero, new Vector3(100f, 100f, 0f) };
}
