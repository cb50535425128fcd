// 房间平台 SDK (NcySocialRoomSDK, NcyProtocol, NotificationCenter) 的替身: 只有脚本调用的成员。
// 用户、房主、座位由宿主设置; 游戏消息以字节在本客户端与房间的系列游戏服务器之间传送。
using System;
using System.Collections.Generic;

namespace NcyProtocol
{
    public class NcyUserInfo
    {
        public string UserId;
    }
}

namespace NcySocialRoomSDK
{
    public class NcySocialRoomApi
    {
        public static readonly NcySocialRoomApi Instance = new NcySocialRoomApi();
        public NcyProtocol.NcyUserInfo SelfUserInfo = new NcyProtocol.NcyUserInfo();
        public string RoomHoster;
        public int SeatNumber;

        // 服务器 -> 客户端, 客户端 -> 服务器
        public event Action<byte[]> OnGameMsg, OnGameMsgToServer;

        public NcyProtocol.NcyUserInfo GetSelfUserInfo() => SelfUserInfo;
        public string GetRoomHoster() => RoomHoster;
        public int GetSeatNumber() => SeatNumber;
        public void SendGameMsg(byte[] data) => OnGameMsgToServer?.Invoke(data);
        public void SendGameMsgToClient(byte[] data) => OnGameMsg?.Invoke(data);
    }
}

public class NotificationCenter
{
    public delegate void EventHandler(object sender, EventArgs e, ref bool intercept);
    public static readonly NotificationCenter Instance = new NotificationCenter();
    readonly Dictionary<string, EventHandler> handlers = new Dictionary<string, EventHandler>();

    public void AddEventHandler(string name, EventHandler handler)
    {
        handlers.TryGetValue(name, out EventHandler all);
        handlers[name] = all + handler;
    }

    public void RemoveEventHandler(string name, EventHandler handler)
    {
        handlers.TryGetValue(name, out EventHandler all);
        handlers[name] = all - handler;
    }

    // 平台界面: 窗口被注视或点击
    public void PostEvent(string name, object sender, EventArgs e)
    {
        handlers.TryGetValue(name, out EventHandler all);
        bool intercept = false;
        all?.Invoke(sender, e, ref intercept);
    }
}
