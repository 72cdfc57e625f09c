/*
 * Keeps a static registry of NGUI_ID-tagged UI objects under the "UI Root (2D)" object, so other
 * code can reach widgets by number. Init must run before FindInID or SetButtonEvent can find
 * anything. The remaining helpers clear or search a given hierarchy directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marker component carrying the number its UI object is registered under; an ID of -1 keeps the
/// object out of the registry.
/// </summary>
public class NGUI_ID : MonoBehaviour {
	public int m_ID;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
public static class NGUI_IDManager
{
	public static List<NGUI_ID> m_IDList = new List<NGUI_ID>();
	
	static bool m_Init = false;
	/// <summary>
	/// m_Init is set only after the root was found, so calls made before the UI root exists return
	/// early and a later call still scans.
	/// </summary>
	public static void Init(){
		if( m_Init ){  return; }
		
		string _RootName = "UI Root (2D)";
		
		if( GameObject.Find( _RootName ) == null )
		{
			return;
		}
		

		Transform _Root = GameObject.Find( _RootName ).transform;
		if( _Root == null ){
			return;	
		}
	
		// Passing true also collects inactive objects.
		var gos = _Root.GetComponentsInChildren<NGUI_ID>(true); 
		for ( int i = 0 ; i < gos.Length ; i++ )
		{
			if( gos[i].m_ID != -1 ){
				// Every tagged object gets its ID appended to its name, even when a duplicate ID
				// keeps it out of the list, so name lookups must use the new name.
				gos[i].gameObject.name = gos[i].gameObject.name+"  "+gos[i].m_ID;
				NGUI_ID _find = m_IDList.Find( (NGUI_ID rdm) => { return rdm.m_ID == gos[i].m_ID; } );
				// The first object scanned with an ID wins, and later duplicates are ignored.
				if( _find == null ){
					m_IDList.Add( gos[i] );
				}
			}
		}
		
		m_Init = true;
	}
	
	public static void SetButtonEvent(int _Index, GameObject _Target, string _functionName ){
		UIButton _find = FindInID<UIButton>(_Index); 
		if( _find ) {
			// Each call adds a new UIButtonMessage, so calling twice for one button stacks two of
			// them.
			UIButtonMessage _Msg = _find.gameObject.AddComponent<UIButtonMessage>();
			if( _Msg  ){
				_Msg.target = _Target;
				_Msg.functionName = _functionName;
			}
		}
	}
	
	public static void ClearSubObj( GameObject _Root )
	{
		// Object.Destroy is deferred to the end of the frame, so the child count stays fixed while
		// the loop runs.
		for( int i=0; i<_Root.transform.GetChildCount(); ++i )
		{
			UnityEngine.Object.Destroy( _Root.transform.GetChild(i).gameObject);
		}
	}
	
	public static T FindInID<T>(int _Index) where T : UnityEngine.Component {
		NGUI_ID _find = m_IDList.Find( (NGUI_ID rdm) => { return rdm.m_ID == _Index; } );
		
		if( _find != null ) {
			T _Component = _find.GetComponent<T>();
			if( _Component != null ){
				return _Component;
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Returns the T component of the first object, the root included, whose name matches exactly,
	/// or null. A match without T returns null even if a later match has one.
	/// </summary>
	public static T GetChildGameObject<T>(GameObject _Root, string _Name)  where T : UnityEngine.Component 
	{
		Transform[] childTransforms = _Root.transform.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform childTransform in childTransforms) 
		{	
			if(childTransform.gameObject.name == _Name)
			{
				return childTransform.gameObject.GetComponent<T>();
			}
		}	
		return null;
	}	
}
