using GameServer.BaseModel;
using GameServer.Service.Fight.RoleDatas;
using System;
using UnityEngine;

/// <summary>
/// One step of the player guide; NextKey links to the following step, and 0 means the last step.
/// </summary>
public class GuideModel
{
    /// <summary>
    /// 下一个的Key
    /// </summary>
    public int NextKey = 0;
    /// <summary>
    /// 引导类型
    /// </summary>
    public GuideType Type;
    /// <summary>
    /// 名称
    /// </summary>
    public string GuideTitle = string.Empty;
    /// <summary>
    /// 内容
    /// </summary>
    public string GuideContent = string.Empty;
    /// <summary>
    /// 置灰箭头信息
    /// </summary>
    public string GuideArrowPath = string.Empty;
    /// <summary>
    /// 箭头已经生成
    /// </summary>
    public bool ArrowisCreated = false;
}
