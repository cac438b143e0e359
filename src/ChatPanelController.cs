using UnityEngine;
using System.Collections;
using Client;
using GameServer.ShareModel;
using System.Collections.Generic;
using GameServer.Model;
using GameServer.IService;
using System.Linq;
using System;


public class ChatPanelController : MonoBehaviour
{
    /// <summary>
    /// 聊天列表
    /// </summary>
    public Transform ChatList;
    /// <summary>
    /// 聊天预制体
    /// </summary>
    public GameObject ChatPrefab;
    /// <summary>
    /// 聊天物体序列
    /// </summary>
    public List<Transform> ChatObjects;

    public UIInput ChatInput;


    void OnEnable()
    {
        ChatInput.value = string.Empty;
        ChatManager.AddChatDelegate(ReceiveChat);
        StartCoroutine(UpdateInfo());
    }

    void OnDisable()
    {
        ChatManager.AddChatDelegate(ReceiveChat, false);
    }

    void ReceiveChat()
    {
        if (isUpdating) StopAllCoroutines();
        StartCoroutine(UpdateInfo());
    }

    bool isUpdating;
    int fullCount = 6;
    IEnumerator UpdateInfo()
    {
        yield return 0;
        isUpdating = true;
        ChatObjects = ChatObjects.OrderBy(c => c.name).ToList();
        UIGrid grid = ChatList.GetComponent<UIGrid>();
        for (int i = 0; i < ChatManager.ChatMessages.Count; i++)
        {
            if (ChatObjects.Count == 0 || i >= ChatObjects.Count)
            {
                Transform t = CommonMethod.CreatePrefab(ChatPrefab, ChatList);
                ChatObjects.Add(t);
                grid.Reposition();
                yield return new WaitForEndOfFrame();
            }
            ShowChatInfo(ChatObjects[i], ChatManager.ChatMessages[i]);
        }
        grid.Reposition();
        grid.GetComponent<UIScrollView>().enabled = ChatManager.ChatMessages.Count >= fullCount;
        isUpdating = false;
    }

    /// <summary>
    /// 展示聊天信息
    /// </summary>
    void ShowChatInfo(Transform mChatObject, ChatInfo mChatInfo)
    {
        mChatObject.name = mChatInfo.ChatTime.ToString("yyyy-MM-dd HH:mm:ss");

        Transform main;
        Transform other;

        if (mChatInfo.PlayerName == Client.GameRoleData.RoleData.PlayerName)
        {
            main = mChatObject.FindChild("MyChat");
            other = mChatObject.FindChild("OthersChat");
        }
        else
        {
            main = mChatObject.FindChild("OthersChat");
            other = mChatObject.FindChild("MyChat");
        }

        main.gameObject.SetActive(true);
        other.gameObject.SetActive(false);
        mChatObject.gameObject.SetActive(true);

        main.FindChild("LabelName").GetComponent<UILabel>().text = mChatInfo.PlayerName;
        main.FindChild("LabelVIP").GetComponent<UILabel>().text = "VIP" + mChatInfo.PlayerVIP;
        main.FindChild("LabelContent").GetComponent<UILabel>().text = mChatInfo.ChatContent;
        UISprite di = main.FindChild("Di").GetComponent<UISprite>();
        int width = main.FindChild("LabelContent").GetComponent<UILabel>().width + 28;
        if (width < 230) width = 230;
#if UNITY_EDITOR
        di.width = width;
#else
        di.mSize = new Vector2(width, di.mSize.y);
#endif

    }

    void OnClickSend()
    {
        string mSendMessage = ChatInput.value;
        //过滤非法字符
        mSendMessage = mSendMessage.Replace(" ", string.Empty).Replace("\\", string.Empty).Replace("/", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);
#if UNITY_EDITOR
        if (mSendMessage.Length > ChatInput.label.characterLimit)
#else
        if (mSendMessage.Length > ChatInput.characterLimit)
#endif
        {
#if UNITY_EDITOR
            mSendMessage = mSendMessage.Substring(0, ChatInput.label.characterLimit);
#else
            mSendMessage = mSendMessage.Substring(0, ChatInput.characterLimit);
#endif
        }
        if (mSendMessage == string.Empty) return;
        ChatManager.SendChatMessage(mSendMessage);
        ChatInput.value = string.Empty;
    }

}
