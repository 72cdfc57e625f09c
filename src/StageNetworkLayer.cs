using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// 스테이지의 클라이언트-서버 통신을 맡는다
/// </summary>

public class StageNetworkLayer : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// These methods have no body and have no effect when called.
    /// </summary>
    public void CrateStage()
    {
        
    }

    public void DeleteStage()
    {
        
    }

    public void UpdateStage()
    {
        
    }

    public void GetAllStage()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
