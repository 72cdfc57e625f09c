/*
 * Shows a short popup for a weapon won from a boss, and parses the server's item reply. OpenWindow
 * fills the icon and name, then shows the panel after 0.7 s, and Update closes it once its 1 s
 * lifetime runs out. RES_GetRandomItem turns each reply row into an inventory weapon or gold, plus
 * a drop and a result entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class WeaponGetWindow : MonoBehaviour
{
    bool m_isVisible = false;

    /// <summary>
    /// Reset to 1 s in OpenDelay, so the panel stays up for about 1 s after appearing.
    /// </summary>
    float m_LifeTime = 1.0f;

    NGUI_MyPanelManager     m_MainPanel;

    WeaponIcon              m_WeaponIcon;             // 이게 가장 큰 폰트로 돼있네. 다른 것보다 100은
    UILabel                 m_WeaponNameLabel;        // 50 어떤건 30
    UILabel                 m_WeaponGradeLabel;       // 20

    bool                    m_InitGUI = false;

    public void InitGUI()
    {
        if (m_InitGUI) return;
        m_InitGUI = true;

        m_MainPanel     = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(IDList.WEAPONGET_PANEL);
        m_WeaponIcon    = NGUI_IDManager.FindInID<WeaponIcon>(IDList.WEAPONGET_GETWEAPON_WEAPONICON); // 장비 칸
        m_WeaponNameLabel = NGUI_IDManager.FindInID<UILabel>(IDList.WEAPONGET_GETWEAPON_NAME); // 새겨진 무기 이름
    }


    // Update is called once per frame
    void Update()
    {
        if (m_isVisible)
        {
            m_LifeTime -= Time.deltaTime;

            if (m_LifeTime < 0.0f)
                CloseWindow();
        }
    }

    /// <summary>
    /// Maps grades 1 to 5 onto D, C, B, A and S, and anything else gives an empty string.
    /// </summary>
    string GetWeaponItemGradeText(int _iGrade)
    {
        switch (_iGrade)
        {
            case 1:
                return ("D");
            case 2:
                return ("C");
            case 3:
                return ("B");
            case 4:
                return ("A");
            case 5:
                return ("S");
        }

        return string.Empty;
    }

    IEnumerator OpenDelay()
    {
        yield return new WaitForSeconds(0.7f);
        m_MainPanel.BringIn();
        m_isVisible = true;
        m_LifeTime = 1.0f;

        yield return null;
    }

    /// <summary>
    /// Calling again before the delay ends starts another OpenDelay, and each one resets the
    /// lifetime.
    /// </summary>
    public void OpenWindow(WeaponItem _pWeaponItem)
    {
        m_WeaponIcon.SetData(_pWeaponItem);
        m_WeaponNameLabel.text = string.Format("{0}", _pWeaponItem.m_pWPT.weapon_name);
        StartCoroutine(OpenDelay());
    }

    public void CloseWindow()
    {
        m_MainPanel.Dismiss();

        m_isVisible = false;
    }

    public string RES_GetRandomItem(string _Result, string _text)
    {
        // _Result:
        // 0: 데이터 가져오기 오류(GET_BOSSKILLITEM)
        // 1: 옴(BossKillItem Insert)
        // 2: 중복됨(이미 KILL처리됨)
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "보스처리후 아이템 획득 데이터 가져오기 실패");
                break;
            case "2": 
                break;
            case "1":
                // The loop below stops one row short, so text ending in '&' leaves an empty last
                // piece that is never parsed; one row followed by '&' splits into two pieces, and
                // only the first is processed.
                string[] Rows = _text.Split('&');
                string[][] Cells = new string[Rows.Length][];
                for (int i = 0; i < Rows.Length; i++) 
                    Cells[i] = Rows[i].Split('`');


                for (int i = 0; i < Cells.Length - 1; i++)
                {
                    // Cells hold, in order, the item index, unique id, value, monster unique index
                    // and coin flag. The value parses with the invariant culture, so '.' is the
                    // decimal point.
                    float tmpValue = float.Parse(Cells[i][2], System.Globalization.CultureInfo.InvariantCulture);
                    int tmpItemIndex = int.Parse(Cells[i][0]);
                    string tmpUniqueIndex = Cells[i][1];
                    long tmpMonsterUniqueIndex = long.Parse(Cells[i][3]);
                    long tmpIsCoin = long.Parse(Cells[i][4]);

                    WeaponItem newWeapon = null;
                    // A flag of -1 adds a real weapon to the inventory. Any other flag gives gold
                    // equal to the value truncated to an int (3.5 becomes 3), with a table-only
                    // item for the popup.
                    if (tmpIsCoin == -1) {
                        newWeapon = Main.m_UserData.m_WeaponInven.AddWeaponItem(tmpItemIndex, tmpUniqueIndex, tmpValue, 0);
                    }
                    else {
                        newWeapon = new WeaponItem(); 
                        newWeapon.m_pWPT = Main.m_GameTableManager.Find_WPT_Table(tmpItemIndex);     // 카드 종류는 일단 보스 제외하고 나옴 킬 하면 
                        Main.m_UserData.AddImageGold((int)tmpValue);
                        Main.m_UserData.AddInGameRealGold((int)tmpValue);
                    }

                    // The popup appears only during play, but the drop and the result entry are
                    // recorded either way.
                    if (Main.m_Stage.GetState() == GAMEROOMSTATE.PLAYING) 
                        Main.m_WeaponGetWindow.OpenWindow(newWeapon);

                    Main.m_EnemyDieDropItemManager.CreateEnemyDieDropItem(DropItemType.WEAPON, tmpItemIndex, Vector3.zero, tmpMonsterUniqueIndex);

                    Main.m_StageResultWindow.AddObtainedBossItem(tmpItemIndex);
                }
                break;
        }
        // Cleared for every result code. If a number is malformed, Parse throws above and this
        // line is not reached.
        Main.m_PHPServerLayer.m_BossKillItemSendReq = false;
        return _Result;
    }
}
