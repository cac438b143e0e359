/*
 * Fills a help panel from base data at start: each matching entry clones a template row under a
 * container and stacks it downward, and closing only hides the panel.
 */
using UnityEngine;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.IService;
using Client;

public class HelpUIMgr : MonoBehaviour {
    public GameObject[] gos;

    void Start() {
        RefreshHelpUI();
    }

    public void RefreshHelpUI() {
        var base_Datas = GameBaseData.BaseDatas.Base_Datas.FindAll((Base_Data c) => c.bd_id >= 100300 && c.bd_id < 100400);
        float posY = 0;
        foreach (Base_Data mBasedata in base_Datas) {
            Transform tHelpItem = Instantiate(gos[0].transform) as Transform;
            tHelpItem.parent = gos[1].transform;
            tHelpItem.localScale = Vector3.one;
            tHelpItem.localPosition = new Vector3(0, -posY, 0);
            // Each row's offset grows by 80 plus 27 per unit of bd_value, so a value of 2 places
            // the next row 134 units lower.
            posY += 80 + 27 * mBasedata.bd_value.Value;
            tHelpItem.FindChild("Label0").GetComponent<UILabel>().text = mBasedata.bd_desc;
            tHelpItem.FindChild("Label1").GetComponent<UILabel>().text = mBasedata.bd_str_value;
        }
    }

    public void CloseHelpUI() {
        gameObject.SetActive(false);
    }
}
