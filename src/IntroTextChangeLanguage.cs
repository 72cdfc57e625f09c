using UnityEngine;

/// <summary>
/// Picks the intro art for the selected language when the object starts.
/// </summary>
public class IntroTextChangeLanguage : MonoBehaviour {

	/// <summary>
	/// 설정창에서 언어 바꾸면 몇초사이에 바꾸는 곳
	/// </summary>
    public SpriteRenderer pSP;

    public Sprite m_Sprite_Kor;
    public Sprite m_Sprite_Eng;
    public Sprite m_Sprite_Jap;

	// Use this for initialization
	void Start () {
        // Index 0 selects Korean, 1 English and 2 Japanese; any other index keeps the sprite set
        // in the scene.
        if (Main.m_UserData.m_SelectedLanguageIndex == (int)LanguageType.Kor)
        {
            pSP.sprite = m_Sprite_Kor;
        }

        if (Main.m_UserData.m_SelectedLanguageIndex == (int)LanguageType.Eng)
        {
            pSP.sprite = m_Sprite_Eng;
        }

        if (Main.m_UserData.m_SelectedLanguageIndex == (int)LanguageType.Jap)
        {
            pSP.sprite = m_Sprite_Jap;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
