using System.Collections.Generic;

/// <summary>
/// The objects of a map, placed in list order by Stage.SettingMap.
/// </summary>
public class MapObjData
{
	public List<CreateObj> m_CreateObjList = new List<CreateObj>();
}
