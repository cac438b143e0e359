/*
 * Records the quality chosen by a toggle group and sends it with the SellInternals command on
 * confirm; closing only hides the panel.
 */
using UnityEngine;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;
public class UpanishadAutoSellController : MonoBehaviour {
    Quality currQuality = Quality.None;
    public void OnClikCheck() {
        int index = int.Parse(UIToggle.current.gameObject.name);
        
        // Only a toggle switching on changes the choice, so the one switching off is ignored.
        if (UIToggle.current.value) {
            currQuality = (Quality)index;
        }
    }
    void OnClickDefine() {
        CommonMethod.SendMsg(ServerCommand.SellInternals, new object[] { currQuality }, true);
    }

    void OnClickClose() {
        this.gameObject.SetActive(false);
    }
}
