/*
 * Object palette for the map editor. A sort-category tab and a map tab together choose which
 * ObjTable rows are listed, and each tab click rebuilds the grid. A rebuild removes the old
 * entries and adds one InGameObj prefab instance per non-null row whose m_SortType and m_MapIndex
 * both match. The panel is rebuilt each time it opens. The layer tabs only record m_DeleteLayer.
 */
using UnityEngine;

public class EditObjListWindow : MonoBehaviour 
{
	bool m_InitGUI = false;
	private NGUI_MyPanelManager m_MainPanel;
	
	private UIGrid m_EditGrid;

	private EditOBjListTabSort m_TabSort;
	/// <summary>
	/// Both filters start at the first tab: map 0 and the zero EditOBjListTabSort value.
	/// </summary>
	private int m_MapIndex = 0;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void OpenWindow()
	{
		// Rebuilt before showing, so the list reflects the current tab filters.
		UpdateItemList();
		m_MainPanel.BringIn();
	}
	
	public void CloseWindow()
	{
		m_MainPanel.Dismiss();	
	}
	
	public void InitGUI()
	{
		// Runs once; OpenWindow needs m_MainPanel and UpdateItemList needs m_EditGrid from here.
		if (m_InitGUI) return;
		m_InitGUI = true;
		
		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(1200);
		
		m_EditGrid = NGUI_IDManager.FindInID<UIGrid>(1201);

		
		NGUI_IDManager.SetButtonEvent(1210, this.gameObject, "ClickSortTab0");
		NGUI_IDManager.SetButtonEvent(1211, this.gameObject, "ClickSortTab1");
		NGUI_IDManager.SetButtonEvent(1212, this.gameObject, "ClickSortTab2");
		NGUI_IDManager.SetButtonEvent(1213, this.gameObject, "ClickSortTab3");
		NGUI_IDManager.SetButtonEvent(1214, this.gameObject, "ClickSortTab4");
		NGUI_IDManager.SetButtonEvent(1215, this.gameObject, "ClickSortTab5");
		NGUI_IDManager.SetButtonEvent(1216, this.gameObject, "ClickSortTab6");

		NGUI_IDManager.SetButtonEvent(1220, this.gameObject, "ClickMapTab0");
		NGUI_IDManager.SetButtonEvent(1221, this.gameObject, "ClickMapTab1");
		NGUI_IDManager.SetButtonEvent(1222, this.gameObject, "ClickMapTab2");
		NGUI_IDManager.SetButtonEvent(1223, this.gameObject, "ClickMapTab3");
		NGUI_IDManager.SetButtonEvent(1224, this.gameObject, "ClickMapTab4");
		NGUI_IDManager.SetButtonEvent(1225, this.gameObject, "ClickMapTab5");
		NGUI_IDManager.SetButtonEvent(1226, this.gameObject, "ClickMapTab6");
		NGUI_IDManager.SetButtonEvent(1227, this.gameObject, "ClickMapTab7");
	}
	
	public void ADDEditObjList( string _ObjType, int _Type)
	{
		GameObject BoxObj = (GameObject)Instantiate(Resources.Load("InGameObj"));
		
		// Parenting keeps the world transform, so local scale and position are reset to sit in the
		// grid at unit size.
		BoxObj.transform.parent = m_EditGrid.gameObject.transform;
		BoxObj.transform.localScale = Vector3.one;
		BoxObj.transform.localPosition = Vector3.zero;
		
		InMapObject pInMapObj = BoxObj.GetComponent<InMapObject>();
		if (pInMapObj)
		{
			// Marks the instance as a list entry with its button and checkbox on, sharing checkbox
			// group 101 with the other entries.
			pInMapObj.m_BtnObj.SetActive(true);
			pInMapObj.m_ForListCheckBox.enabled = true;
			pInMapObj.m_ForListCheckBox.group = 101;
			pInMapObj.m_isEditList = true;
			pInMapObj.Init(true, _ObjType, _Type, 0, 0, 1);

		}
		// Asks the grid to lay out its children again; this is set after every added entry.
		m_EditGrid.repositionNow = true; 	
		
	}

	//Sort Tab Button
	void ClickSortTab0()
	{
		m_TabSort = EditOBjListTabSort.Wall;
		UpdateItemList();
	}
	void ClickSortTab1()
	{
		m_TabSort = EditOBjListTabSort.Tile;
		UpdateItemList();
	}
	void ClickSortTab2()
	{
		m_TabSort = EditOBjListTabSort.NoOver;
		UpdateItemList();
	}
	void ClickSortTab3()
	{
		m_TabSort = EditOBjListTabSort.Over;
		UpdateItemList();
	}
	void ClickSortTab4()
	{
		m_TabSort = EditOBjListTabSort.Enemy;
		UpdateItemList();
	}
	void ClickSortTab5()
	{
		m_TabSort = EditOBjListTabSort.ETC;
		UpdateItemList();
	}
	void ClickSortTab6()
	{
		m_TabSort = EditOBjListTabSort.PLAYER;
		UpdateItemList();
	}

	//Map Select Tab Button
	void ClickMapTab0()
	{
		m_MapIndex = 0;
		UpdateItemList();
	}
	void ClickMapTab1()
	{
		m_MapIndex = 1;
		UpdateItemList();
	}
	void ClickMapTab2()
	{
		m_MapIndex = 2;
		UpdateItemList();
	}
	void ClickMapTab3()
	{
		m_MapIndex = 3;
		UpdateItemList();
	}
	void ClickMapTab4()
	{
		m_MapIndex = 4;
		UpdateItemList();
	}
	void ClickMapTab5()
	{
		m_MapIndex = 5;
		UpdateItemList();
	}
	void ClickMapTab6()
	{
		m_MapIndex = 6;
		UpdateItemList();
	}
	void ClickMapTab7()
	{
		m_MapIndex = 7;
		UpdateItemList();
	}


	bool m_DeleteOn;
	int m_DeleteLayer;

	//Layer Select Tab Button
	void ClickLayerTab0()
	{
		m_DeleteLayer = 0;
	}
	void ClickLayerTab1()
	{
		m_DeleteLayer = 1;
	}
	void ClickLayerTab2()
	{
		m_DeleteLayer = 2;
	}
	void ClickLayerTab3()
	{
		m_DeleteLayer = 3;
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the old children are taken out of the grid
	/// at once and the new entries are laid out from its first cell.
	/// </summary>
	void UpdateItemList()
	{
		// Destroy is deferred, so the child count does not drop during this loop and every child
		// is reached.
		for (int i = 0; i < m_EditGrid.transform.GetChildCount(); ++i)
	    {
			Destroy(m_EditGrid.transform.GetChild(i).gameObject);
		}
		m_EditGrid.transform.DetachChildren();

		for (int i = 0; i < Main.m_GameTableManager.m_OBJ.Length; ++i)
	    {
			ObjTable pOBJT = Main.m_GameTableManager.m_OBJ[i];
			if (pOBJT == null)
				continue;


			// Both filters must match, e.g. tab ETC with map 2 lists only the ETC rows of map 2.
			if (pOBJT.m_SortType == (int)m_TabSort && pOBJT.m_MapIndex == m_MapIndex)
			{
				ADDEditObjList(pOBJT.m_ObjTypeName,pOBJT.m_SubIndex);
			}
		}
	}
	
}
