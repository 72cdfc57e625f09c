/*
 * Controls one reward chest in a stage-clear item draw, along with the weapon it reveals. SetItem
 * builds a display-only WeaponItem from a WeaponTable row. SetDefaultPos, Shuffle, MoveCenter and
 * MoveDown place or tween the chest with iTween. ClickIcon acts only when the chest is closed and
 * opening is allowed; it blocks further openings through the gotcha window, reports its index and
 * sets the animator's Touch flag. EndChastOpenAnimation shows the result face, reports the open
 * state to the gotcha window and posts an NPC notice chosen by the weapon's level and
 * wear_unit_id.
 */
using UnityEngine;
using System.Collections;

public class StageClearObtainedItemICon : MonoBehaviour {
    /// <summary>
    /// Position of this chest among its siblings, passed to the gotcha window when it is clicked.
    /// </summary>
    public int m_Index;

    public GameObject m_ChastRoot;
    public GameObject m_ResultRoot;

    public WeaponIcon m_WeaponIcon;

    public Animator m_ChastAnimator;
    public GameObject m_OpenEffectRootObj;
    public GameObject m_BlackMask;

    public UILabel m_ItemName;
    public UISpriteAnimation2 m_GlossEffect;
    public UISprite m_ResultBGSprite;

    /// <summary>
    /// Set on click and cleared by Reset. A second click on an open chest does nothing.
    /// </summary>
    public bool m_isOpen;
    /// <summary>
    /// Set only through SetOpenAble. ClickIcon does nothing while it is false.
    /// </summary>
    bool m_isOpenAble;

    void Awake()
    {
    }

    /// <summary>
    /// ShowItem turns the result face toward the viewer first. The open effect and gloss are then
    /// enabled and the black mask is hidden.
    /// </summary>
    public void EndChastOpenAnimation()
    {
        ShowItem();

        m_OpenEffectRootObj.SetActive(true);
        Main.m_ItemGotchaWindow.SetState(ItemGotchaState.OPENEND);
        m_BlackMask.SetActive(false);

        m_GlossEffect.gameObject.SetActive(true);

        // Notice texts 211 to 215 are used when wear_unit_id is 4 and 200 to 204 otherwise, one
        // for each weapon level from 1 to 5. Any other level posts no notice.
        if (m_WeaponIcon.m_pWeaponItem.m_pWPT.wear_unit_id == 4)
        {
            switch (m_WeaponIcon.m_pWeaponItem.m_pWPT.weapon_lv)
            {
                case 1:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(211));
                    break;
                case 2:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(212));
                    break;
                case 3:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(213));
                    break;
                case 4:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(214));
                    break;
                case 5:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(215));
                    break;
            }
        }
        else
        {
            switch (m_WeaponIcon.m_pWeaponItem.m_pWPT.weapon_lv)
            {
                case 1:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(200));
                    break;
                case 2:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(201));
                    break;
                case 3:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(202));
                    break;
                case 4:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(203));
                    break;
                case 5:
                    Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.Notice, ErrorList.GetErrorText(204));
                    break;
            }
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Clears the open flag and the Touch flag, hides the effects and restores the mask. It then
    /// calls ShowItem, so the result face is the one shown afterwards.
    /// </summary>
    public void Reset()
    {
        m_isOpen = false;

        m_ChastAnimator.SetBool("Touch", false);

        m_OpenEffectRootObj.SetActive(false);
        m_BlackMask.SetActive(true);

        m_GlossEffect.gameObject.SetActive(false);

        ShowItem();
    }

    /// <summary>
    /// Only the table row and its multiply value are filled in; this WeaponItem exists only to feed
    /// the icon.
    /// </summary>
    public void SetItem(WeaponTable _WeaponTable)
    {
        //가짜로 정보 만들어서 준다
        WeaponItem pWeaponItem;
        pWeaponItem = new WeaponItem();

        pWeaponItem.m_pWPT = _WeaponTable;

        pWeaponItem.m_MultipleAddValue = pWeaponItem.m_pWPT.weapon_multipleAdd;

        m_WeaponIcon.SetData(pWeaponItem);
        m_ItemName.text = string.Format("{0}", pWeaponItem.m_pWPT.weapon_name);

        m_ItemName.color = Color.white;
    }

    /// <summary>
    /// The result root turns edge-on to 90 at once, and the chest root turns to face the viewer at
    /// 0 after a 0.15 s delay, so the result is hidden before the chest appears.
    /// </summary>
    public void ShowChast()
    {
        Hashtable ht = new Hashtable();
        ht.Add("y", 0f);
        ht.Add("time", 0.15f);
        ht.Add("delay", 0.15f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.easeInOutCirc);

        iTween.RotateTo(m_ChastRoot, ht);

        Hashtable ht2 = new Hashtable();
        ht2.Add("y", 90f);
        ht2.Add("time", 0.15f);
        ht2.Add("delay", 0f);
        ht2.Add("islocal", true);
        ht2.Add("easetype", iTween.EaseType.easeInOutCirc);

        iTween.RotateTo(m_ResultRoot, ht2);
    }

    void ShowItemEnd()
    {
        // Starts the result at zero size so that PopUp's easeOutBack tween grows it back to full
        // size.
        m_ResultRoot.transform.localScale = new Vector3(0f, 0f, 1f);
        PopUp();
    }

    /// <summary>
    /// An instant (time 0) swap puts the chest edge-on at 90 and the result facing at 0. When it
    /// completes, ShowItemEnd shrinks the result to zero and PopUp grows it back.
    /// </summary>
    public void ShowItem()
    {
        Hashtable ht = new Hashtable();
        ht.Add("y", 90f);
        ht.Add("time", 0f);
        ht.Add("delay", 0f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.easeInOutCirc);

        iTween.RotateTo(m_ChastRoot, ht);

        Hashtable ht2 = new Hashtable();
        ht2.Add("y", 0f);
        ht2.Add("time", 0f);
        ht2.Add("delay", 0f);
        ht2.Add("islocal", true);
        ht2.Add("onComplete", "ShowItemEnd");
        ht2.Add("onCompleteTarget", gameObject);
        ht2.Add("easetype", iTween.EaseType.easeInOutCirc);

        iTween.RotateTo(m_ResultRoot, ht2);
    }

    public void MoveCenter()
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(0f, 0f, 0f));
        ht.Add("easetype", iTween.EaseType.easeInQuart);
        ht.Add("time", 150 * 0.001f);
        ht.Add("delay", 0f);
        ht.Add("islocal", true);
        iTween.MoveTo(base.gameObject, ht);
    }

    public void MoveDown()
    {
        Hashtable ht = new Hashtable();
        Vector3 pDownPos = this.transform.localPosition;

        // Only y changes, so the chest drops to -800 in local space and keeps its x.
        pDownPos.y = -800;
        ht.Add("position", pDownPos);
        ht.Add("easetype", iTween.EaseType.easeInQuart);
        ht.Add("time", 150 * 0.001f);
        ht.Add("delay", 0f);
        ht.Add("islocal", true);
        iTween.MoveTo(base.gameObject, ht);
    }

    public void PopUp()
    {

        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(1f, 1f, 1f));
        ht.Add("time", 250 * 0.001f);
        ht.Add("delay", 0f);
        ht.Add("easetype", iTween.EaseType.easeOutBack);

        iTween.ScaleTo(m_ResultRoot.gameObject, ht);
    }

    public void Shuffle(int _iCnt, int _iMaxCnt)
    {
        Hashtable ht = new Hashtable();
        Vector3 pPos = new Vector3(0f, 0f, 0f);
        // Slots are 180 apart and centred on 0. With 3 slots, indices 0, 1 and 2 go to -180, 0 and
        // 180; with 4 slots they go to -270, -90, 90 and 270.
        pPos.x = _iCnt * 180f - 180f * (_iMaxCnt - 1) / 2;

        ht.Add("position", pPos);
        ht.Add("easetype", iTween.EaseType.easeInQuart);
        ht.Add("time", 150 * 0.001f);
        ht.Add("delay", 0f);
        ht.Add("islocal", true);
        iTween.MoveTo(base.gameObject, ht);
    }

    public void SetDefaultPos(int _iCnt, int _iMaxCnt)
    {
        Vector3 pPos;
        pPos = new Vector3(0f, 0f, 0f);
        // Uses the same layout as Shuffle but places the chest immediately instead of tweening it.
        pPos.x = _iCnt * 180f - 180f * (_iMaxCnt - 1) / 2;

        base.gameObject.transform.localPosition = pPos;
    }

    public void SetOpenAble(bool _isAble)
    {
        m_isOpenAble = _isAble;
    }

    void ClickIcon()
    {
        if (m_isOpen)
        {
            return;
        }

        if (!m_isOpenAble)
        {
            return;
        }

        Main.m_ItemGotchaWindow.SetChastOpenAble(false);

        Main.m_ItemGotchaWindow.ClickChast(m_Index);

        // The open flag is set after the gotcha window has been told about this index.
        m_isOpen = true;

        m_ChastAnimator.SetBool("Touch", true);
    }
}
