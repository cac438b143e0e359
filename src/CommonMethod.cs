using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Client;
using GameServer.IService;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.ShareModel;
using GameServer.Service.Fight;

/// <summary>
/// Helpers shared by the screens: requests to the game server, prefab rows, money and pack checks,
/// sprites, colours and the attribute and fate rules applied to display.
/// </summary>
public static class CommonMethod
{
    /// <summary>
    /// Sends command cmd with the in-parameters of its IServerService method. With wait the wait
    /// overlay shows until the reply arrives (Env.OnReportInfo clears it).
    /// </summary>
    public static void SendMsg(ServerCommand cmd, object[] args = null, bool wait = false)
    {
        if (wait)
        {
            LoadingController.WaitData(true);
        }
        Env.TheU3DClient.BeginInvokeServiceService((int)cmd, args ?? new object[0]);
    }

    public static void SendMsg(ServerCommand cmd, object arg)
    {
        SendMsg(cmd, new object[] { arg });
    }

    public static Transform CreatePrefab(string resPath, string parentPath, string name)
    {
        return CreatePrefab(Resources.Load(resPath) as GameObject, GameObject.Find(parentPath).transform, name);
    }

    public static Transform CreatePrefab(string resPath, Transform parent, string name = "")
    {
        return CreatePrefab(Resources.Load(resPath) as GameObject, parent, name);
    }

    /// <summary>
    /// Instantiates prefab under parent, named name, or after the prefab when name is empty.
    /// </summary>
    public static Transform CreatePrefab(GameObject prefab, Transform parent, string name = "")
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = string.IsNullOrEmpty(name) ? prefab.name : name;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.gameObject.layer;
        return go.transform;
    }

    /// <summary>
    /// 100000 and more are shown in units of ten thousand, e.g. 1234567 gives "123万".
    /// </summary>
    public static string SwapNum(long n)
    {
        return n >= 100000 ? n / 10000 + "万" : n.ToString();
    }

    public static string SwapNum(this int n)
    {
        return SwapNum((long)n);
    }

    public static void SetMoneyIcon(int moneyType, UISprite icon)
    {
        string sprite = moneyType == (int)DataType.Coin ? "money" : moneyType == (int)DataType.Gold ? "gold" : ((DataType)moneyType).ToString().ToLower();
        SetSprite("Atlas/Common/UI/UI_1", sprite, icon);
    }

    public static void SetMoneyValue(int moneyType, string text, UISprite icon, UILabel label)
    {
        SetMoneyIcon(moneyType, icon);
        label.text = text;
    }

    /// <summary>
    /// True when the balance of DataType moneyType (VIP: the VIP level) reaches value; otherwise a
    /// toast says what is short. Other codes are left to the server.
    /// </summary>
    public static bool HaveEnoughMoney(int moneyType, int value)
    {
        RoleData role = GameRoleData.RoleData.roleInfo;
        long have;
        string name;
        switch ((DataType)moneyType)
        {
            case DataType.Coin:
                have = role.Sys_User.su_coin;
                name = GameLanguage.MoneyText;
                break;
            case DataType.Gold:
                have = role.Sys_User.su_gold;
                name = GameLanguage.IngotText;
                break;
            case DataType.Reputation:
                have = role.Sys_User.su_reputation;
                name = GameLanguage.ReputationText;
                break;
            case DataType.UnionWeath:
                have = role.Sys_User_Union == null ? 0 : role.Sys_User_Union.suu_weath;
                name = GameLanguage.UnionWeathText;
                break;
            case DataType.FushionValue:
                have = role.Sys_User_Fusion.suf_fusion_value;
                name = GameLanguage.FushionValueText;
                break;
            case DataType.HoneValue:
                have = role.Sys_User_Internals.sui_hone_value;
                name = GameLanguage.HoneText;
                break;
            case DataType.VIP:
                have = role.Sys_User.su_vip;
                name = GameLanguage.VipText + GameLanguage.LevelText;
                break;
            default:
                return true;
        }
        if (have >= value)
        {
            return true;
        }
        WindowsManager.ShowMessage.Show(name + "不足.");
        return false;
    }

    /// <summary>
    /// True when the store of GameItemType gameItemType has room for count more, counted as the
    /// warehouse counts it (WarehouseTypeController.UpdateInfo). showTip false checks silently.
    /// </summary>
    public static bool HaveEnoughPack(int gameItemType, int count, bool showTip = true)
    {
        RoleData role = GameRoleData.RoleData.roleInfo;
        int used;
        switch ((GameItemType)gameItemType)
        {
            case GameItemType.Equipment:
                used = role.Sys_User_Equipments.Count(c => c.sub_id == 0 && c.sue_equip_type < (int)EquipType.TypeLine);
                break;
            case GameItemType.Internal:
                used = role.Sys_User_Equipments.Count(c => c.sub_id == 0 && c.sue_equip_type > (int)EquipType.TypeLine);
                break;
            case GameItemType.Baby:
                used = role.Sys_User_Babys.Count(c => c.sub_equip_pos == 0);
                break;
            case GameItemType.Item:
                used = role.Sys_User_Items.Count(c => c.sui_num > 0);
                break;
            default:
                return true;
        }
        Sys_User_Pack pack = role.Sys_User_Packs.FirstOrDefault(c => c.sup_type == gameItemType);
        if (count <= 0 || used + count <= (pack == null ? 0 : pack.sup_num))
        {
            return true;
        }
        if (showTip)
        {
            WindowsManager.ShowMessage.Show("仓库已满.");
        }
        return false;
    }

    /// <summary>
    /// A size of zero keeps the sprite's size.
    /// </summary>
    public static void SetSprite(string atlasPath, string spriteName, UISprite target, Vector2 size = default(Vector2))
    {
        target.atlas = Resources.Load<UIAtlas>(atlasPath);
        target.spriteName = spriteName;
        if (size.x > 0 && size.y > 0)
        {
            target.width = (int)size.x;
            target.height = (int)size.y;
        }
    }

    public static void SetLabelColor(UILabel label, string hex)
    {
        label.color = HexToColor(hex);
    }

    public static void SetLabelColor(UILabel label, string topHex, string bottomHex)
    {
        label.gradientTop = HexToColor(topHex);
        label.gradientBottom = HexToColor(bottomHex);
    }

    public static void SetLabelColor(UILabel label, string hex, UILabel.Effect effect, string effectHex)
    {
        label.color = HexToColor(hex);
        label.effectStyle = effect;
        label.effectColor = HexToColor(effectHex);
    }

    public static void SetSpriteColor(UISprite sprite, Color color)
    {
        sprite.color = color;
    }

    static Color HexToColor(string hex)
    {
        int v = System.Convert.ToInt32(hex, 16);
        return new Color((v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
    }

    /// <summary>
    /// Shows the player's strongest deployed crew member as avatar; nothing changes without one.
    /// </summary>
    public static void SetMyAvatar(UISprite avatar, UISprite avatarBG)
    {
        Sys_User_Baby baby = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos > 0).OrderByDescending(c => c.sub_FC).FirstOrDefault();
        if (baby != null)
        {
            Item.ShowItem(GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == baby.bb_id), avatar, avatarBG);
        }
    }

    /// <summary>
    /// Adds value to the stat of attribute chosen by the AttributeType code, as FightGlobal does.
    /// </summary>
    public static void GetAttribute(GameServer.ShareModel.Attribute attribute, int attrType, int value)
    {
        Base_Attribute add = new Base_Attribute();
        FightGlobal.AddAttribute(add, (AttributeType)attrType, value);
        attribute.HP += add.ba_HP;
        attribute.ATC += add.ba_ATC;
        attribute.INP += add.ba_INP;
        attribute.DEF += add.ba_DEF;
        attribute.HIT += add.ba_HIT;
        attribute.AGL += add.ba_AGL;
        attribute.CRI += add.ba_CRI;
        attribute.TGN += add.ba_TGN;
    }

    public static long GetFC(GameServer.ShareModel.Attribute attribute)
    {
        return FightGlobal.StatisticsFC(new Base_Attribute
        {
            ba_HP = (int)attribute.HP,
            ba_ATC = (int)attribute.ATC,
            ba_INP = (int)attribute.INP,
            ba_DEF = (int)attribute.DEF,
            ba_HIT = (int)attribute.HIT,
            ba_AGL = (int)attribute.AGL,
            ba_CRI = (int)attribute.CRI,
            ba_TGN = (int)attribute.TGN
        });
    }

    /// <summary>
    /// Locked below the fate's unlock quality, else Reach when FateAddition's condition holds (as
    /// FateAddition applies it), else UnLocked. Returns the fate's description.
    /// </summary>
    public static string JudgeBabyFate(RoleData role, Sys_User_Baby baby, Base_Fate fate, out FateState state)
    {
        state = FateState.Locked;
        if (fate.bf_unlock_qulatity <= baby.sub_quality)
        {
            bool reach = false;
            switch ((FateType)fate.bf_type)
            {
                case FateType.BattleTogether:
                    reach = FateAddition.CheckBattleTogether(role.Sys_User_Babys.Where(c => c.sub_equip_pos > 0).ToList(), fate.bf_value);
                    break;
                case FateType.UseEquipment:
                    reach = FateAddition.CheckUseEquipment(role.Sys_User_Equipments.Where(c => c.sub_id == baby.sub_id).ToList(), fate.bf_value);
                    break;
                case FateType.UseEquipmentSeries:
                    reach = FateAddition.CheckUseEquipmentSeries(role.Sys_User_Equipments.Where(c => c.sub_id == baby.sub_id).ToList(), fate.bf_value);
                    break;
            }
            state = reach ? FateState.Reach : FateState.UnLocked;
        }
        return fate.bf_desc;
    }

    /// <summary>
    /// One line per item, each starting with a line break, e.g. "\n[21ee34]贝里*500[-]".
    /// </summary>
    public static string GetFightItemInfo(List<ItemValue> items)
    {
        string info = string.Empty;
        foreach (ItemValue item in items)
        {
            info += "\n" + Item.GetItemName(item, false, true);
        }
        return info;
    }
}
