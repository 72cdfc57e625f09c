// Stand-in for NGUI's inventory example InvDatabase: the item kinds, found by database and item id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> m_List = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return m_List.ToArray(); } }

	void OnEnable() { m_List.Add(this); }
	void OnDisable() { m_List.Remove(this); }

	/// <summary>
	/// The upper 16 bits of the id name the database, the lower 16 bits the item in it.
	/// </summary>
	public static InvBaseItem FindByID(int id32)
	{
		int dbID = id32 >> 16;
		int id16 = id32 & 0xFFFF;
		foreach (InvDatabase db in m_List)
			if (db.databaseID == dbID)
				return db.items.Find(item => item.id16 == id16);
		return null;
	}
}
