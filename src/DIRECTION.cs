/// <summary>
/// The eight directions around a tile, in reading order.
/// </summary>
public static class DIRECTION
{
	public const int LEFTTOP = 0;
	public const int UP = 1;
	public const int RIGHTTOP = 2;
	public const int LEFT = 3;
	public const int RIGHT = 4;
	public const int LEFTDOWN = 5;
	public const int DOWN = 6;
	public const int RIGHTDOWN = 7;
}
