using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle grid. Cell (x, y) has its centre at (x, -y) * m_CellSize under the game room root: row 0
/// is the top row and rows run down the screen, as a move UP decreases y. A cell can be walked on
/// when it has ground (a tile stands on it) and no obstacle; units add a weight to the cell they
/// use, and paths prefer light cells.
/// </summary>
public class Grid_Manager : MonoBehaviour
{
	public int m_GridXLength = 15;
	public int m_GridYLength = 21;
	public float m_CellSize = 64.0f;

	public GRIDINFO[,] m_GridInfo;

	private bool[,] m_StaticObstacle;
	private bool[,] m_DynamicObstacle;
	private bool[,] m_Ground;
	private float[,] m_Weight;

	public void Init()
	{
		m_GridInfo = new GRIDINFO[m_GridXLength, m_GridYLength];
		m_StaticObstacle = new bool[m_GridXLength, m_GridYLength];
		m_DynamicObstacle = new bool[m_GridXLength, m_GridYLength];
		m_Ground = new bool[m_GridXLength, m_GridYLength];
		m_Weight = new float[m_GridXLength, m_GridYLength];

		for (int x = 0; x < m_GridXLength; x++)
		{
			for (int y = 0; y < m_GridYLength; y++)
			{
				m_GridInfo[x, y] = new GRIDINFO();
				m_GridInfo[x, y].m_LocalCenterPos = new Vector3(x * m_CellSize, -y * m_CellSize, 0.0f);
			}
		}
	}

	/// <summary>
	/// Clears weights, obstacles and ground, as before a new map is placed.
	/// </summary>
	public void Reset()
	{
		for (int x = 0; x < m_GridXLength; x++)
		{
			for (int y = 0; y < m_GridYLength; y++)
			{
				m_Weight[x, y] = 0.0f;
				m_StaticObstacle[x, y] = false;
				m_DynamicObstacle[x, y] = false;
				m_Ground[x, y] = false;
			}
		}
	}

	public bool CheckBoundary(XY_INT_POSITION _Pos)
	{
		return _Pos.nX >= 0 && _Pos.nX < m_GridXLength && _Pos.nY >= 0 && _Pos.nY < m_GridYLength;
	}

	/// <summary>
	/// Positions outside the grid follow the same layout, so projectiles made at (0, 0) and units
	/// at the edge still get a place.
	/// </summary>
	public Vector3 GetLocalPos(XY_INT_POSITION _Pos)
	{
		if (CheckBoundary(_Pos))
			return m_GridInfo[_Pos.nX, _Pos.nY].m_LocalCenterPos;
		return new Vector3(_Pos.nX * m_CellSize, -_Pos.nY * m_CellSize, 0.0f);
	}

	public void SetGroundTileType(int _nX, int _nY, int _Type)
	{
		if (!CheckBoundary(new XY_INT_POSITION(_nX, _nY)))
			return;
		m_Ground[_nX, _nY] = true;
		m_GridInfo[_nX, _nY].m_TileGroundType.SetValue(1, 1, _Type);
		m_GridInfo[_nX, _nY].Set3x3valueToCenterValue();
	}

	public void SetObstacle(ObstacleType _Type, XY_INT_POSITION _Pos, bool _isObstacle)
	{
		if (!CheckBoundary(_Pos))
			return;
		if (_Type == ObstacleType.StaticObstacle || _Type == ObstacleType.BothObstacle)
			m_StaticObstacle[_Pos.nX, _Pos.nY] = _isObstacle;
		if (_Type == ObstacleType.DynamicObstacle || _Type == ObstacleType.BothObstacle)
			m_DynamicObstacle[_Pos.nX, _Pos.nY] = _isObstacle;
	}

	public void ClearObstacle(ObstacleType _Type)
	{
		for (int x = 0; x < m_GridXLength; x++)
		{
			for (int y = 0; y < m_GridYLength; y++)
			{
				SetObstacle(_Type, new XY_INT_POSITION(x, y), false);
			}
		}
	}

	/// <summary>
	/// 0 is a free cell, 1 a cell a unit walks into, 5 a cell where a unit fights.
	/// </summary>
	public void SetWeight(XY_INT_POSITION _Pos, float _Weight)
	{
		if (!CheckBoundary(_Pos))
			return;
		m_Weight[_Pos.nX, _Pos.nY] = _Weight;
	}

	private bool isWalkable(int _nX, int _nY)
	{
		if (m_StaticObstacle[_nX, _nY] || m_DynamicObstacle[_nX, _nY])
			return false;
		return m_Ground[_nX, _nY];
	}

	/// <summary>
	/// A* over the four neighbours from _Start towards _Goal; entering a cell costs 1 plus its
	/// weight. ARRIVE ends on the goal cell, NEAR ends beside it (or on it). When the goal cannot be
	/// reached, the path leads to the reachable cell nearest the goal. The path, without the start
	/// cell, is written to _Path (at least one cell: the start when there is no step to take), and
	/// its first cell is returned.
	/// </summary>
	public XY_INT_POSITION GetNextNode(XY_INT_POSITION _Start, XY_INT_POSITION _Goal, GOALTYPE _GoalType, ref List<XY_INT_POSITION> _Path)
	{
		_Path.Clear();
		if (!CheckBoundary(_Start))
		{
			_Path.Add(_Start);
			return _Start;
		}

		float[,] Cost = new float[m_GridXLength, m_GridYLength];
		bool[,] Closed = new bool[m_GridXLength, m_GridYLength];
		XY_INT_POSITION[,] From = new XY_INT_POSITION[m_GridXLength, m_GridYLength];
		for (int x = 0; x < m_GridXLength; x++)
			for (int y = 0; y < m_GridYLength; y++)
				Cost[x, y] = float.MaxValue;

		List<XY_INT_POSITION> Open = new List<XY_INT_POSITION>();
		Cost[_Start.nX, _Start.nY] = 0.0f;
		From[_Start.nX, _Start.nY] = _Start;
		Open.Add(_Start);

		XY_INT_POSITION End = _Start;
		int EndDistance = Distance(_Start, _Goal);
		int[] DX = { 1, -1, 0, 0 };
		int[] DY = { 0, 0, 1, -1 };

		while (Open.Count > 0)
		{
			int Best = 0;
			for (int i = 1; i < Open.Count; i++)
			{
				if (Cost[Open[i].nX, Open[i].nY] + Distance(Open[i], _Goal) < Cost[Open[Best].nX, Open[Best].nY] + Distance(Open[Best], _Goal))
					Best = i;
			}
			XY_INT_POSITION Cur = Open[Best];
			Open.RemoveAt(Best);
			if (Closed[Cur.nX, Cur.nY])
				continue;
			Closed[Cur.nX, Cur.nY] = true;

			int CurDistance = Distance(Cur, _Goal);
			if (CurDistance < EndDistance)
			{
				End = Cur;
				EndDistance = CurDistance;
			}
			if (CurDistance == 0 || (_GoalType == GOALTYPE.NEAR && CurDistance == 1))
			{
				End = Cur;
				break;
			}

			for (int d = 0; d < 4; d++)
			{
				XY_INT_POSITION Next = new XY_INT_POSITION(Cur.nX + DX[d], Cur.nY + DY[d]);
				if (!CheckBoundary(Next) || Closed[Next.nX, Next.nY])
					continue;
				// The goal cell may be entered even when it is not walkable, so a target standing
				// there can still be reached.
				if (!isWalkable(Next.nX, Next.nY) && Next != _Goal)
					continue;
				float NextCost = Cost[Cur.nX, Cur.nY] + 1.0f + m_Weight[Next.nX, Next.nY];
				if (NextCost < Cost[Next.nX, Next.nY])
				{
					Cost[Next.nX, Next.nY] = NextCost;
					From[Next.nX, Next.nY] = Cur;
					Open.Add(Next);
				}
			}
		}

		for (XY_INT_POSITION Step = End; Step != _Start; Step = From[Step.nX, Step.nY])
		{
			_Path.Insert(0, Step);
		}
		if (_Path.Count == 0)
			_Path.Add(_Start);
		return _Path[0];
	}

	private int Distance(XY_INT_POSITION _A, XY_INT_POSITION _B)
	{
		return Mathf.Abs(_A.nX - _B.nX) + Mathf.Abs(_A.nY - _B.nY);
	}
}
