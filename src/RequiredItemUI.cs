using UnityEngine;
/// <summary>
/// Holds the icon, name and count labels filled in by QuestListSlot.
/// </summary>
public class RequiredItemUI : MonoBehaviour
{
	public UISprite m_ItemSprite;		// 필요 아이템 아이콘
	public UILabel m_ItemNameLabel;		// 필요 아이템 이름
	public UILabel m_ItemCnt;			// 필요 아이템 개수

	void Start()
	{
	}

	void Update()
	{
	}
}
