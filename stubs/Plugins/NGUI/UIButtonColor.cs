// Stand-in for NGUI's UIButtonColor: keeps the button state; no colour tween.
public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public State state = State.Normal;

	public virtual void SetState(State newState, bool instant)
	{
		state = newState;
	}
}
