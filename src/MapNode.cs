/// <summary>
/// A path-finding node of a grid cell.
/// </summary>
public class MapNode
{
}
