// Stand-in for NGUI's UITexture: keeps the texture it is given.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
