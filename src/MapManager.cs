using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Keeps the battle maps. The game's maps ship as Resources "Map/Map&lt;index&gt;" (numbered from 0
/// without gaps); the map editor saves to Map&lt;index&gt;.xml in the save folder (the MAP_SAVE_DIR
/// environment variable, or Map under Application.persistentDataPath), and a saved map is used in
/// place of the shipped one of the same index.
/// </summary>
public class MapManager : MonoBehaviour
{
	public MapFile m_pCurMapFile = null;
	public StagePropertyWindow m_StagePropertyWindow;

	private bool m_isEditMode = false;
	private string m_MapSaveDir;

	public void Init()
	{
		m_MapSaveDir = Environment.GetEnvironmentVariable("MAP_SAVE_DIR");
		if (string.IsNullOrEmpty(m_MapSaveDir))
			m_MapSaveDir = Path.Combine(Application.persistentDataPath, "Map");
	}

	string GetSavePath(int _MapIndex)
	{
		return Path.Combine(m_MapSaveDir, string.Format("Map{0}.xml", _MapIndex));
	}

	string GetResourcePath(int _MapIndex)
	{
		return string.Format("Map/Map{0}", _MapIndex);
	}

	MapFile LoadMap(int _MapIndex)
	{
		MapFile pMapFile = null;
		if (File.Exists(GetSavePath(_MapIndex)))
			XmlLoader.LoadXMLFromDirectory(ref pMapFile, GetSavePath(_MapIndex));
		else if (Resources.Load(GetResourcePath(_MapIndex)) != null)
			XmlLoader.LoadXMLFromResource(ref pMapFile, GetResourcePath(_MapIndex));
		return pMapFile;
	}

	/// <summary>
	/// Places the map on the stage; outside edit mode the stage then starts (READY).
	/// </summary>
	public void OpenMap(int _MapIndex)
	{
		MapFile pMapFile = LoadMap(_MapIndex);
		if (pMapFile == null)
		{
			Debug.LogError("Map " + _MapIndex + " not found");
			return;
		}
		Main.m_Stage.SettingMap(pMapFile);
	}

	public MapFile GetCurMapFile()
	{
		return m_pCurMapFile;
	}

	public bool isMapOpen()
	{
		return m_pCurMapFile != null;
	}

	public void SetEditMode(bool _isEditMode)
	{
		m_isEditMode = _isEditMode;
	}

	public bool isEditMode()
	{
		return m_isEditMode;
	}

	/// <summary>
	/// Every map, shipped or saved, in index order.
	/// </summary>
	public List<MapFile> GetMapList()
	{
		SortedDictionary<int, MapFile> Maps = new SortedDictionary<int, MapFile>();
		for (int i = 0; Resources.Load(GetResourcePath(i)) != null; i++)
		{
			Maps[i] = LoadMap(i);
		}
		if (Directory.Exists(m_MapSaveDir))
		{
			foreach (string FilePath in Directory.GetFiles(m_MapSaveDir, "Map*.xml"))
			{
				int iMapIndex;
				if (int.TryParse(Path.GetFileNameWithoutExtension(FilePath).Substring(3), out iMapIndex))
					Maps[iMapIndex] = LoadMap(iMapIndex);
			}
		}
		return new List<MapFile>(Maps.Values);
	}

	public void OpenMapListWindow()
	{
		Main.m_MapListWindow.OpenWindow();
	}

	public void OpenMapPropertyWindow()
	{
		m_StagePropertyWindow.OpenWindow();
		m_StagePropertyWindow.UpdateStageList(GetMapList());
		m_StagePropertyWindow.UpdateWindow();
	}

	/// <summary>
	/// Writes the objects now on the stage into the open map and saves it to the save folder.
	/// </summary>
	public void SaveMapFile()
	{
		if (m_pCurMapFile == null)
			return;

		m_pCurMapFile.m_MapObjData.m_CreateObjList.Clear();
		for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; i++)
		{
			InMapObject pInMapObj = Main.m_Stage.m_InMapObjects[i];
			if (pInMapObj.isDie())
				continue;

			CreateObj pObj = new CreateObj();
			pObj._ObjType = pInMapObj.m_ObjectTypeString;
			pObj._Type = pInMapObj.m_Type;
			pObj._nX = pInMapObj.m_CurMapPosition.nX;
			pObj._nY = pInMapObj.m_CurMapPosition.nY;
			pObj._Level = pInMapObj.m_Level;
			m_pCurMapFile.m_MapObjData.m_CreateObjList.Add(pObj);
		}

		Directory.CreateDirectory(m_MapSaveDir);
		XmlLoader.SaveXMLFile(ref m_pCurMapFile, GetSavePath(m_pCurMapFile.m_MapIndex));
	}

	/// <summary>
	/// Confirmed "new map" in the editor: an empty map after the last index is saved and opened.
	/// </summary>
	public void CreateMap()
	{
		List<MapFile> MapList = GetMapList();
		MapFile pMapFile = new MapFile();
		if (MapList.Count > 0)
			pMapFile.m_MapIndex = MapList[MapList.Count - 1].m_MapIndex + 1;

		Directory.CreateDirectory(m_MapSaveDir);
		XmlLoader.SaveXMLFile(ref pMapFile, GetSavePath(pMapFile.m_MapIndex));
		Main.m_Stage.SettingMap(pMapFile);
	}

	/// <summary>
	/// Confirmed "delete map" in the editor: the saved file of the open map is removed (a shipped
	/// map comes back as it shipped) and the stage is cleared.
	/// </summary>
	public void DeleteMap()
	{
		if (m_pCurMapFile == null)
			return;

		if (File.Exists(GetSavePath(m_pCurMapFile.m_MapIndex)))
			File.Delete(GetSavePath(m_pCurMapFile.m_MapIndex));
		Main.m_Stage.ClearStage();
		m_pCurMapFile = null;
		Main.m_EditButtonMenuWindow.SetCurMapNameLabel(string.Empty);
	}
}
