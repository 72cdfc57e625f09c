/*
 * Keeps a list of friends keyed by user id, updates entries by id, and re-sorts the list by floor
 * after floor updates. Its coroutines fetch the player's picture and hand it to
 * Main.m_TowerWindowManager, then fetch pictures for friends that have none. Another coroutine
 * requests each friend's server info in turn. Both coroutines run through StartCoroutine on this
 * component and handle one request at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// 친구 정보
public class FriendData
{
	public string m_UserName;
	public string m_UserID;
	public Texture2D m_UserFaceImage;
	public int m_PlayTime;
	public int m_CurFloor;
}

// 친구 리스트를 어떻게 잡아 주느냐에 따라
// 데이타 처리가 달라진다.
//여기서는 서버로부터 받은 친구 리스트를
//정리하여 가지고 있다가,
//정렬하여 화면에 출력할 수 있도록 로직을 정리 한다.
public class FriendListManager : MonoBehaviour 
{
	
	/// <summary>
	/// Entries are unique by m_UserID, because AddFriend ignores an id that is already present.
	/// </summary>
	public List<FriendData> m_FriendList = new List<FriendData>();
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void ClearList()
	{
		m_FriendList.Clear();
	}
	
	public void UpdateFriendInfo_Floor(string _UserID, int _OtherUserLastClearStageIndex)
	{	
		// Find returns null for an unknown id.
		FriendData temp = m_FriendList.Find(rdm => rdm.m_UserID == _UserID);
		if(temp == null) return;
		temp.m_CurFloor = _OtherUserLastClearStageIndex;		
		
		// Only floor changes re-sort the list; play time and name changes leave the order as it
		// is.
		m_FriendList.Sort(ListSort);
	}
	
	public void UpdateFriendInfo_PlayTime(string _UserID, int _PlayTime)
	{
		FriendData temp = m_FriendList.Find(rdm => rdm.m_UserID == _UserID);
		if(temp == null) return;
		temp.m_PlayTime = _PlayTime;
	}
	
	public void UpdateFriendInfo_NickName(string _UserID, string _NickName)
	{
		FriendData temp = m_FriendList.Find(rdm => rdm.m_UserID == _UserID);
		if(temp == null) return;
		temp.m_UserName = _NickName;		
	}		
	
	/// <summary>
	/// Comparison for List.Sort that orders by m_CurFloor from high to low: floors 5 and 3 give -1,
	/// so floor 5 comes first. Equal floors give 0, and List.Sort does not keep the relative order
	/// of such entries.
	/// </summary>
	public int ListSort( FriendData p1, FriendData p2 )
	{
		if( p1.m_CurFloor < p2.m_CurFloor )
		{
			return 1;
		}
		else if ( p1.m_CurFloor > p2.m_CurFloor )
		{
			return -1;
		}
		
		return 0;
    }		

	
	public void AddFriend(string _UserName, string _UserID)
	{
		FriendData temp = m_FriendList.Find(rdm => rdm.m_UserID == _UserID);
		
		if(temp != null) return;
		
		FriendData pFriend = new FriendData();
		pFriend.m_UserName = _UserName;
		pFriend.m_UserID = _UserID;
		m_FriendList.Add(pFriend);		
	}    
	
	
	/// <summary>
	/// Returns a new list, which is empty when no friend is on that floor.
	/// </summary>
	public List<FriendData> FindFriendThisFloor(int _Floor)
	{
		return m_FriendList.FindAll(rdm => rdm.m_CurFloor == _Floor);
	}     	
	
	
	/////////////////////////////////////////////////////////////	
	//여기 아래로 WWW 통신으로 다운 로드 받는 부분
    
    public IEnumerator IEnumDownLoadFriendPictures()
    {		
    	// The player's own picture is fetched and finished before any friend's picture request
    	// starts.
    	yield return StartCoroutine(DownLoadMyPicture());
    	
    	print("start DownLoadFriendPictures");    	
    	
        for (int i=0; i< m_FriendList.Count; ++i)
		{			
			// Friends that already have an image are skipped, so a later run only retries failed
			// or newly added friends.
			if(m_FriendList[i].m_UserFaceImage == null)
				yield return StartCoroutine(DownLoadPicture(m_FriendList[i]));
			
		}
		
		print("end DownLoadFriendPictures");
		
		yield return null;		
    }   
    
    IEnumerator DownLoadMyPicture()
    {
		string strMyID = Main.m_LoginWindow.m_FacebookID;
		
		string strPicUrl = string.Format("http://graph.facebook.com/{0}/picture?type=normal&height=100&width=100", strMyID);
		
		WWW www = new WWW(strPicUrl);
		
		Debug.Log(strPicUrl);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("Picture error");
		}
		else
		{
			Main.m_TowerWindowManager.SetMyPicture(www.texture);
			Debug.Log(www.url);
		}		
    }    
    
    
    IEnumerator DownLoadPicture(FriendData _pFriend)
    {		
		string strPicUrl = string.Format("http://graph.facebook.com/{0}/picture?type=normal&height=100&width=100", _pFriend.m_UserID);
		
		WWW www = new WWW(strPicUrl);
		
		Debug.Log(strPicUrl);
		// Waits for the request to finish. On error only a log line is written and m_UserFaceImage
		// stays null.
		yield return www;
		if (www.error != null)
		{
			Debug.Log("Picture error");
		}
		else
		{
			_pFriend.m_UserFaceImage = www.texture;
			Debug.Log(www.url);
		}		
    }
    
    public IEnumerator GetFriendServerInfo()
    {
    	print("start GetFriendServerInfo");
    	
        for (int i=0; i< m_FriendList.Count; ++i)
		{
			yield return StartCoroutine(Main.m_PHPServerLayer.REQ_OtherUserInfo(m_FriendList[i].m_UserID));
			
			// Parsing runs after each request completes, once per friend, before the next request
			// starts.
			Main.m_PHPServerLayer.ParseDownloadData();
		}
		
		print("end GetFriendServerInfo");
		
		yield return null;		
    }
}
