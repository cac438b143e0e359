/*
 * Fills a UIGrid with one row per mail in the player's role data each time the component is
 * enabled, reusing rows found by name and creating missing ones from EmailPrefab. mInstance holds
 * the enabled instance, so other code can call UpdateEmailList to refresh it.
 */
using UnityEngine;
using Client;
using GameServer.Model;
using System.Collections.Generic;

/// <summary>
/// The mail window (EmailPanel): one row per mail of the player, named Email00, Email01, ...
/// </summary>
public class EmailController : MonoBehaviour
{
    public static EmailController mInstance;
    public GameObject EmailPrefab;
    public UIGrid EmailList;

    void OnEnable()
    {
        mInstance = this;
        UpdateEmailList(true);
    }

    void OnDisable()
    {
        mInstance = null;
    }

    public void UpdateEmailList(bool reposition)
    {
        List<Sys_User_Email> emails = GameRoleData.RoleData.roleInfo.Sys_User_Emails;
        for (int i = 0; i < emails.Count; i++)
        {
            // i.ToString("00") pads to two digits: mail 3 is Email03 and mail 12 is Email12; past
            // 99 the name grows to three digits.
            Transform row = EmailList.transform.FindChild("Email" + i.ToString("00"));
            if (row == null)
            {
                row = CommonMethod.CreatePrefab(EmailPrefab, EmailList.transform, "Email" + i.ToString("00"));
            }
            row.FindChild("LabelTitle").GetComponent<UILabel>().text = emails[i].sender_su_name + ":" + emails[i].suem_content;
        }
        if (reposition)
        {
            EmailList.Reposition();
        }
    }
}
