/*
 * Connects the room SDK to MgrTBdata. Requests are packed with SeriesGameMsg.Pack and sent through
 * NcySocialRoomApi, and each incoming message is unpacked and passed by series and action to the
 * matching MgrTBdata delegate. The handler is attached in OnEnable and detached in OnDisable, so
 * messages that arrive while the component is disabled are not handled.
 */
using SeriesGameMessage;
using UnityEngine;
using static SeriesGameMessage.MSG_BOMBMAN_ACTION;
using static SeriesGameMessage.MSG_COMMON_ACTION;

public class MgrMonoTB : MonoBehaviour
{
	public static MgrMonoTB Instance;

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
		NcySocialRoomSDK.NcySocialRoomApi.Instance.OnGameMsg += HandleGameMsg;
	}

	private void OnDisable()
	{
		NcySocialRoomSDK.NcySocialRoomApi.Instance.OnGameMsg -= HandleGameMsg;
	}

	public void SendGameStart()
	{
		NcySocialRoomSDK.NcySocialRoomApi.Instance.SendGameMsg(SeriesGameMsg.Pack(MSG_COMMON_START));
	}

	// 请求服务器把炸弹转给其他玩家
	public void TransferBombToOther(int playerID)
	{
		NcySocialRoomSDK.NcySocialRoomApi.Instance.SendGameMsg(SeriesGameMsg.Pack(MSG_BOMBMAN_SETBOMB, playerID));
	}

	// 服务器消息
	void HandleGameMsg(byte[] data)
	{
		SeriesGameMsg msg = SeriesGameMsg.Unpack(data);
		MgrTBdata tb = MgrTBdata.Instance;
		// Common-series messages stop here. Any other series is read as a bomb-man action, and
		// actions not listed below are ignored.
		if (msg.Series == MSG_SERIESGAME.MSG_SERIESGAME_COMMON)
		{
			switch ((MSG_COMMON_ACTION)msg.Action)
			{
				case MSG_COMMON_BEGINSELECT: tb._actSCBeginSelect?.Invoke(); break;
				case MSG_COMMON_START: tb._actSCGameStart?.Invoke(msg.PlayerIDs); break;
			}
			return;
		}
		switch ((MSG_BOMBMAN_ACTION)msg.Action)
		{
			// Only the first ID is read, so an empty PlayerIDs list throws
			// ArgumentOutOfRangeException.
			case MSG_BOMBMAN_SETBOMB: tb._actSCSetBomb?.Invoke(msg.PlayerIDs[0]); break;
			case MSG_BOMBMAN_BOMBALARM: tb._actBombAlarm?.Invoke(); break;
			case MSG_BOMBMAN_DIE: tb._actSCPlayerDie?.Invoke(msg.PlayerIDs[0]); break;
			case MSG_BOMBMAN_OVER: tb._actSCGameOver?.Invoke(); break;
		}
	}
}
