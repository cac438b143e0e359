/*
 * Edits two player settings, chat on or off and which equipment qualities are sold automatically,
 * and sends them to the server. OnEnable loads the stored settings into the toggles and into
 * qualitys. The click handlers then change only qualitys and isOpenChat, and the save button sends
 * both. Local settings are replaced only when the server's GameSeting reply reports success, which
 * also closes the panel.
 */
using UnityEngine;
using GameServer.BaseModel;
using GameLib.GameService;
using System.Collections.Generic;
using System;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.IService;
using Client;

public class GameSettingController : MonoBehaviour {

    void Awake()
    {
        // The name and parameter types must match the GameSeting handler below.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "GameSeting", typeof(Sys_User_Seting), typeof(bool));
    }

    void OnEnable()
    {
        UIToggle tgonset = transform.FindChild("ChatSetting/1").GetComponent<UIToggle>();
        UIToggle tgoffset = transform.FindChild("ChatSetting/0").GetComponent<UIToggle>();
        if (Client.GameRoleData.RoleData.roleInfo.Sys_User_Seting.sus_chat_open == 1)
        {
            tgonset.value = true;
            tgoffset.value = false;
        }
        else
        {
            tgonset.value = false;
            tgoffset.value = true;
        }
        // Every quality toggle is cleared and relabelled first, so only the qualities decoded from
        // the stored bit mask end up checked.
        foreach (var key in GameLanguage.QualityText)
        {
            UIToggle tg = transform.FindChild("AutoSellEquip/" + key.Key).GetComponent<UIToggle>();
            tg.value = false;

            UILabel lb = transform.FindChild("AutoSellEquip/" + key.Key + "/Label").GetComponent<UILabel>();
            lb.text = key.Value;
        }

        int sell_quality = Client.GameRoleData.RoleData.roleInfo.Sys_User_Seting.sus_sell_quality;
        qualitys=Int2Quality(sell_quality);
        foreach (Quality item in qualitys)
        {
            UIToggle tg = transform.FindChild("AutoSellEquip/" + ((int)item).ToString()).GetComponent<UIToggle>();
            tg.value = true;       
        }
    }

    /// <summary>
    /// 自动出售装备绑定事件
    /// </summary>
    public void OnClickSettingSellEqiup()
    {
        // Each toggle is named after its quality's integer value, so the name is parsed back into
        // that Quality.
        int qualityId = Int32.Parse((UIToggle.current.gameObject).name);
        if (UIToggle.current.value)//value为true表示该按钮被选择   否之为false
        {
            if (!qualitys.Contains((Quality)qualityId))
            {
                qualitys.Add((Quality)qualityId);
            }
        }
        else
        {
            if (qualitys.Contains((Quality)qualityId))
            {
                qualitys.Remove((Quality)qualityId);
            }
        }
    }

    /// <summary>
    /// 是否打开聊天设置
    /// </summary>
    public void OnClickIsOpenChat()
    {
        int id = Int32.Parse((UIToggle.current.gameObject).name);
        // Only the newly selected toggle acts and the deselected partner's event is ignored. The
        // toggle named 1 means chat on.
        if (UIToggle.current.value)
        {
            if (id == 1)//value为true表示该按钮被选择   否之为false
            {
                isOpenChat = true;
            }
            else
            {
                isOpenChat = false;
            }
        }
    }


    void OnCloseClick()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 取消
    /// </summary>
    void OnBtnCancelClick()
    {
        this.gameObject.SetActive(false);
    }
    public List<Quality> qualitys;
    public bool isOpenChat = true;
    /// <summary>
    /// 保存
    /// </summary>
    void OnBtnSaveClick()
    { 
        // Local data is left unchanged until the reply arrives in GameSeting.
        CommonMethod.SendMsg(ServerCommand.GameSeting, new object[] { qualitys, isOpenChat});
    }

    /// <summary>
    /// 客户端保留数据
    /// </summary>
    /// <param name="result"></param>
    [MethodType(GameLib.GameService.MethodTypeEnum.SimpleReturn)]
    [CommandID((int)ServerCommand.GameSeting)]
    public void GameSeting(Sys_User_Seting sys_user_seting,bool result)
    {
        // On failure only a message is shown, the panel stays open, and the local settings are
        // unchanged.
        if (result)
        {
            WindowsManager.ShowMessage.Show("游戏设置成功！");
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Seting = sys_user_seting;
            this.gameObject.SetActive(false);
        }
        else
        {
            WindowsManager.ShowMessage.Show("游戏设置失败！");
        }
    }

    /// <summary>
    /// Each set bit i of the mask becomes Quality.Fourth + i. A mask of 5 (binary 101) yields
    /// Fourth and Fourth + 2, and 0 yields an empty list.
    /// </summary>
    private List<Quality> Int2Quality(int sell_quality)
    {
        List<Quality> qualities = new List<Quality>();
        int i = 0;
        while (sell_quality != 0)
        {
            if ((sell_quality & 1) == 1)
            {
                qualities.Add(Quality.Fourth + i);
            }
            sell_quality >>= 1;
            i++;
        }
        return qualities;
    }

	
}
