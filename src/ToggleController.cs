/*
 * Keeps a toggle's label style and an optional target object in step with the toggle's state, and
 * notifies another object when the toggle switches on. Awake binds ValueChange to the toggle's
 * onChange list and applies the starting style. After that, each change shows or hides target,
 * restyles the label and, only when on, sends functionName to ReceiveFunction.
 */
using UnityEngine;
/// <summary>
/// 动态改变 本身和子物体 toggle组件的样式
/// </summary>
public class ToggleController : MonoBehaviour
{
    /// <summary>
    /// 选中时激活的物体
    /// </summary>
    public GameObject target;
    public GameObject ReceiveFunction;
    public string functionName;
    /// <summary>
    /// 依附的组件
    /// </summary>
    UIToggle toggle;
    /// <summary>
    /// 自身的文本
    /// </summary>
    UILabel label;
    /// <summary>
    /// label原本的position
    /// </summary>
    Vector3 initPos;
    public string sTopColor = "eed9dc";
    public string sButtomColor = "dd8489";
    public string sTopColorSelected = "ead4c3";
    public string sButtomColorSelected = "b57c4e";
    public float DeltaY = 4f;
    bool value
    {
        get
        {
            return toggle.value;
        }
    }

    void Awake()
    {
        toggle = GetComponent<UIToggle>();
        // Takes the first label found on this object or its children. Its starting local position
        // is saved as the base for the raise applied when selected.
        label = transform.GetComponentInChildren<UILabel>();
        if (label != null)
            initPos = label.transform.localPosition;
        // The handler is bound by method name, so renaming ValueChange breaks the hookup.
        toggle.onChange.Add(new EventDelegate(this, "ValueChange"));
        ChangeLabel();
    }
    /// <summary>
    /// 改变toggle状态的相应
    /// </summary>
    private void ValueChange()
    {
        if (target != null)
        {
            target.SetActive(value);
        }
        ChangeLabel();
        // Only a switch to on sends the message, with this object as the argument. Switching off
        // notifies nobody.
        if (ReceiveFunction != null && value)
        {
            ReceiveFunction.SendMessage(functionName, this.gameObject);
        }
    }

    private void ChangeLabel()
    {
        if (label == null)
            return;
        if (value)
        {
            CommonMethod.SetLabelColor(label, sTopColorSelected, sButtomColorSelected);
            // A selected label sits DeltaY above its saved position, for example initPos.y 10 and
            // DeltaY 4 give 14. Unselected, it returns to initPos.
            label.transform.localPosition = new Vector3(initPos.x, initPos.y + DeltaY, initPos.z);
        }
        else
        {
            CommonMethod.SetLabelColor(label, sTopColor, sButtomColor);
            label.transform.localPosition = new Vector3(initPos.x, initPos.y, initPos.z);
        }
    }
}
