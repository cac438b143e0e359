/*
 * Handles a redeem-code panel: it clears the input on show and strips spaces from it whenever the
 * field is not focused. On OK, it sends the code with the user id, server id and a date-based
 * number to a web endpoint, then shows the server's text reply or a network-failure message.
 */
using UnityEngine;
using System.Collections;
using GameLib.GameService;
using Client;
using System;

public class GiftCardController : MonoBehaviour {
  public UIInput input;

  void OnEnable() {
    input.value = string.Empty;
  }

  void Update() {
    if (!input.isSelected) {
      input.value = input.value.Replace(" ", string.Empty);
    }
  }

  void OnClickClose() {
    // Shows the sibling "UI/DI" object again before this panel hides itself.
    transform.parent.FindChild("UI/DI").gameObject.SetActive(true);
    gameObject.SetActive(false);
  }

  void OnClickOK() {
    if (string.IsNullOrEmpty(input.value)) {
      WindowsManager.ShowMessage.Show("请输入兑换码.");
      return;
    }
    StartCoroutine(CheckCard());
  }

  IEnumerator CheckCard() {
    // The check number is the current local year times month times day, minus year divided by day,
    // worked in decimal and then converted to int, which rounds the fractional part.
    decimal year = System.Convert.ToDecimal(DateTime.Now.Year);
    decimal month = System.Convert.ToDecimal(DateTime.Now.Month);
    decimal day = System.Convert.ToDecimal(DateTime.Now.Day);
    int code = System.Convert.ToInt32((year * month * day - year / day));
    string url = string.Format(URLHelper.CardURL, code, GameRoleData.RoleData.roleInfo.Sys_User.su_user_id, input.value, GameRoleData.RoleData.roleInfo.Sys_User.server_id)
      + "&guid=" + Guid.NewGuid();
    WWW www = new WWW(url);
    Debug.Log(url);
    yield return www;
    if (www.error == null) {
      // The whole response body is decoded as UTF-8 and shown as-is.
      string result = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
      WindowsManager.ShowMessage.Show(result);
    }
    else {
      WindowsManager.ShowMessage.Show("网络连接失败.");
    }
    www.Dispose();
  }

}
