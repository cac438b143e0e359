using GameServer.Model;
using GameServer.ShareModel;
using UnityEngine;

/// <summary>
/// 底部按钮动画
/// </summary>
public class BtmButtonAnimation : MonoBehaviour
{
    /// <summary>
    /// 绑定窗口类型
    /// </summary>
    private int windowType;
    /// <summary>
    /// 按钮选中背景 
    /// </summary>
    public GameObject bg_Selected;
    /// <summary>
    /// 按钮选中文字
    /// </summary>
    public GameObject name_Selected;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // The window type comes from the number before the first underscore in this object's name,
        // for example "203_Bag" gives 203.
        windowType = GameManager.GetCurrButtonWindowType(this.gameObject);
        bg_Selected = transform.FindChild("bg_1").gameObject;
        name_Selected = transform.FindChild("Sprite_1").gameObject;
    }
    /// <summary>
    /// 动画
    /// </summary>
    private void Animation()
    { 
        // Only the button whose bound window is the current one shows the selected background and
        // text.
        if (windowType == (int)WindowsManager.WindowsType)
        {
            bg_Selected.SetActive(true);
            name_Selected.SetActive(true);
        }
        else
        {
            bg_Selected.SetActive(false);
            name_Selected.SetActive(false );
        }
    }

    // Subscribed while enabled, so a button enabled again follows the window changes again.
    private void OnEnable()
    {
        WindowsManager.windowChange += Animation;
    }

    private void OnDisable()
    {
        WindowsManager.windowChange -= Animation;
    }
}
