/*
 * Mutable pair of integer coordinates set together by the constructor.
 */
using UnityEngine;

public class Point2D
{
	public int _mX;
	public int _mY;

	public Point2D(int _X,int _Y)
	{
		_mX = _X;
		_mY = _Y;
	}
}
