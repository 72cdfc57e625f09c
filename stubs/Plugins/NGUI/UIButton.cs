// Stand-in for NGUI's UIButton.
public class UIButton : UIButtonColor
{
}
