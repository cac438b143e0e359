/*
 * Shows floating text messages using a pool of MessageObject children. An inactive child is reused
 * when one exists, otherwise a new one is created from the prefab. Each finished message calls
 * ShowEnd, and when every shown message has finished, the counters reset and this container hides
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Model;
using Client;
using System.Collections;

public class ShowMessage : MonoBehaviour {
  public GameObject MessagePrefab;

  int ShowNum;
  int FinishNum;
  //显示掉落物品
  public void ShowItemList(List<ItemValue> mItemValue) {
    // The container is activated before the coroutine starts, since Unity cannot start a coroutine
    // on an inactive object.
    gameObject.SetActive(true);
    StartCoroutine(ShowItemListMessage(mItemValue));
  }

  IEnumerator ShowItemListMessage(List<ItemValue> mItemValue) {
    foreach (var v in mItemValue) {
      string str = "恭喜获得" + Item.GetItemName(v,true,true);
      Show(str);
      // Messages are spaced 0.2 seconds apart so they do not overlap.
      yield return new WaitForSeconds(0.2f);
    }

  }
  public void Show(string message, Color? color = null) {
    ShowNum++;
    gameObject.SetActive(true);
    bool isCreate = true;
    for (int i = 0; i < transform.childCount; i++) {
      MessageObject mMessageObject = transform.GetChild(i).GetComponent<MessageObject>();
      if (!mMessageObject.isPlaying) {
        mMessageObject.Show(message, color);
        isCreate = false;
        break;
      }
    }
    if (isCreate) {
      MessageObject mMessageObject = CommonMethod.CreatePrefab(MessagePrefab, transform, string.Empty).GetComponent<MessageObject>();
      // New instances need Reset before their first Show to capture their start position, default
      // colour, label and camera.
      mMessageObject.Reset();
      mMessageObject.Show(message, color);
    }
  }

  void  ShowEnd() {
    FinishNum++;
    // ShowEnd is sent by a MessageObject when it rises above the top of the screen.
    if (FinishNum == ShowNum) {
      ShowNum = 0;
      FinishNum = 0;
      this.gameObject.SetActive(false);
    }
  }
}
