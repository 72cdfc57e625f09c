// Stand-in for NGUI's UIPanel: keeps alpha, depth and render queue; draws nothing.
public class UIPanel : UIRect
{
	public int depth;
	public int startingRenderQueue = 3000;
	float m_Alpha = 1f;

	public override float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = value; }
	}
}
