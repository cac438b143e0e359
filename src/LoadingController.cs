/*
 * Keeps one persistent loading screen that switches scenes, either directly or through an async
 * load shown as a percentage bar with a random tip. StartLoad stores the scene name in a static
 * field and then runs loadScene on the single instance, so Start must have run before any call.
 * WaitData separately toggles a waiting panel, which Update shows and whose inner sprite it
 * reveals only after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameServer.Model;

public class Tips
{
	public List<string> TipContents;
}


public class LoadingController : MonoBehaviour
{

	private static string LoadName;
	private static LoadingController mInstance;

	public GameObject LoadingPanel;
	public UILabel TipsLabel;

	public GameObject WaitDataPanel;
	public UILabel label;
	public UISprite ProgressSprite;

	public string[] Tips
	{
		get
		{
			return tips;
		}
	}

	public static void StartLoad(string mLoadName, bool Loading = true)
	{
		LoadName = mLoadName;
		if (Loading == true)
			mInstance.StartCoroutine(mInstance.loadScene());
		else
			Application.LoadLevel(LoadName);
	}

	private AsyncOperation async = null;
	/// <summary>
	/// Setting progress also refreshes the label and the bar fill, so a value of 40 shows "40%" and
	/// a fillAmount of 0.4.
	/// </summary>
	private int progress
	{
		get
		{
			return mValue;
		}
		set
		{
			mValue = value;
			label.text = mValue.ToString() + "%";
			ProgressSprite.fillAmount = mValue / 100.0f;
		}
	}

	private int mValue;
	private string[] tips;

	private bool showWaitData;

	public static void WaitData(bool mValue)
	{
		mInstance.showWaitData = mValue;
	}

	private float timeCount = -1;

	void Start()
	{
		// Only the first instance is kept, and any later copy destroys itself.
		if (mInstance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		mInstance = this;
		DontDestroyOnLoad(this);
	}
	void Update()
	{
		if (showWaitData == true)
		{
			WaitDataPanel.SetActive(true);
			// timeCount records when waiting began, and -1 means no wait is in progress.
			if (timeCount < 0)
				timeCount = Time.time;

			if (Time.time - timeCount >= 1.5f && WaitDataPanel.transform.FindChild("Sprite").gameObject.activeSelf == false)
				WaitDataPanel.transform.FindChild("Sprite").gameObject.SetActive(true);
		}
		else
		{
			timeCount = -1;
			if (WaitDataPanel.activeSelf == true)
			{
				WaitDataPanel.SetActive(false);
				WaitDataPanel.transform.FindChild("Sprite").gameObject.SetActive(false);
			}
		}

	}

	void UpdateInfo()
	{
		// Async progress fills only the first 80% of the bar, so a progress of 0.5 shows 40.
		progress = (int)(async.progress * 100 * 0.8f);
	}
	public IEnumerator loadScene()
	{
		LoadingPanel.SetActive(true);
		progress = 0;
		TipsLabel.text = Tips == null ? string.Empty : Tips[Random.Range(0, Tips.Length)];
		async = Application.LoadLevelAsync(LoadName);
		InvokeRepeating("UpdateInfo", 0, 0.01f);
		yield return async;
		CancelInvoke("UpdateInfo");
		// After the load completes, the bar counts up by one percent every 0.01 seconds until it
		// reaches 100.
		while (true)
		{
			if (progress >= 100)
				break;
			progress++;
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.2f);
		// On the Login scene the loader destroys itself instead of hiding the panel.
		if (Application.loadedLevelName == "Login")
		{
			Destroy(gameObject);
		}
		else
		{
			LoadingPanel.SetActive(false);
		}
	}
}
