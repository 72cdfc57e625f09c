// Stand-in for NGUI's UIWidget: keeps colour, depth and size; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public bool autoResizeBoxCollider = false;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>
	/// As NGUI's: a widget that resizes its box collider gives it the widget's size.
	/// </summary>
	void Start()
	{
		if (autoResizeBoxCollider && GetComponent<BoxCollider>() != null)
			GetComponent<BoxCollider>().size = new Vector3(width, height, 0f);
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// With no art there is no natural size to snap to.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
