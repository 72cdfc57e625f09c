/*
 * Holds only public fields for an icon: enabled flag, sprite, level, army type and focus frame.
 */
using UnityEngine;
using P31RestKit;


public class StackingItemIconPvPExportSlot : MonoBehaviour {

	public bool m_Enable = false;
	public UISprite m_Sprite;
	public int m_CurLevel = 0;
	public ARMYTYPE m_ArmyType;

	public GameObject m_FocusedFrameObj;

}
