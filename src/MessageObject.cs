using UnityEngine;

/// <summary>
/// A single rising toast. Its parent ShowMessage gets ShowEnd when the toast leaves the top of the
/// screen.
/// </summary>
public class MessageObject : MonoBehaviour {
  public Camera cmCamera;
  public UILabel label;
  float time;

  public bool isPlaying {
    get {
      return this.gameObject.activeSelf;
    }
  }

  void Start() {
    time = 0f;
  }

  //设置飘字的速度
  void Update() {
    // The toast drifts slowly for the first 0.7 seconds, then rises five times faster.
    if (time > 0.7) {
      transform.Translate(Vector3.up * Time.deltaTime);
    }
    else {
      transform.Translate(Vector3.up * Time.deltaTime * 0.2f);
    }
    if (cmCamera.WorldToScreenPoint(transform.position).y > Screen.height) {
      time = 0f;
      // The toast deactivates itself so ShowMessage can reuse it, since isPlaying is just
      // activeSelf.
      this.gameObject.SetActive(false);
      transform.parent.SendMessage("ShowEnd");
    }
    else {
      time += Time.deltaTime;
    }
  }

  public Vector3 initPos;
  Color initColor;

  /// <summary>
  /// Must run after instantiation and before Show, because initPos becomes the restart position and
  /// initColor the colour of a message given none for every later Show.
  /// </summary>
  public void Reset() {
    label = transform.FindChild("Label").GetComponent<UILabel>();
    cmCamera = NGUITools.FindInParents<Camera>(gameObject);
    initPos = transform.localPosition;
    initColor = label.color;
  }

  public void Show(string message, Color? color = null) {
    time = 0f;
    label.text = message;

    if (color != null) {
      label.color = (Color)color;
    }
    else {
      label.color = initColor;
    }
    transform.localPosition = initPos;
    if (!gameObject.activeInHierarchy) {
      gameObject.SetActive(true);
    }
  }
}
