/// <summary>
/// One battle map as saved by the map editor and read back through XmlLoader (XmlSerializer): its
/// index and the objects to place.
/// </summary>
public class MapFile
{
	public int m_MapIndex;
	public MapObjData m_MapObjData = new MapObjData();
}
