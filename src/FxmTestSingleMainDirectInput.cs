/*
 * A test harness that keeps one effect prefab instantiated under its own GameObject. Enabling it
 * clears old children and, if either play flag is set, spawns the start effect, while each
 * CreateEffect call replaces whatever children exist. Static helpers lay out bottom-right screen
 * buttons and toggle whole hierarchies.
 */
using UnityEngine;

public class FxmTestSingleMainDirectInput : MonoBehaviour {		
	
	public GameObject[]	m_EffectPrefabs	= new GameObject[1];
	public GUIText		m_EffectGUIText;	
	public int			m_nStartOnPlayEffectIndex	= 0;
	public float		m_fCreateScale				= 1.0f;
	public int			m_nCreateCount				= 1;
	public float		m_fRandomRange				= 1.0f;
	public bool			m_PlayOnStart				= false;
	public bool			m_PlayOnEnable				= false;
    GameObject          m_Root;
    	
	void Awake()
    {		
	}
	
    void OnEnable()
    {
        // 원래 Awake에 했던 거지만
        Clear();
        m_Root = gameObject;
                
        if (m_PlayOnEnable || m_PlayOnStart)
        {
            CreateEffect(m_nStartOnPlayEffectIndex);
        }
    }
	
	void Start () {
	}
	

    public void Clear()
    {
        if (m_Root == null)
        {
            m_Root = gameObject;
        }
        // Destroy is deferred to the end of the frame, so the child count stays fixed while this
        // loop runs.
        for (int i = 0; i < m_Root.transform.GetChildCount(); ++i)
        {
            Destroy(m_Root.transform.GetChild(i).gameObject);
        }
    }

    public GameObject CreateEffect(int nIndex = 0)
    {
        if (m_Root == null)
        {
            m_Root = gameObject;
        }
        for (int i = 0; i < m_Root.transform.GetChildCount(); ++i)
        {
            Destroy(m_Root.transform.GetChild(i).gameObject);
        }

        // Instantiate 대신 NGUI 함수 씀.
        return NGUITools.AddChild(gameObject, m_EffectPrefabs[nIndex]);
    }
	
	// Update is called once per frame
	void Update () {		
	}
	

    public static Rect GetButtonRect()
    {
        int nBtnNum = 2;

        // Integer division: at 1280x720 each tenth is 128x72, giving a 256x72 rect at (1024, 648).
        return new Rect(Screen.width - Screen.width / 10 * nBtnNum, Screen.height - Screen.height / 10, Screen.width / 10 * nBtnNum, Screen.height / 10);
    }
    public static Rect GetButtonRect(int nIndex)
    {
        // Index 0 is the rightmost tenth of the width, index 1 the tenth to its left, and so on.
        return new Rect(Screen.width - Screen.width / 10 * (nIndex + 1), Screen.height - Screen.height / 10, Screen.width / 10, Screen.height / 10);
    }


    public static void SetActiveRecursively(GameObject target, bool bActive)
    {
        // Children are visited last to first, and the target itself is set only after all of them.
        for (int i = target.transform.GetChildCount() - 1; i >= 0; --i)
        {
            if( i < target.transform.GetChildCount() )
                SetActiveRecursively(target.transform.GetChild(i).gameObject, bActive);
        }
        
        target.SetActive(bActive);
    }
}
