/*
 * Lets the player create a union. Awake looks up the creation cost, HandleInput stores the name as
 * it is typed, and ClickBtnCreat sends the request only when the name is non-empty and the cost is
 * affordable.
 */
using UnityEngine;
using Client;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.IService;
using GameServer.ShareModel;

public class UnionCreatMgr : MonoBehaviour {

    public UILabel[] labels;
    Base_Data baseData;
    string inputName;

    void Awake()
    {
        // Awake fails if no CreateUnion entry exists or its value is null.
        baseData = GameBaseData.BaseDatas.Base_Datas.Find(c => c.bd_id == (int)BaseDataType.CreateUnion);
        labels[0].text = baseData.bd_value.Value.ToString();
    }

    public void HandleInput()
    {
        inputName = UIInput.current.value;
    }

    public void ClickBtnCreat()
    {
        if (string.IsNullOrEmpty(inputName))
        {
            WindowsManager.ShowMessage.Show("联盟名不能为空");
            return;
        }
        // When the funds are short, no request is sent here.
        if (CommonMethod.HaveEnoughMoney(baseData.bd_type, baseData.bd_value.Value))
            CommonMethod.SendMsg(ServerCommand.CreateUnion, new object[] { inputName }, true);
    }

    public void CloseCreatUI()
    {
        this.gameObject.SetActive(false);
    }
}
