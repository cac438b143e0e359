/*
 * Collects a quality and a money amount from toggles, each parsed from the checked toggle's object
 * name, and sends both, in that order, with the VisitMaster command on confirm.
 */
using GameServer.ShareModel;
using UnityEngine;
using GameServer.IService;
using GameServer.Model;

public class UpanishadAutoVisitController : MonoBehaviour {
    public int currMoneyNum;
    public Quality currQuality = Quality.None;

    public void OnClickCheckQuality() {
        int index = int.Parse(UIToggle.current.gameObject.name);
        if (UIToggle.current.value) {
            currQuality = (Quality)index;
        }
    }
    public void OnClickCheckMoney() {
        int index = int.Parse(UIToggle.current.gameObject.name);
      
        if (UIToggle.current.value) {
            // The name is the amount itself: a toggle named 100 sets currMoneyNum to 100.
            currMoneyNum = index;
        }
    }
    void OnClickDefine() {
        CommonMethod.SendMsg(ServerCommand.VisitMaster, new object[] { currQuality, currMoneyNum }, true);
    }

    void OnClickClose() {
        this.gameObject.SetActive(false);
    }
}
