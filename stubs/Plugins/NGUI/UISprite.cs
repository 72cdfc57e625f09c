// Stand-in for NGUI's UISprite: a sprite is only its name.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
