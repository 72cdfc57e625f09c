/*
 * Keeps the player's weapons as a list of items keyed by a unique index string, each linked to its
 * weapon table row. Lookups, updates and deletions act on the first item with a matching index,
 * and nothing prevents duplicate indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponItem
{
    public WeaponTable m_pWPT;
	public string m_UniqueIndex;
	public float m_MultipleAddValue;
	public int m_MergeCnt;
	public bool m_isSourceWeapon;

	public WeaponInvenSlot m_pWeaponInvenSlot;
}

public class WeaponInventory
{
	public List<WeaponItem> m_WeaponInven = new List<WeaponItem>();
	
	public WeaponItem FindWeaponItem(string _UniqueIndex)
	{
		WeaponItem _WeaponItem = m_WeaponInven.Find(rdm =>
				rdm.m_UniqueIndex == _UniqueIndex
		);

		return _WeaponItem;
	}

	public bool UpdateWeaponItemStat(string _UniqueIndex, float _MultipleValue, int _MergeCnt)
	{
		WeaponItem _WeaponItem = m_WeaponInven.Find(rdm =>
				rdm.m_UniqueIndex == _UniqueIndex
		);

		if (_WeaponItem != null)
		{
			_WeaponItem.m_MultipleAddValue = _MultipleValue;
			_WeaponItem.m_MergeCnt = _MergeCnt;
			return true;
		}

		// Returns false when no item has the index, without changing anything.
		return false;
	}

    public WeaponItem AddWeaponItem(int _WeaponIndex, string _UniqueIndex, float _MultipleAddValue, int _MergeCnt)
    {
        // An item is added only when the weapon table has the index; otherwise null is returned
        // and the list is unchanged.
        WeaponTable _pWPT = Main.m_GameTableManager.Find_WPT_Table(_WeaponIndex);

        if (_pWPT != null)
        {
            WeaponItem _pWeaponItem = new WeaponItem();

            _pWeaponItem.m_pWPT = _pWPT;
            _pWeaponItem.m_UniqueIndex = _UniqueIndex;
            _pWeaponItem.m_MultipleAddValue = _MultipleAddValue;
            _pWeaponItem.m_MergeCnt = _MergeCnt;

            m_WeaponInven.Add(_pWeaponItem);

            return _pWeaponItem;
        }

        return null;
    }

	public void DeleteWeaponItem(string _UniqueIndex)
	{
		WeaponItem _WeaponItem = m_WeaponInven.Find(rdm =>
				rdm.m_UniqueIndex == _UniqueIndex
		);

		// An unknown index is ignored, and only the first matching item is removed.
		if (_WeaponItem != null)
		{
			m_WeaponInven.Remove(_WeaponItem);
		}
	}

	public void DeleteWeaponItems(string[] _UniqueIndex)
	{
		for (int i = 0; i < _UniqueIndex.Length; i++)
		{
			DeleteWeaponItem(_UniqueIndex[i]);
		}
	}
}
