/// <summary>
/// none is 0, so an unset guide step shows nothing.
/// </summary>
public enum GuideType
{
    none,
    /// <summary>
    /// 显示弹窗
    /// </summary>
    showPopUp,
    /// <summary>
    /// 显示箭头
    /// </summary>
    showArrow
}

/// <summary>
/// disable is 0, so a default value hides the level.
/// </summary>
public enum ShowLevelType
{
    /// <summary>
    /// 禁用
    /// </summary>
    disable,
    /// <summary>
    /// 名称前面
    /// </summary>
    InFrontName,
    /// <summary>
    /// 新行
    /// </summary>
    InNewLine
}
