// Stand-in for NGUI's UIScrollBar.
public class UIScrollBar : UISlider
{
}
