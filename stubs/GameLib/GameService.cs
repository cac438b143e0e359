// Replacement of GameLib.GameService's attributes, enums and delegates, written from their callers in src/.
using System;

namespace GameLib.GameService
{
    // The command id of a service method or handler; an enum value is stored as its int.
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandIDAttribute : Attribute
    {
        public CommandIDAttribute(int id)
        {
            ID = id;
        }

        public CommandIDAttribute(object id)
        {
            ID = Convert.ToInt32(id);
        }

        public int ID { get; private set; }
    }

    // A label only: dispatch does not read it.
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MethodTypeAttribute : Attribute
    {
        public MethodTypeAttribute(MethodTypeEnum type)
        {
        }
    }

    public enum MethodTypeEnum
    {
        Async, Both, ClientOnly, CM_RESULTMETHOD, Coroutine, Default, Empty, Normal, Notification, Notify,
        NotReturnCommand, Push, Receive, RemoveLoading, Request, ReturnCommand, RspSuccess, ServerReply,
        ShowErrorMsg, SimpleReturn, Static, Switch, 打开
    }

    public enum ClientStatus
    {
        InitedNull, ConnectingServer, CantConnectServer, VerifyFailed, ConnectedServer,
        Connection, Login, ConnectionBreak, ReadySocket, Fail, Success, Disconnect
    }

    // Evaluated at dispatch: false skips that registration.
    public delegate bool SwitchAction();

    // Returns the login frame's payload, sent once the connection is made.
    public delegate byte[] SendLoginInfo();

    // Called after each reply has been dispatched, with the name of the server method replied to.
    public delegate void ReportInvokeInfo(string info);
}
