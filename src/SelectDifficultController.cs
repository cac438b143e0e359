/*
 * Fills a difficulty-selection panel for one copy group and starts a fight when a difficulty is
 * chosen. Assigning mData triggers the refresh: null hides the panel, otherwise each child under
 * Buttons is bound to a matching copy from the global base data. Children beyond the number of
 * copies are hidden, and copies beyond the child count get no button. Each bound child carries its
 * copy id in its name, which the click handler parses back to request the fight and then hide the
 * panel.
 */
using System.Linq;
using UnityEngine;
using GameServer.BaseModel;
using GameServer.IService;
using Client;
using GameServer.ShareModel;


public class SelectDifficultController : MonoBehaviour
{
    private Base_Copy_Group data;
    public UILabel LabelName;
    public Transform Buttons;

    /// <summary>
    /// Every assignment re-runs UpdateInfo, even with the same group.
    /// </summary>
    public Base_Copy_Group mData
    {
        get { return data; }
        set
        {
            data = value;
            UpdateInfo();
        }
    }

    private void UpdateInfo()
    {
        if (mData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        LabelName.text = mData.bcg_name;

        // Matches keep base-data order, so child i always shows the i-th copy of the group.
        var copys = GameBaseData.BaseDatas.Base_Copys.Where(c => c.bcg_id == mData.bcg_id).ToList();
        for (int i = 0; i < Buttons.childCount; i++)
        {
            Transform child = Buttons.GetChild(i);
            if (i < copys.Count)
            {
                child.gameObject.SetActive(true);
                // OnClickButtons reads the copy id back from this name.
                child.name = copys[i].bc_id.ToString();
                child.FindChild("GameObject/LabelName").GetComponent<UILabel>().text = copys[i].bc_name;
                // Example: at player level 20 and a bc_level of 25, the button is disabled, the
                // sprite turns black, and the label shows 25 with the level-requirement text.
                if (GameRoleData.RoleData.PlayerLevel >= copys[i].bc_level)
                {
                    child.GetComponent<UIButtonMessage>().enabled = true;
                    child.FindChild("GameObject/Sprite").GetComponent<UISprite>().color = Color.white;
                    child.FindChild("LabelCondition").GetComponent<UILabel>().text = "可挑战";
                    CommonMethod.SetLabelColor(child.FindChild("LabelCondition").GetComponent<UILabel>(), "21ee34");
                }
                else
                {
                    child.GetComponent<UIButtonMessage>().enabled = false;
                    child.FindChild("GameObject/Sprite").GetComponent<UISprite>().color = Color.black;
                    child.FindChild("LabelCondition").GetComponent<UILabel>().text = copys[i].bc_level + "级可挑战";
                    CommonMethod.SetLabelColor(child.FindChild("LabelCondition").GetComponent<UILabel>(), "fa66f8");
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    private void OnClickButtons(GameObject go)
    {
        // The name is the id written by UpdateInfo.
        int copyId = int.Parse(go.name);
        Base_Copy copy = GameBaseData.BaseDatas.Base_Copys.FirstOrDefault(c=>c.bc_id == copyId);
        BattleController.flagString = copy.bc_name;
        CommonMethod.SendMsg(ServerCommand.SetCopyFight, new object[] { copyId, FightExtraMsg.DailyCopy }, true);
        OnClickClose();
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
