/*
 * A warehouse panel for bulk-selling equipment by quality tier, or bulk-processing the other
 * warehouse item type. Each time it is shown, OnEnable reads the shared WarehouseTypeController
 * type and the role's equipment list, counts unattached items per tier and writes those counts
 * into four buttons. A button click sends the warehouse type and chosen tier to the server. The
 * server's result comes back through SellItemByQuality, which reports any gain and hides the
 * panel, so the next show recounts.
 */
using Client;
using GameServer;
using GameServer.Model;
using GameServer.ShareModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BatchSellController : MonoBehaviour
{
    /// <summary>
    /// Needs at least four labels in tier order. Each label's parent is the button, and each button
    /// has a "GameObject/Label" child for its action text.
    /// </summary>
    public List<UILabel> BtnLabels;
    private List<string> EquipmentStrings;
    private List<string> UpanishadStrings;
    /// <summary>
    /// Index 0 of each list is the title and index 1 the description. OnEnable picks the list by
    /// warehouse type.
    /// </summary>
    public BatchSellController()
    {
        EquipmentStrings = new List<string>() {
            "批量卖出",
            "已强化的装备不会自动卖出"
        };
        UpanishadStrings = new List<string>() {
            "批量领悟",
            "已升级的奥义不会自动领悟"
        };
    }

    private void Awake()
    {
        // Registers SellItemByQuality by name with one int parameter, so the client environment
        // can call it on this instance when the server replies.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "SellItemByQuality", new System.Type[] { typeof(int) });
    }

    [GameLib.GameService.CommandID(0x14), GameLib.GameService.MethodType(GameLib.GameService.MethodTypeEnum.Empty)]
    public void SellItemByQuality(int Money)
    {
        // A zero or negative amount shows no message, but the panel still closes.
        if (Money > 0)
        {
            WindowsManager.ShowMessage.Show(string.Concat(new object[]
            {
                "获得",
                Money,
                (WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment ? "贝里" : "奥义")
            }), null);
        }
        // Closing means a later reopen runs OnEnable again, so the counts include items the server
        // just removed.
        OnClickClose();
    }

    private void OnEnable()
    {
        base.transform.FindChild("LabelTitle").GetComponent<UILabel>().text = ((WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment) ? this.EquipmentStrings[0] : this.UpanishadStrings[0]);
        base.transform.FindChild("LabelDesc").GetComponent<UILabel>().text = ((WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment) ? this.EquipmentStrings[1] : this.UpanishadStrings[1]);
        string kindName = (WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment) ? "装备" : "奥义";
        // The Fourth-tier button is only visible for Equipment. For other types it is hidden, but
        // its label is still filled in below.
        BtnLabels[0].transform.parent.gameObject.SetActive(WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment);
        List<Sys_User_Equipment> source = null;
        if (WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment)
        {
            // sub_id == 0 keeps items not attached to anything. Equip types below TypeLine count
            // as equipment and those above as the other kind. An item whose type equals TypeLine
            // is in neither list.
            source = (from c in GameRoleData.RoleData.roleInfo.Sys_User_Equipments
                      where c.sub_id == 0L && c.sue_equip_type < (int)EquipType.TypeLine
                      select c).ToList<Sys_User_Equipment>();
        }
        else if (WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Internal)
        {
            source = (from c in GameRoleData.RoleData.roleInfo.Sys_User_Equipments
                      where c.sub_id == 0L && c.sue_equip_type > (int)EquipType.TypeLine
                      select c).ToList<Sys_User_Equipment>();
        }
        // Each tier is filtered on its own, so items with any other quality value appear in no
        // button's count.
        List<Sys_User_Equipment> fourthItems = (from c in source
                                          where c.sue_quality == (int)Quality.Fourth
                                          select c).ToList<Sys_User_Equipment>();
        List<Sys_User_Equipment> thirdItems = (from c in source
                                          where c.sue_quality == (int)Quality.Third
                                          select c).ToList<Sys_User_Equipment>();
        List<Sys_User_Equipment> secondItems = (from c in source
                                          where c.sue_quality == (int)Quality.Second
                                          select c).ToList<Sys_User_Equipment>();
        List<Sys_User_Equipment> firstItems = (from c in source
                                          where c.sue_quality == (int)Quality.First
                                          select c).ToList<Sys_User_Equipment>();
        Debug.Log(fourthItems.Count + "," + thirdItems.Count + "," + secondItems.Count + "," + firstItems.Count);
        // The label is the tier text, the kind name, "*" and the count, so three matching items
        // end in "*3".
        this.BtnLabels[0].text = GameLanguage.QualityText[(int)Quality.Fourth] + kindName + "*" + ((fourthItems == null) ? 0 : fourthItems.Count);
        this.BtnLabels[1].text = GameLanguage.QualityText[(int)Quality.Third] + kindName + "*" + ((thirdItems == null) ? 0 : thirdItems.Count);
        this.BtnLabels[2].text = GameLanguage.QualityText[(int)Quality.Second] + kindName + "*" + ((secondItems == null) ? 0 : secondItems.Count);
        this.BtnLabels[3].text = GameLanguage.QualityText[(int)Quality.First] + kindName + "*" + ((firstItems == null) ? 0 : firstItems.Count);
        // The action text on all four buttons is rewritten each time the panel is enabled, so it
        // always matches the current warehouse type.
        if (WarehouseTypeController.mInstance.Type == GameServer.ShareModel.GameItemType.Equipment)
        {
            this.BtnLabels[0].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "卖出";
            this.BtnLabels[1].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "卖出";
            this.BtnLabels[2].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "卖出";
            this.BtnLabels[3].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "卖出";
        }
        else
        {
            this.BtnLabels[0].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "领悟";
            this.BtnLabels[1].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "领悟";
            this.BtnLabels[2].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "领悟";
            this.BtnLabels[3].transform.parent.FindChild("GameObject/Label").GetComponent<UILabel>().text = "领悟";
        }
    }

    /// <summary>
    /// Each button sells the tier whose count its label shows: Btn0 Fourth, up to Btn3 First.
    /// </summary>
    private void OnClickSell(GameObject go)
    {
        // None acts as a sentinel. A button whose name is not Btn0 to Btn3 leaves it unchanged,
        // and nothing is sent.
        Quality quality = Quality.None;
        if (go.name == "Btn0")
        {
            quality = Quality.Fourth;
        }
        else if (go.name == "Btn1")
        {
            quality = Quality.Third;
        }
        else if (go.name == "Btn2")
        {
            quality = Quality.Second;
        }
        else if (go.name == "Btn3")
        {
            quality = Quality.First;
        }
        if (quality != Quality.None)
        {
            // The server picks the items itself from the type and tier. The panel only updates
            // when the reply reaches SellItemByQuality.
            CommonMethod.SendMsg(GameServer.IService.ServerCommand.SellItemByQuality, new object[] { WarehouseTypeController.mInstance.Type, quality }, true);
        }
    }

    private void OnClickClose()
    {
        // The panel is only deactivated, not destroyed, so the registered instance stays valid for
        // later server calls.
        base.gameObject.SetActive(false);
    }
}
