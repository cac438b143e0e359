/*
 * Runs one formation slot, whose GameObject name must parse as the slot index. Pressing and
 * dragging a slot's baby moves it under the pointer at 1.2x scale with the panel one depth higher,
 * and release restores position, scale and depth. Dropping onto another slot sends a Lineup
 * command, and clicking opens the baby picker.
 */
using UnityEngine;

using GameServer.ShareModel;
using GameServer.IService;

public class FormationBabyObject : MonoBehaviour
{
    public BabyObject babyObject;
    public UILabel label;
    public Vector3 currPos;
    /// <summary>
    /// Saved on press so release can undo the temporary depth increment.
    /// </summary>
    private int currDepth;

    void OnEnable()
    {
        // int.Parse throws if the object's name is not an integer.
        label.text = GameLanguage.FormationPosText[int.Parse(this.name)];
    }

    void OnPress(bool press)
    {
        if (babyObject.UserBaby == null)
            return;
        if (press)
        {
            currPos = babyObject.transform.position;
            currDepth = this.GetComponent<UIPanel>().depth;
            this.GetComponent<UIPanel>().depth++;
        }
        else
        {
            babyObject.transform.position = currPos;
            babyObject.transform.localScale = Vector3.one;
            this.GetComponent<UIPanel>().depth = currDepth;
        }
    }

    void OnDrag()
    {
        if (babyObject.UserBaby == null)
            return;

        Camera cam = NGUITools.FindInParents<Camera>(gameObject);
        // The z of -2 is the distance ScreenToWorldPoint uses; the next line then resets local z
        // to -20.
        Vector3 StartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -2);
        babyObject.transform.position = cam.ScreenToWorldPoint(StartPos);
        babyObject.transform.localPosition = new Vector3(babyObject.transform.localPosition.x, babyObject.transform.localPosition.y, -20);
        babyObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    void OnDrop(GameObject DragObject)        //在拖拽状态中释放鼠标，当前拖拽对象调用该物体OnDrop
    {
        FormationBabyObject formationBabyObject = DragObject.GetComponent<FormationBabyObject>();
        if (formationBabyObject == null)
            return;
        if (formationBabyObject.babyObject.UserBaby == null)
            return;
        CommonMethod.SendMsg(ServerCommand.Lineup, new object[] { formationBabyObject.babyObject.UserBaby.sub_id, (FormationPos)(int.Parse(this.name)) }, true);
        // Clears the source slot's baby as soon as the command is sent.
        formationBabyObject.babyObject.UserBaby = null;
    }

    void OnClick()
    {
        if (babyObject.UserBaby == null)//为空
        {
            // Only an empty slot is checked against the cap, so clicking an occupied slot always
            // opens the picker.
            if (MyBabyController.MaxBabyCount <= FormationController.CurrBabyCount)
            {
                WindowsManager.ShowMessage.Show("阵型已满");
                return;
            }
        }
        MyBabyController.mInstance.OpenSelectBabyPanel(int.Parse(this.name));
    }
}
