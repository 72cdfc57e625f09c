/// <summary>
/// Catmull-Rom spline; a Knot keeps its sub-knots.
/// </summary>
public class CatmullRomSpline
{
	public struct SubKnot
	{
	}
}
