/*
 * Receives chat and system notices from the server and keeps them in static lists. Chat goes into
 * a capped, time-ordered history, and listeners are told about it through a shared static
 * delegate. System notices queue up and scroll one after another across SysLabel. The lists and
 * the delegate are static, so they outlive any one instance and are reset when this component is
 * disabled.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.IService;
using Client;
using GameLib.GameService;

public class ChatManager : MonoBehaviour
{
    public delegate void ChatDelegate();
    protected static ChatDelegate chatDelegate;

    public static void AddChatDelegate(ChatDelegate mDelegate, bool Add = true)
    {
        if (Add)
        {
            chatDelegate += mDelegate;
        }
        else
        {
            chatDelegate -= mDelegate;
        }
    }

    void ClearDelegate()
    {
        chatDelegate = null;
    }

    public UILabel ChatLabel;
    public UILabel SysLabel;

    /// <summary>
    /// 所有聊天消息
    /// </summary>
    public static List<ChatInfo> ChatMessages = new List<ChatInfo>();

    void Awake()
    {
        // The method names and parameter types given here must stay in step with the handler
        // methods below.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "ReceiveChatMessage", typeof(ChatInfo));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "ReceiveSystemMessage", typeof(string));
    }

    void OnDisable()
    {
        ChatMessages = new List<ChatInfo>();
        ClearDelegate();
    }

    /// <summary>
    /// 接收聊天信息
    /// </summary>
    /// <param name="mChatInfo"></param>
    [MethodType(GameLib.GameService.MethodTypeEnum.Notify)]
    [CommandID((int)ClientCommand.ReceiveChatMessage)]
    public void ReceiveChatMessage(ChatInfo mChatInfo)
    {
        AddChatMessage(mChatInfo);
        // Only the first 20 characters are shown in the preview, so a 25-character message shows
        // its first 20 followed by "...".
        ChatLabel.text = mChatInfo.PlayerName + ":" + (mChatInfo.ChatContent.Length > 20 ? (mChatInfo.ChatContent.Substring(0, 20) + "...") : mChatInfo.ChatContent);
        
    }

    public static List<string> SysMessage = new List<string>();
    private bool IsShowingSys;
    [MethodType(GameLib.GameService.MethodTypeEnum.Notify)]
    [CommandID((int)ClientCommand.ReceiveSystemMessage)]
    public void ReceiveSystemMessage(string mStr)
    {
        SysMessage.Add(mStr);
        // A running scroll picks up anything appended to SysMessage, so a second coroutine is only
        // started when none is showing.
        if (!IsShowingSys)
        {
            StartCoroutine("ShowSysMessage");
        }
    }

    void AddChatMessage(ChatInfo mChatInfo)
    {
        ChatMessages.Add(mChatInfo);
        // With LimitNum at 10, adding an eleventh message drops the entry at index 0 before the
        // list is re-sorted by ChatTime.
        if (ChatMessages.Count > LimitNum)
        {
            ChatMessages.RemoveAt(0);
        }
        ChatMessages = ChatMessages.OrderBy(c => c.ChatTime).ToList();
        if (chatDelegate != null)
        {
            chatDelegate();
        }
    }

    float showSpeed = 100;
    private IEnumerator ShowSysMessage()
    {
        IsShowingSys = true;
        SysLabel.gameObject.SetActive(true);
        while (SysMessage.Count > 0)
        {
            SysLabel.text = SysMessage[0];
            SysLabel.transform.localPosition = new Vector3(205, 0, 0);
            int endPosX = -280;
            // The label enters at x 205 and moves left at showSpeed units per second until its
            // right edge passes -280. A 200-wide label travels 685 units, which takes about 6.85
            // seconds.
            while (SysLabel.transform.localPosition.x+SysLabel.width > endPosX)
            {
                SysLabel.transform.localPosition = new Vector3(SysLabel.transform.localPosition.x - Time.deltaTime * showSpeed, SysLabel.transform.localPosition.y, SysLabel.transform.localPosition.z);
                yield return new WaitForEndOfFrame();
            }
            SysMessage.RemoveAt(0);
        }
        SysLabel.gameObject.SetActive(false);
        IsShowingSys = false;
    }

    /// <summary>
    /// 发送聊天信息
    /// </summary>
    /// <param name="message"></param>
    public static void SendChatMessage(string message)
    {
        CommonMethod.SendMsg(ServerCommand.SendToServer, message);
    }


    public const int LimitNum = 10;
}
