/*
 * Connects a Unity scene to the Android activity. OnGUI draws rows of IMGUI buttons, and each
 * click calls a Java method of the same name on the current activity through callAndroidJava.
 * OnLevelWasLoaded sets mIsLandscape for levels 1 and 2, and OnGUI applies the matching screen
 * orientation on every GUI pass. setUserInfo stores text that is shown at the top of the scroll
 * view, and it also updates static state on URLHelper and LoginScript.
 */
using UnityEngine;

//============================================================================   
public class QiHooSDK : MonoBehaviour
{
    public GUISkin mChineseskin;
    public Vector2 mScrollPosition;

    private string mStrUserInfo;
    private bool mIsLandscape = false;
    /// <summary>
    /// Both payment calls send this value unchanged as their only argument; nothing in this class
    /// reassigns it.
    /// </summary>
    string mPayOrderId = "abcccccccc";
	//============================================================================   
	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
		Debug.Log("Start");
        // Lets the player keep running while the application is not in focus.
        Application.runInBackground = true;
	}

	void Awake()
	{
        Application.targetFrameRate = 60;
	}   

	// This function is called every time a level is loaded.
	void OnLevelWasLoaded(int level)
	{
		// Only levels 1 and 2 notify the activity. Each sends unityCallOnSceneLoad first, then
		// unityCallSetOrientation with true for landscape, and records the choice for OnGUI. Any
		// other level leaves mIsLandscape as it was.
		switch(level) {
		case 1:
			callAndroidJava("unityCallOnSceneLoad");	
			callAndroidJava("unityCallSetOrientation", false);		
			mIsLandscape = false;	
			Debug.Log("portrait");
			break;
		case 2:
			callAndroidJava("unityCallOnSceneLoad");
			callAndroidJava("unityCallSetOrientation", true);	
			mIsLandscape = true;	
			Debug.Log("landscape");
			break;
		default:
			break;
		}
	}

	void OnGUI()
	{		
		if(mChineseskin)
		{
			GUI.skin = mChineseskin;
		}

		// This runs on every OnGUI event, so the orientation of the last loaded level 1 or 2 is
		// forced again on each pass. Until either level loads, mIsLandscape is false and portrait
		// is used.
		if(mIsLandscape)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else
		{
			Screen.orientation = ScreenOrientation.Portrait;
		}

		// Each button asks for a third of the screen width, for example 240 px on a 720 px screen.
		// ExpandWidth(true) lets the two buttons in a row stretch to fill the row.
		int buttonWidth = Screen.width/3;
		int buttonHeight = 80;
		/////////////////////////////////////////////////////////////
		GUIStyle stylShource;
		//Button
		stylShource = GUI.skin.GetStyle("Button");
		// Styling copies keeps the skin's own styles unmodified.
		GUIStyle stylButton = new GUIStyle(stylShource);
		stylButton.fontSize = 18;		
		stylButton.normal.textColor = Color.white;
		/////////////////////////////////////////////////////////////
		//TextField
		stylShource = GUI.skin.GetStyle("TextField");
		GUIStyle stylTextField = new GUIStyle(stylShource);
		stylTextField.fontSize = 18;		
		stylTextField.alignment = TextAnchor.MiddleLeft;
		/////////////////////////////////////////////////////////////
		//label
		stylShource = GUI.skin.GetStyle("Label");
		GUIStyle stylLabel = new GUIStyle(stylShource);
		stylLabel.fontSize = 22;		
		stylLabel.alignment = TextAnchor.MiddleCenter;

        GUILayout.Label(mIsLandscape?"横屏接口，请横屏使用":"竖屏接口，请竖屏使用", stylLabel, GUILayout.Height(buttonHeight));
		
		mScrollPosition = GUILayout.BeginScrollView(mScrollPosition, GUILayout.Width(Screen.width));

		// The title's label style is reused here, shrunk and left-aligned for the user info text.
		stylLabel.fontSize = 18;		
		stylLabel.alignment = TextAnchor.MiddleLeft;		
		GUILayout.Label(mStrUserInfo, stylLabel);

		GUILayout.BeginHorizontal ();
		// Because of the else-if, the second button in a row is not laid out or checked during the
		// pass in which the first one reports a click.
		if(GUILayout.Button("登录", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)) )
		{
			callAndroidJava("unityCallSdkLogin");		
		}
		else if(GUILayout.Button("切换账号", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)))
		{
			callAndroidJava("unityCallSdkSwitchAccount");		
		}
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("定额支付", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)))
		{
			callAndroidJava("unityCallSdkFixedPay", mPayOrderId);			
		}
		else if(GUILayout.Button("不定额支付", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)))
		{
            callAndroidJava("unityCallSdkNotFixedPay", mPayOrderId);
		}

		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("实名注册", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true) ) )
		{
			callAndroidJava("unityCallSdkRealNameRegister");		
		}
		else if(GUILayout.Button("防沉迷查询", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)))
		{
			callAndroidJava("unityCallSdkAntiAddictionQuery");		
		}
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if(GUILayout.Button("打开论坛", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true) ))
		{
			callAndroidJava("unityCallSdkBBS");		
		}
		else if(GUILayout.Button("退出", stylButton, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight), GUILayout.ExpandWidth (true)))
		{
			callAndroidJava("unityCallSdkQuit");		
		}
		GUILayout.EndHorizontal ();
		GUILayout.EndScrollView ();        
	}

    void setUserInfo(string strUserInfo)
    {
        mStrUserInfo = strUserInfo;
		// Each call appends another line and adds one to the counter, even if the text is the same
		// as before.
		URLHelper.labelText+="\n mStrUserInfo ="+strUserInfo;
		LoginScript.progressInt+=1;
    }

	void callAndroidJava(string methodName,params object[] args) {        
		// The activity is looked up again on every call, and args are passed as the Java method's
		// parameters. Since this goes through JNI, it needs an Android player.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call(methodName, args);
		Debug.Log(methodName+" Called");
	}
}
