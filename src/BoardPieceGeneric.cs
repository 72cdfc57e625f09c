/*
 * Board piece whose look follows its ID. Reset shows a static off sprite, or the rainbow animation
 * for ID 5, and Select switches to the matching on animation. Both wrap BoardPiece's own Reset and
 * Select, which handle the selection flag and the rainbow ID.
 */
using UnityEngine;

public class BoardPieceGeneric : BoardPiece 
{
    public UISpriteAnimation2 m_SpriteAnimation;
    public UISprite m_UISprite;
    public GameObject m_FocusObj;
    public override void Reset()
    {
        if(m_FocusObj)
        {
            m_FocusObj.SetActive(false);
        }
        base.Reset ();
        transform.localScale = new Vector3(1.0f,1.0f,1.0f);

        // The animation is turned off first so that only ID 5 below turns it back on. IDs outside
        // 0 to 5 keep whatever sprite they already had.
        if (m_SpriteAnimation != null)
        {
            m_SpriteAnimation.enabled = false;
        }

        if (m_UISprite != null)
        {
            switch (m_unqiueBoardPieceID)
            {
                case 0:
                    m_UISprite.spriteName = "ui_knight01_off";
                    break;
                case 1:
                    m_UISprite.spriteName = "ui_archer01_off";
                    break;
                case 2:
                    m_UISprite.spriteName = "ui_magician01_off";
                    break;
                case 3:
                    m_UISprite.spriteName = "ui_coin_off";
                    break;
                case 4:
                    m_UISprite.spriteName = "ui_explorer01_off";
                    break;
                case 5:
                    if (m_SpriteAnimation != null)
                    {
                        m_SpriteAnimation.enabled = true;
                        m_SpriteAnimation.namePrefix = "ui_rainbow_off_";
                        m_SpriteAnimation.Reset();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the focus object and enlarges x and y by a fifth. For coins the static sprite is set
    /// as well.
    /// </summary>
    public override void Select()
    {
        if(m_FocusObj)
        {
            m_FocusObj.SetActive(true);
        }
        base.Select ();
        transform.localScale = new Vector3(1.2f,1.2f,1.0f);

        if (m_SpriteAnimation != null)
        {
            m_SpriteAnimation.enabled = true;

            switch (m_unqiueBoardPieceID)
            {
                case 0:
                    m_SpriteAnimation.namePrefix = "ui_knight01_on_";
                    break;
                case 1:
                    m_SpriteAnimation.namePrefix = "ui_archer01_on_";
                    break;
                case 2:
                    m_SpriteAnimation.namePrefix = "ui_magician01_on_";
                    break;
                case 3:
                    m_UISprite.spriteName = "ui_coin_off";
                    m_SpriteAnimation.namePrefix = "ui_coin_on";
                    break;
                case 4:
                    m_SpriteAnimation.namePrefix = "ui_explorer01_on_";
                    break;
                case 5:
                    m_SpriteAnimation.enabled = true;
                    m_SpriteAnimation.namePrefix = "ui_rainbow_on_";

                    break;
            }
            // Called after the prefix is chosen, for every ID, including ones that match no case.
            m_SpriteAnimation.Reset();
        }
    }

    public override void Matched()
    {
        // The higher depth keeps the matched piece drawn over the board while it flies off.
        m_UISprite.depth += 10;
		base.Matched ();
    }

}
