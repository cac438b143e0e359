/*
 * Shows a hint for the player's current copy group: the recommended combat power of that group and
 * the power needed for its boss copy. Every button just closes the panel.
 */
using UnityEngine;
using GameServer.BaseModel;
using GameLib.GameService;
using System;
using GameServer.Model;
using GameServer.IService;
using Client;

public class GameTipController : MonoBehaviour {
    void Awake()
    {
    }

    void OnEnable()
    {
        int id = GameRoleData.RoleData.roleInfo.Sys_User_Fight_Notes.sufn_cur_bcg_id;
        // The group comes from the saved fight notes' current bcg_id and the copy from that
        // group's bc_id. The text is rebuilt each time the panel is enabled.
        Base_Copy_Group group = GameBaseData.baseDatas.Base_Copy_Groups.Find(c=>c.bcg_id==id);
        Base_Copy bc = GameBaseData.baseDatas.Base_Copys.Find(c => c.bc_id == group.bc_id);
        UILabel lb = transform.FindChild("LabelTip").GetComponent<UILabel>();
        lb.text = "此副本推荐战斗力为"+group.bcm_FC + "，达到"+bc.bc_FC+ "战斗力可"+ System.Environment.NewLine+"前往挑战BOSS，BOSS战胜利即可开启更高级" + System.Environment.NewLine + "地图";
    }

    /// <summary>
    /// 关闭
    /// </summary>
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
    /// <summary>
    /// OK
    /// </summary>
    void OnBtnSaveClick()
    { 
        this.gameObject.SetActive(false);
    }

	
}
