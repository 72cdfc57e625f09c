// Stand-in for NGUI's UIBasicSprite: the base of UISprite and UITexture, with the sprite type.
public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	Type m_Type = Type.Simple;

	public virtual Type type
	{
		get { return m_Type; }
		set { m_Type = value; }
	}
}
