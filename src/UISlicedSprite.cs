using System;
using UnityEngine;

/// <summary>
/// Sliced sprite has the corners that don't stretch, the rest of the sprite does.
/// </summary>

[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Always reports Sliced, whatever type the base sprite was given.
	/// </summary>
	override public Type type { get { return Type.Sliced; } }
}
