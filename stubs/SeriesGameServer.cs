// 房间的系列游戏服务器的替身: 服务器不在此重建。它在本进程里, 只经房间 SDK 的消息通道往来,
// 下一帧 (FixedUpdate) 才处理请求, 如同隔着网络。
using System.Collections.Generic;
using SeriesGameMessage;
using UnityEngine;
using static SeriesGameMessage.MSG_BOMBMAN_ACTION;
using static SeriesGameMessage.MSG_COMMON_ACTION;

public class SeriesGameServer : MonoBehaviour
{
    public List<int> Players;       // 房间里玩家的 ID
    public float BombDelay = 1.5f;  // 开始后多久放炸弹, 那时化身已在
    public float Fuse = 6f;         // 引信
    public float AlarmTime = 2f;    // 爆炸前多久报警
    public float NextDelay = 3.5f;  // 爆炸后多久放下一颗炸弹或结束

    readonly Queue<byte[]> requests = new Queue<byte[]>();
    List<int> alive = new List<int>();
    int holder;
    float fuse, wait;

    void OnEnable() => NcySocialRoomSDK.NcySocialRoomApi.Instance.OnGameMsgToServer += requests.Enqueue;

    void OnDisable() => NcySocialRoomSDK.NcySocialRoomApi.Instance.OnGameMsgToServer -= requests.Enqueue;

    void FixedUpdate()
    {
        while (requests.Count > 0) Handle(SeriesGameMsg.Unpack(requests.Dequeue()));
        float dt = Time.fixedDeltaTime;
        if (wait > 0 && (wait -= dt) <= 0)
        {
            if (alive.Count > 1) SetBomb(alive[0]);
            else Send(MSG_BOMBMAN_OVER);
        }
        if (holder == 0) return;
        fuse -= dt;
        if (fuse <= AlarmTime && fuse + dt > AlarmTime) Send(MSG_BOMBMAN_BOMBALARM);
        if (fuse > 0) return;
        Send(MSG_BOMBMAN_DIE, holder);
        alive.Remove(holder);
        holder = 0;
        wait = NextDelay;
    }

    void Handle(SeriesGameMsg msg)
    {
        if (msg.Series == MSG_SERIESGAME.MSG_SERIESGAME_COMMON && msg.Action == (int)MSG_COMMON_START)
        {
            alive = new List<int>(Players);
            Send(MSG_COMMON_BEGINSELECT);
            Send(MSG_COMMON_START, alive.ToArray());
            wait = BombDelay;
        }
        else if (msg.Series == MSG_SERIESGAME.MSG_SERIESGAME_BOMBMAN && msg.Action == (int)MSG_BOMBMAN_SETBOMB && holder != 0 && alive.Contains(msg.PlayerIDs[0]))
        {
            holder = msg.PlayerIDs[0];
            Send(MSG_BOMBMAN_SETBOMB, holder);
        }
    }

    void SetBomb(int playerID)
    {
        holder = playerID;
        fuse = Fuse;
        Send(MSG_BOMBMAN_SETBOMB, holder);
    }

    void Send(System.Enum action, params int[] playerIDs) =>
        NcySocialRoomSDK.NcySocialRoomApi.Instance.SendGameMsgToClient(SeriesGameMsg.Pack(action, playerIDs));
}
