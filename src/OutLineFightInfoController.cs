/*
 * Reports what happened while the player was offline. On Start it hides itself at zero scale and
 * asks the server for the results. GetOffLineFight then closes the panel when no item list comes
 * back, or shows the time, map, fight and win counts and the items gained. Closing it in the
 * MainGame scene continues into the first-entry flow of GameManager.
 */
using UnityEngine;
using GameServer.BaseModel;
using GameLib.GameService;
using System.Collections.Generic;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.IService;
using Client;

public class OutLineFightInfoController : MonoBehaviour {

    public List<ItemValue> items;

    void Awake()
    {
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetOffLineFight",typeof(int), typeof(int), typeof(int), typeof(string), typeof(List<ItemValue>));
    }

    void Start()
    {
        this.transform.localScale = Vector3.zero;
        CommonMethod.SendMsg(ServerCommand.GetOffLineFight);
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
    /// <summary>
    /// 保存
    /// </summary>
    void OnBtnSaveClick()
    {
        this.gameObject.SetActive(false);
    }

    [MethodType(GameLib.GameService.MethodTypeEnum.SimpleReturn)]
    [CommandID((int)ServerCommand.GetOffLineFight)]
    public void GetOffLineFight(int time_second, int fightCount, int winCount, string bcg_name, List<ItemValue> items)
    {
        if (items == null)
        {
           this.gameObject.SetActive(false);
           return;
        }
        this.transform.localScale = Vector3.one;
        string tip = "[ffffff]正在计算战斗结果...";
        // Seconds are split into hours, minutes and seconds, so 3725 becomes 1 hour, 2 minutes and
        // 5 seconds.
        int h = time_second / 3600;
        int m = time_second % 3600 / 60;
        int s = time_second % 3600 % 60;
        // The bracketed hex codes and [-] are NGUI colour markup around each value.
        tip += "\n在您离线的[21ee34]" + h + "小时" + m + "分钟" + s + "秒内[-]";
        tip += "\n您在地图[21ee34]" + bcg_name + "战斗了" + fightCount + "次[-]";
        tip += "\n战胜：[21ee34]" + winCount + "[-]";
        tip += "\n战败：[21ee34]" + (fightCount - winCount) + "[-][-]";
        if (items != null)
            tip += CommonMethod.GetFightItemInfo(items);
        UILabel labelTip = transform.FindChild("ScrollView/LabelTip").GetComponent<UILabel>();
        labelTip.text = tip;
        // Adds a collider fitted to the label, which by now holds its final text.
        NGUITools.AddWidgetCollider(labelTip.gameObject);
        
    }

    void OnDisable()
    {
        if (Application.loadedLevelName == "MainGame")
        {
            GameManager.mInstance.FirstEnterGame();
        }
    }
}
