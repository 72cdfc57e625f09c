/*
 * Board piece that plays sprite animations and, when matched, either grants gold for a coin or
 * registers a new unit with the stacking window. Reset chooses an animation prefix from the piece
 * ID and Select highlights the piece. Matched assigns the unit key that BoardPiece.FixedUpdate
 * later uses to find where the piece flies.
 */
using UnityEngine;

public class BoardPieceCircleBomb : BoardPiece
{
	[HideInInspector]
	public bool m_addedToClearAllPiecesWithIDsQueue = false;

    public UISprite m_UISprite;
    public UISpriteAnimation2 m_SpriteAnimation;
    public GameObject m_FocusObj;
    public Texture[] m_textures;


    /// <summary>
    /// Shared by every instance. Each non-coin match takes the next value, so the first match gives
    /// 1000001 and keys do not repeat within a run.
    /// </summary>
    private static int m_SpawnCharIndexCnt = 1000000;

	public void Start ()
	{
	
	}
	
	private void LateUpdate () {

    

	}

    public override void Reset()
    {
        if(m_FocusObj)//problem for coin 
        {
            m_FocusObj.SetActive(false);
        }
        base.Reset ();   
        transform.localScale = new Vector3(1.0f,1.0f,1.0f);

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(true, SoundManager.Sounds.SFX_EGG_GENERATE, false, 0.9f, 1.2f, true);
        }

        // Only IDs below the texture count get a prefix. For example, five textures allow IDs 0 to
        // 4.
        if(m_textures.Length > m_unqiueBoardPieceID)
        {
            print(m_unqiueBoardPieceID);
            switch (m_unqiueBoardPieceID)
            {
                case 0:
                    m_SpriteAnimation.namePrefix = "ui_knight05_off_";
                    break;
                case 1:
                    m_SpriteAnimation.namePrefix = "ui_archer05_off_";
                    break;
                case 2:
                    m_SpriteAnimation.namePrefix = "ui_magician05_off_";
                    break;
                case 3:
                    m_SpriteAnimation.namePrefix = "ui_coin5_";
                    break;
                case 4:
                    m_SpriteAnimation.namePrefix = "ui_explorer05_off_";
                    break;
            }
        }

    }

    public override void Select()
    {
        if(m_FocusObj)
        {
            m_FocusObj.SetActive(true);
        }
        
        base.Select ();
        transform.localScale = new Vector3(1.2f,1.2f,1.0f);
    }
    public override void Matched()
    {
        // Raises the draw depth by 10 so the dying piece renders over its neighbours.
        m_UISprite.depth += 10;

        base.Matched();

			// Coins add 200 to both gold totals. Other IDs queue a unit of that type under the new
			// key.
			if(m_unqiueBoardPieceID == 3)
			{
			int amount = 200;

            Main.m_UserData.AddImageGold(amount);
            Main.m_UserData.AddInGameRealGold(amount);
		}
		else
		{
			m_SpawnCharIndexCnt++;
			m_StackCharIndex = m_SpawnCharIndexCnt;
            Main.m_StackingWindowManager.AddCharInfo((ARMYTYPE)m_unqiueBoardPieceID, 5, m_SpawnCharIndexCnt);
		}
	

       
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(true, SoundManager.Sounds.SFX_EGG_USE, false, 0.9f, 1.2f, true);
        }
    }
    /// <summary>
    /// Unlike Matched, this grants no gold and no unit, only the base scoring and the sound.
    /// </summary>
    public override void MatchedInstantly()
    {
        base.MatchedInstantly();

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(true, SoundManager.Sounds.SFX_EGG_USE, false, 0.9f, 1.2f, true);
        }
    }
}
