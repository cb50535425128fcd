using ProtoBuf;
using UnityEngine;

namespace SeriesGameMessage
{
	// 系列游戏
	[ProtoContract(Name="MSG_SERIESGAME")]
	public enum MSG_SERIESGAME
	{
		// 公共消息
		[ProtoEnum(Name= "MSG_SERIESGAME_COMMON", Value=0x01)]
		MSG_SERIESGAME_COMMON = 0x01,
		// 泡泡堂
		[ProtoEnum(Name= "MSG_SERIESGAME_BOMBMAN", Value=0x02)]
		MSG_SERIESGAME_BOMBMAN=0x02,
	}

	// 公共命令
	[ProtoContract(Name="MSG_COMMON_ACTION")]
	public enum MSG_COMMON_ACTION
	{
		// 开始选择
		[ProtoEnum(Name= "MSG_COMMON_BEGINSELECT", Value=0x01)]
		MSG_COMMON_BEGINSELECT = 0x01,
		
		// 选择游戏
		[ProtoEnum(Name= "MSG_COMMON_SELECT", Value=0x02)]
		MSG_COMMON_SELECT = 0x02,
		
		// 开始
		[ProtoEnum(Name= "MSG_COMMON_START", Value=0x03)]
		MSG_COMMON_START = 0x03,
		
		// 得分
		[ProtoEnum(Name= "MSG_COMMON_SCORE", Value=0x04)]
		MSG_COMMON_SCORE = 0x04,
	}

	// 泡泡堂命令
	[ProtoContract(Name="MSG_BOMBMAN_ACTION")]
	public enum MSG_BOMBMAN_ACTION
	{
		// 玩家信息
		[ProtoEnum(Name= "MSG_BOMBMAN_INFO", Value=0x01)]
		MSG_BOMBMAN_INFO = 0x01,
		
		//玩家同步坐标
		[ProtoEnum(Name= "MSG_BOMBMAN_SYNCPOS", Value=0x02)]
		MSG_BOMBMAN_SYNCPOS = 0x02,
		
		//放炸弹
		[ProtoEnum(Name= "MSG_BOMBMAN_SETBOMB", Value=0x03)]
		MSG_BOMBMAN_SETBOMB = 0x03,
		
		// 离开
		[ProtoEnum(Name= "MSG_BOMBMAN_LEAVE", Value=0x04)]
		MSG_BOMBMAN_LEAVE = 0x04,

		// 死了
		[ProtoEnum(Name= "MSG_BOMBMAN_DIE", Value=0x05)]
		MSG_BOMBMAN_DIE = 0x05,

		// 游戏结束
		[ProtoEnum(Name= "MSG_BOMBMAN_OVER", Value=0x06)]
		MSG_BOMBMAN_OVER = 0x06,

		// 倒计时
		[ProtoEnum(Name= "MSG_BOMBMAN_READYGO", Value=0x07)]
		MSG_BOMBMAN_READYGO = 0x07,

		// 开始
		[ProtoEnum(Name= "MSG_BOMBMAN_READY", Value=0x08)]
		MSG_BOMBMAN_READY = 0x08,

		// 爆炸
		[ProtoEnum(Name= "MSG_BOMBMAN_BOMBALARM", Value=0x09)]
		MSG_BOMBMAN_BOMBALARM = 0x09,
	}
}
