/*
 * Defines the protobuf message exchanged with the series game server, and converts it to and from
 * bytes with protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace SeriesGameMessage
{
	// 系列游戏消息: 客户端与房间的系列游戏服务器之间往来
	[ProtoContract(Name="SeriesGameMsg")]
	public class SeriesGameMsg
	{
		// 系列
		[ProtoMember(1)]
		public MSG_SERIESGAME Series;

		// 命令: MSG_COMMON_ACTION 或 MSG_BOMBMAN_ACTION 的值
		[ProtoMember(2)]
		public int Action;

		// 玩家ID
		[ProtoMember(3)]
		public List<int> PlayerIDs = new List<int>();

		// 打包: 系列由命令的类型决定
		public static byte[] Pack(Enum action, params int[] playerIDs)
		{
			SeriesGameMsg msg = new SeriesGameMsg();
			// Any enum other than MSG_COMMON_ACTION is filed as bomb-man. For example,
			// Pack(MSG_BOMBMAN_SETBOMB, 2) gives that series, the enum's integer as Action, and
			// PlayerIDs [2].
			msg.Series = action is MSG_COMMON_ACTION ? MSG_SERIESGAME.MSG_SERIESGAME_COMMON : MSG_SERIESGAME.MSG_SERIESGAME_BOMBMAN;
			msg.Action = Convert.ToInt32(action);
			msg.PlayerIDs.AddRange(playerIDs);
			MemoryStream stream = new MemoryStream();
			Serializer.Serialize(stream, msg);
			return stream.ToArray();
		}

		public static SeriesGameMsg Unpack(byte[] data)
		{
			return Serializer.Deserialize<SeriesGameMsg>(new MemoryStream(data));
		}
	}
}
