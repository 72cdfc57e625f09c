/*
 * Shows the lobby background panel and a login status label, and places a Title prefab loaded from
 * Resources under that panel. InitGUI runs once: it finds the panel and label by ID and then
 * instantiates the title. CloseWindow hides the panel, destroys the title and asks Unity to unload
 * unused assets.
 */
using UnityEngine;

public class LobbyBGWindow : MonoBehaviour
{
  GameObject  m_MainPanel;
  UILabel     m_LoginStateLabel;
  bool        m_InitGUI = false;
  GameObject  m_pTitleObj;
  public void InitGUI()
  {
    if ( m_InitGUI )
      return;

    m_InitGUI = true;

    m_MainPanel         = NGUI_IDManager.FindInID<Transform>( 1400 ).gameObject;
    m_LoginStateLabel   = NGUI_IDManager.FindInID<UILabel>  ( 1401 );

    LoadTitle();
  }

  void LoadTitle() {
    string strTitlePath = string.Format( "Title" );
    m_pTitleObj = (GameObject)GameObject.Instantiate(Resources.Load( strTitlePath ));

    if (m_pTitleObj != null) {
      Transform pTitleTransform = m_pTitleObj.transform;
      Transform pRootTransform = NGUI_IDManager.FindInID<Transform>( 1400 );
      pTitleTransform.parent = ( pRootTransform );
      // Fixed local offset and scale place the title relative to the panel root.
      pTitleTransform.localPosition = new Vector3( -239, -419, 0 );
      pTitleTransform.localRotation = Quaternion.identity;
      pTitleTransform.localScale = new Vector3( 111, 111, 1 );
    }
  }


  public void SetLoadingText( string _Message )
  {
    m_LoginStateLabel.text = _Message;
  }


  public void OpenWindow()
  {
    m_MainPanel.SetActive( true );

  }

  public void CloseWindow()
  {
    // Nothing happens before InitGUI has set the panel. After the title is destroyed,
    // UnloadUnusedAssets can free the assets it used.
    if ( m_MainPanel != null ) {
      m_MainPanel.SetActive( false );
      GameObject.Destroy( m_pTitleObj );
      Resources.UnloadUnusedAssets();
    }
  }

}
