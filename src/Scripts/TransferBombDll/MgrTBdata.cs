/*
 * Holds the game's callbacks as public delegates. MgrMonoTB invokes the server-message ones, and
 * the two Invoke methods fire the client events only when a handler is attached.
 */
using System;
using System.Collections.Generic;

public class MgrTBdata
{
	public static MgrTBdata Instance = new MgrTBdata();

	// 服务器消息
	public Action _actSCBeginSelect;
	public Action<List<int>> _actSCGameStart;
	public Action<int> _actSCSetBomb;
	public Action _actBombAlarm;
	public Action<int> _actSCPlayerDie;
	public Action _actSCGameOver;

	// 客户端事件
	public Action _actGameStart;
	public Action _actChangeToRoomHost;

	public void InvokeGameStart()
	{
		if (_actGameStart != null)
		{
			_actGameStart();
		}
	}

	public void InvokeCCChangeToRoomHost()
	{
		if (_actChangeToRoomHost != null)
		{
			_actChangeToRoomHost();
		}
	}
}
