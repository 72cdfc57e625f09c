/// <summary>
/// Integer map coordinate pair compared by value: == is true when both coordinates match, != when
/// either one differs.
/// </summary>
public struct XY_INT_POSITION
{
	public int nX;
	public int nY;
	
	public XY_INT_POSITION(int _nX, int _nY)
	{
		nX = _nX;
		nY = _nY;
	}
	public static bool operator == (XY_INT_POSITION a, XY_INT_POSITION b)
	{
		if (a.nX == b.nX && a.nY == b.nY)
		{
			return true;
		}
		return false;
	}
	public static bool operator != (XY_INT_POSITION a, XY_INT_POSITION b)
	{
		if (a.nX != b.nX || a.nY != b.nY)
		{
			return true;
		}
		return false;
	}	
}
