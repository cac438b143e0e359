/*
 * Shows one modal message box whose OK and Close buttons each hide the box and then run an
 * optional callback. Each Open variant first clears both callbacks, so a callback from an earlier
 * box cannot fire. It then sets which buttons are visible, splits the text into body and title,
 * and resizes the frames and moves the buttons to fit the body's height.
 */
using UnityEngine;

public class PopUpController : MonoBehaviour {

  public GameObject PopUpBoxes;
  public UILabel PopUpLabel;
  public UILabel PopUpTitle;

  private PopUpDelegate popUpDelegate;
  private PopUpDelegate popUpCloseDelegate;

  public void Open(string str, PopUpDelegate mDelegate, bool btnActive = true) {
    // Here the callback runs on OK; the Close button is always shown.
    popUpDelegate = null;
    popUpCloseDelegate = null;
    PopUpBoxes.transform.FindChild("OK").gameObject.SetActive(btnActive);
    PopUpBoxes.transform.FindChild("Close").gameObject.SetActive(true);
    PopUpBoxes.SetActive(true);
    GetTitleContent(str);
    popUpDelegate = mDelegate;
    AutoSet();
  }

  /// <summary>
  /// In this variant no callback runs, and the Close button can be hidden.
  /// </summary>
  public void Open(string str, bool btnActive = true, bool closeActive = true) {
    popUpDelegate = null;
    popUpCloseDelegate = null;
    PopUpBoxes.transform.FindChild("OK").gameObject.SetActive(btnActive);
    PopUpBoxes.transform.FindChild("Close").gameObject.SetActive(closeActive);
    PopUpBoxes.SetActive(true);
    GetTitleContent(str);
    AutoSet();
  }

  /// <summary>
  /// In this variant the callback runs on Close instead of OK.
  /// </summary>
  public void OpenCloseHaveDelegate(string str, PopUpDelegate mDelegate, bool btnActive = true) {
    popUpDelegate = null;
    popUpCloseDelegate = null;
    PopUpBoxes.transform.FindChild("OK").gameObject.SetActive(btnActive);
    PopUpBoxes.transform.FindChild("Close").gameObject.SetActive(true);
    PopUpBoxes.SetActive(true);
    GetTitleContent(str);
    popUpCloseDelegate = mDelegate;
    AutoSet();
  }

  void OnClickOK() {
    PopUpLabel.text = string.Empty;
    PopUpTitle.text = string.Empty;
    PopUpBoxes.SetActive(false);
    if (popUpDelegate != null) {
      popUpDelegate();
    }
  }

  void Close() {
    PopUpLabel.text = string.Empty;
    PopUpTitle.text = string.Empty;
    PopUpBoxes.SetActive(false);
    if (popUpCloseDelegate != null) {
      popUpCloseDelegate();
    }
  }

  private void GetTitleContent(string str) {
    // Text is "body#title"; for example, "Saved#Notice" gives body "Saved" and title "Notice".
    // Empty segments are dropped, so "#Notice" makes "Notice" the body with the default title, and
    // str needs at least one non-'#' character.
    string[] parts = str.Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
    PopUpLabel.text = parts[0];
    if (parts.Length > 1) {
      PopUpTitle.text = parts[1];
    }
    else {
      PopUpTitle.text = "提示";
    }
  }

  //自动计算按钮所需要的位置
  private void AutoSet() {
    // AutoSet runs after GetTitleContent, so PopUpLabel.height is read after the new body text is
    // set.
    UISprite Background = transform.FindChild("Background").GetComponent<UISprite>();
    UISprite Frontground = transform.FindChild("Frontground").GetComponent<UISprite>();
    Transform OK = transform.FindChild("OK");
    Transform Close = transform.FindChild("Close");

    // With a label 60 high, the inner frame becomes 80 and the outer frame 200; the title sits 60
    // above the inner frame's center and OK sits 70 below it.
    Frontground.mSize = new Vector2(Frontground.mSize.x, PopUpLabel.height + 20);
    Background.mSize = new Vector2(Background.mSize.x, Frontground.mSize.y + 120);
    PopUpTitle.transform.localPosition = new Vector3(PopUpTitle.transform.localPosition.x, Frontground.transform.localPosition.y + Frontground.mSize.y / 2 + 20, PopUpTitle.transform.localPosition.z);
    OK.transform.localPosition = new Vector3(OK.transform.localPosition.x, Frontground.transform.localPosition.y - Frontground.mSize.y / 2 -30, OK.transform.localPosition.z);
    // Close is pinned near the outer frame's top-right corner, 20 in from the right edge and 10
    // down from the top.
    Close.transform.localPosition = new Vector3(Background.transform.localPosition.x + Background.mSize.x / 2 - 20, Background.transform.localPosition.y + Background.mSize.y / 2 - 10, Close.transform.localPosition.z);
  }

  public delegate void PopUpDelegate();
}
