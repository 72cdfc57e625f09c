/*
 * Stores tile data as 3x3 integer grids flattened into nine-element arrays. GRIDINFO keeps one
 * grid, can fill it with its center value, and can zero the cells on one edge or corner picked by
 * a direction. MobileShape holds four separate grids.
 */
using UnityEngine;

public class TileInfo
{
	public int m_TileSpriteIndex;
	public int m_TileRotIndex;
}
public class MobileShape
{
	public int m_SpriteIndex;
	/// <summary>
	/// The constructor gives each of the four slots its own grid, so none starts null.
	/// </summary>
	public MyDemention3x3[] m_Mobile = new MyDemention3x3[4];
	public MobileShape()
	{
		for(int i = 0 ; i < 4 ; ++i)
		{
		   m_Mobile[i] = new MyDemention3x3();
		}
	}
}
public class MyDemention3x3
{
	// 최소조각은 3x3 으로 구성 된다.
	public int[] XYValues = new int[9];
	/// <summary>
	/// The index is _x * 3 + _y, so (2,1) maps to 7. A coordinate outside 0..2 can land on another
	/// cell, such as (0,3) on (1,0), or throw.
	/// </summary>
	public void SetValue(int _x , int _y , int _Value)
	{
		XYValues[_x * 3 + _y] = _Value;
	}
	public int GetValue(int _x , int _y)
	{
		return XYValues[_x * 3 + _y];
	}
}

public class GRIDINFO
{	
	public Vector3 m_LocalCenterPos;
	/// The p map node.
	private MapNode pMapNode;

	/// The m_ tile ground type.
	public MyDemention3x3 m_TileGroundType = new MyDemention3x3();
	/// <summary>
	/// Reading (1,1) inside the loop is harmless, because the center is only overwritten with its
	/// own value, so all nine cells end equal to it.
	/// </summary>
	public void Set3x3valueToCenterValue()
	{
		for(int i = 0 ; i < 3 ; ++i)
		{
		   for(int j = 0 ; j < 3 ; ++j)
		   {
		      m_TileGroundType.SetValue(i , j ,m_TileGroundType.GetValue(1,1));
		   }
		}
	}

	/// <summary>
	/// 타일값에 따른 컬러값 변환
	/// </summary>
	/// <param name="_Dir">_ direction.</param>
	public void SetColor(int _Dir)
	{
		// Only zeros are written here, and a direction matching no case leaves the grid unchanged.
		switch(_Dir)
		{
			case DIRECTION.LEFTTOP ://LeftTopLine
			{
				m_TileGroundType.SetValue(2 , 2 ,0);
			}
			break;
			
			case DIRECTION.UP ://UpLine
			{
				m_TileGroundType.SetValue(0 , 2 ,0);
				m_TileGroundType.SetValue(1 , 2 ,0);
				m_TileGroundType.SetValue(2 , 2 ,0);
			}
			break;
			
			case DIRECTION.RIGHTTOP ://RightTopLine
			{
				m_TileGroundType.SetValue(0 , 2 ,0);
			}
			break;
			
			case DIRECTION.LEFT ://LeftLine
			{
				// LEFT clears the cells with _x of 2 and RIGHT those with _x of 0, while UP and
				// DOWN do the same with _y.
				m_TileGroundType.SetValue(2 , 0 ,0);
				m_TileGroundType.SetValue(2 , 1 ,0);
				m_TileGroundType.SetValue(2 , 2 ,0);
			}
			break;
			
			case DIRECTION.RIGHT ://RightLine
			{
				m_TileGroundType.SetValue(0 , 0 ,0);
				m_TileGroundType.SetValue(0 , 1 ,0);
				m_TileGroundType.SetValue(0 , 2 ,0);
			}
			break;
			
			case DIRECTION.LEFTDOWN ://LeftDownLine
			{
				m_TileGroundType.SetValue(2 , 0 ,0);
			}
			break;
			
			case DIRECTION.DOWN : //DownLine
			{
				m_TileGroundType.SetValue(0 , 0 ,0);
				m_TileGroundType.SetValue(1 , 0 ,0);
				m_TileGroundType.SetValue(2 , 0 ,0);
			}
			break;
			
			case DIRECTION.RIGHTDOWN ://RightDownLine
			{
				m_TileGroundType.SetValue(0 , 0 ,0);
			}
			break;
		}
	}
} // end of the class
