using UnityEngine;

/// <summary>
/// Provides global access to these specific objects, even if not instantiated in the scene.
/// </summary>
public class ConstantObj : MonoBehaviour 
{
	// Debug
	public bool m_debug = false;
    public bool m_deletePlayerPrefs = false;
	
	/// <summary>
	/// Set by the first instance to wake. Later copies destroy themselves in Awake, and most
	/// members do nothing on a copy that is not Instance.
	/// </summary>
	public static ConstantObj Instance {get; private set;}

    private bool m_isConnectedToInternet = false;
	private bool m_init = true;

	private string m_uniqueID = string.Empty;
	private string m_sceneAfterLoading = string.Empty;
	private bool m_musicEnabled = true;
	private bool m_effectsEnabled = true;

    public string GetUniqueID()
    {
		return m_uniqueID;
    }

    public bool IsConnectedToInternet()
    {
        return m_isConnectedToInternet;
    }
	
    private bool m_playerCanMove = true;
    public void SetPlayerCanMove(bool a_value)
    {
        if (Instance != this) return;
        m_playerCanMove = a_value;
    }
    public bool GetPlayerCanMove()
    {
        // A copy that is not Instance always reports that the player can move.
        if (Instance != this) return true; else { return m_playerCanMove; }
    }
    public void PauseMusic(bool a_pause)
    {
       
    }

    public void SetMusicEnabled(bool a_val)
    {
        if (Instance != this) return;
        m_musicEnabled = a_val;
		// Stored as 0 or 1 under "Music". LoadConstants reads it back with a default of 1
		// (enabled).
		PlayerPrefs.SetInt("Music", System.Convert.ToInt32(m_musicEnabled));
    }
	
	public bool GetMusicEnabled()
	{
        return m_musicEnabled;
	}
	
	public void SetEffectsEnabled(bool a_val)
	{
        if (Instance != this) return;
        m_effectsEnabled = a_val;
		PlayerPrefs.SetInt("Effects", System.Convert.ToInt32(m_effectsEnabled));
	}
	
	public bool GetEffectsEnabled()
	{
        return m_effectsEnabled;
	}

	public Vector3 GetMousePositionScreenToWorldPoint()
	{
		return m_mousePosScreenToWorldPos;
	}

	// Use this for initialization
	void Awake () 
	{
        // A duplicate is removed at once, and the return keeps it from touching Instance or prefs.
        if (Instance) 
        {
			DestroyImmediate(gameObject);
			return;
		}
		
		Instance = this;
		DontDestroyOnLoad(gameObject);


        // This debug switch wipes every saved pref before the settings are read, so music and
        // effects fall back to enabled.
        if (m_deletePlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
        }

		LoadConstants();
	}
	private Vector3 m_mousePosScreenToWorldPos = Vector3.zero;
	
	void Start () 
	{
        if (Instance != this) return;

	}
    void Update()
    {
        if (Instance != this) return;
		
		// The world position only updates while the left button is held. Otherwise the last value
		// is kept.
		if(Camera.main && Input.GetMouseButton(0))
		{
			m_mousePosScreenToWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

        // Escape returns to the main menu, or quits when already on it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName != "MainMenu")
            {
                if (SceneController.Instance)
                {
                    SceneController.Instance.LoadLevel("MainMenu");
                }
            }
            else
            {
                Application.Quit();
            }

        }
    }
	public void LoadConstants()
	{
		if(Instance != this) return;
		
		// The unique ID and the encrypted pref keys are set only on the first call. Settings and
		// connectivity reload on every call.
		if(m_init == true)
		{
			m_uniqueID = iPhoneSettings.uniqueIdentifier;
			// Set up encrypted prefs
			EncryptedPlayerPrefs.keys = new string[5];
			EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_0";
			EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_1";
			EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_2";
			EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_3";
			EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_4";
			
		}
		
		m_init = false;
		
		// Load the Music and Effects booleans
		m_musicEnabled = System.Convert.ToBoolean(PlayerPrefs.GetInt("Music", 1));
		m_effectsEnabled = System.Convert.ToBoolean(PlayerPrefs.GetInt("Effects", 1));
        RefreshCheckInternetConnection();
    }



    /// <summary>
    /// Sets the flag from the current reachability, so a lost connection clears it.
    /// </summary>
    public void RefreshCheckInternetConnection()
    {
        if (Instance != this) return;

        m_isConnectedToInternet = (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork ||
           iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork);
    }

	public void GameOver(bool a_didWin, int a_score)
	{
	}
	
	// Called when the app is paused or un-paused (for resuming phonecalls)
	void OnApplicationPause(bool paused){
	}
	
	// Called when the app is closed, from the extras menu or
	// from the pause button (ie when you push the home button)
	void OnApplicationExit(){
		
	}
	
	
}
