/*
 * Lists the player's companions that have no placement (sub_equip_pos 0), sorted by sub_FC from
 * highest, and can filter them by quality. Enabling the panel stores it in mInstance, labels each
 * quality toggle from the number in its name, and builds the list. Clicking a toggle sets
 * CurrQuality, and its setter rebuilds the list. Items are paired with grid rows by the row's
 * zero-padded index name.
 */
using UnityEngine;
using System.Linq;
using GameServer.Model;
using System.Collections.Generic;
using GameServer.BaseModel;
using Client;
using GameServer.IService;
using GameServer.ShareModel;

public class SelectBabyController : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so this is null whenever the panel is closed.
    /// </summary>
    public static SelectBabyController mInstance = null;
    public static int current_pos = 0;
    public Transform UIToggles;
    public Transform BabyList;
    public GameObject BabyPrefab;
    public int currQuality = 0;
    /// <summary>
    /// Use this property and not the field to change quality: the setter rebuilds the list, but
    /// writing currQuality directly does not.
    /// </summary>
    public int CurrQuality
    {
        get
        {
            return currQuality;
        }
        set
        {
            currQuality = value;
            UpdateInfo();
        }
    }
    void OnEnable()
    {
        mInstance = this;
        foreach (UIToggle tog in UIToggles.GetComponentsInChildren<UIToggle>())
        {
            // Each toggle's name must be an integer quality, because int.Parse throws
            // FormatException on any other text; keys missing from QualityText get a fixed
            // fallback label.
            int quality = int.Parse(tog.name);
            if (GameLanguage.QualityText.ContainsKey(quality))
            {
                tog.transform.FindChild("Label").GetComponent<UILabel>().text = GameLanguage.QualityText[quality];
            }
            else
            {
                tog.transform.FindChild("Label").GetComponent<UILabel>().text = "全部";
            }
        }
        // On enable, the list is rebuilt for the current quality, since companions may have been
        // placed or gained while the panel was closed.
        UpdateInfo();
    }
    void OnDisable()
    {
        mInstance = null;
    }
    void UpdateInfo()
    {
        List<Sys_User_Baby> items = new List<Sys_User_Baby>();
        // Quality.None means no quality filter: every unplaced companion is listed.
        if (CurrQuality == (int)Quality.None)
        {
            items = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0).OrderByDescending(c => c.sub_FC).ToList();
        }
        else
        {
            items = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0 && c.sub_quality == CurrQuality).OrderByDescending(c => c.sub_FC).ToList();
        }
        // Rows are looked up as "Baby" plus a two-digit index, so index 7 gives Baby07. A row is
        // built from BabyPrefab only when it is missing, so rows are reused across refreshes.
        for (int i = 0; i < items.Count; i++)
        {
            Transform temp = BabyList.FindChild("Baby" + i.ToString("00"));
            if (temp == null)
            {
                temp = CommonMethod.CreatePrefab(BabyPrefab, BabyList, "Baby" + i.ToString("00"));
            }
            temp.GetComponent<SelectBabyObject>().mUserBaby = items[i];
        }
        // Leftover rows are kept but emptied. For example, with six rows and two items, Baby02 to
        // Baby05 get a null companion.
        for (int i = items.Count; i < BabyList.childCount; i++)
        {
            BabyList.FindChild("Baby" + i.ToString("00")).GetComponent<SelectBabyObject>().mUserBaby = null;
        }
        BabyList.GetComponent<UIGrid>().Reposition();
        BabyList.GetComponent<UIScrollView>().ResetPosition();
        // Scrolling is turned on only for four or more items, so a shorter list stays at its reset
        // position.
        BabyList.GetComponent<UIScrollView>().enabled = items.Count >= 4;
    }

    /// <summary>
    /// Called when [click check quality].
    /// </summary>
    public void OnClickCheckQuality(GameObject go)
    {
        // The clicked toggle's name is its quality number and is parsed the same way as in
        // OnEnable.
        CurrQuality = int.Parse(go.name);
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
