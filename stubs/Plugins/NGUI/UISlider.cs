// Stand-in for NGUI's UISlider, with the NGUI 2.x name sliderValue.
public class UISlider : UIProgressBar
{
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
