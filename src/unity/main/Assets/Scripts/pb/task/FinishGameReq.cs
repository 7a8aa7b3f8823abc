/*
 * Defines a protobuf-net message of 28 members at tags 1 to 28: an unsigned id, a byte array at
 * tag 2, and otherwise unsigned integers, except four signed ints at tags 15, 17, 19 and 21. Every
 * member is marked required, so each numeric value is written on every serialization even when 0,
 * and protobuf-net pairs values with properties by tag number alone. Keys for tags 16 and above
 * take two bytes instead of one.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="FinishGameReq")]
	[global::System.Serializable]
	public partial class FinishGameReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private byte[] _udid;
					private uint _gameToken;
					private uint _taskAmount;
					private uint _score;
					private uint _coin;
					private uint _distance;
					private uint _timeUsed;
					private uint _performance;
					private uint _riceType;
					private uint _specialSword;
					private uint _itemGot;
					private uint _paperCount;
					private uint _openRushCount;
					private int _openRushTime;
					private uint _windCount;
					private int _windTime;
					private uint _fireCount;
					private int _fireTime;
					private uint _thunderCount;
					private int _thunerTime;
					private uint _killNinja;
					private uint _killEnemy;
					private uint _continueType;
					private uint _zeroCtnId;
					private uint _firstCtnId;
					private uint _secondCtnId;
					private uint _thirdCtnId;
				
			/// <summary>
			/// On reading, fields with tags outside 1 to 28 are stored here instead of being
			/// dropped, and they are written back out when the message is serialized again.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint id
			{
				get { return _id; }
				set { _id = value;}
			}

			/// <summary>
			/// Length-delimited: key byte 0x12, a varint length, then the raw bytes, so a 32-byte
			/// array costs 34 bytes.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public byte[] udid
			{
				get { return _udid; }
				set { _udid = value;}
			}

			[ProtoMember(3, IsRequired = true, Name=@"gameToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint gameToken
			{
				get { return _gameToken; }
				set { _gameToken = value;}
			}

			[ProtoMember(4, IsRequired = true, Name=@"taskAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint taskAmount
			{
				get { return _taskAmount; }
				set { _taskAmount = value;}
			}

			/// <summary>
			/// Varints use 7 bits per byte, so score 1000 follows key 0x28 as 0xE8 0x07, while any
			/// value up to 127 needs one byte.
			/// </summary>
			[ProtoMember(5, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint score
			{
				get { return _score; }
				set { _score = value;}
			}

			[ProtoMember(6, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint coin
			{
				get { return _coin; }
				set { _coin = value;}
			}

			[ProtoMember(7, IsRequired = true, Name=@"distance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint distance
			{
				get { return _distance; }
				set { _distance = value;}
			}

			[ProtoMember(8, IsRequired = true, Name=@"timeUsed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint timeUsed
			{
				get { return _timeUsed; }
				set { _timeUsed = value;}
			}

			[ProtoMember(9, IsRequired = true, Name=@"performance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint performance
			{
				get { return _performance; }
				set { _performance = value;}
			}

			[ProtoMember(10, IsRequired = true, Name=@"riceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint riceType
			{
				get { return _riceType; }
				set { _riceType = value;}
			}

			[ProtoMember(11, IsRequired = true, Name=@"specialSword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint specialSword
			{
				get { return _specialSword; }
				set { _specialSword = value;}
			}

			[ProtoMember(12, IsRequired = true, Name=@"itemGot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint itemGot
			{
				get { return _itemGot; }
				set { _itemGot = value;}
			}

			[ProtoMember(13, IsRequired = true, Name=@"paperCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint paperCount
			{
				get { return _paperCount; }
				set { _paperCount = value;}
			}

			[ProtoMember(14, IsRequired = true, Name=@"openRushCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint openRushCount
			{
				get { return _openRushCount; }
				set { _openRushCount = value;}
			}

			/// <summary>
			/// A signed int with TwosComplement is a plain varint, not zigzag: 3 encodes as one
			/// byte, but -1 is sign-extended to 64 bits and takes ten bytes. Switching to ZigZag
			/// would shrink negatives but changes the bytes, so both ends must agree on it.
			/// </summary>
			[ProtoMember(15, IsRequired = true, Name=@"openRushTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int openRushTime
			{
				get { return _openRushTime; }
				set { _openRushTime = value;}
			}

			/// <summary>
			/// From here on, keys need two bytes: tag 16 gives (16 &lt;&lt; 3) | 0 = 128, written
			/// as 0x80 0x01, so tags 16 to 28 each cost one extra byte.
			/// </summary>
			[ProtoMember(16, IsRequired = true, Name=@"windCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint windCount
			{
				get { return _windCount; }
				set { _windCount = value;}
			}

			/// <summary>
			/// Uses the same signed encoding as openRushTime; a negative value takes ten bytes
			/// after its two-byte key.
			/// </summary>
			[ProtoMember(17, IsRequired = true, Name=@"windTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int windTime
			{
				get { return _windTime; }
				set { _windTime = value;}
			}

			[ProtoMember(18, IsRequired = true, Name=@"fireCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint fireCount
			{
				get { return _fireCount; }
				set { _fireCount = value;}
			}

			[ProtoMember(19, IsRequired = true, Name=@"fireTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int fireTime
			{
				get { return _fireTime; }
				set { _fireTime = value;}
			}

			[ProtoMember(20, IsRequired = true, Name=@"thunderCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint thunderCount
			{
				get { return _thunderCount; }
				set { _thunderCount = value;}
			}

			/// <summary>
			/// The key for tag 21 is 21 &lt;&lt; 3 = 168, written as 0xA8 0x01, then the signed
			/// varint as for the other time members.
			/// </summary>
			[ProtoMember(21, IsRequired = true, Name=@"thunerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int thunerTime
			{
				get { return _thunerTime; }
				set { _thunerTime = value;}
			}

			[ProtoMember(22, IsRequired = true, Name=@"killNinja", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint killNinja
			{
				get { return _killNinja; }
				set { _killNinja = value;}
			}

			[ProtoMember(23, IsRequired = true, Name=@"killEnemy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint killEnemy
			{
				get { return _killEnemy; }
				set { _killEnemy = value;}
			}

			/// <summary>
			/// Begins the last five members; tags 24 to 28 are all unsigned varints with two-byte
			/// keys.
			/// </summary>
			[ProtoMember(24, IsRequired = true, Name=@"continueType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint continueType
			{
				get { return _continueType; }
				set { _continueType = value;}
			}

			[ProtoMember(25, IsRequired = true, Name=@"zeroCtnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint zeroCtnId
			{
				get { return _zeroCtnId; }
				set { _zeroCtnId = value;}
			}

			[ProtoMember(26, IsRequired = true, Name=@"firstCtnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint firstCtnId
			{
				get { return _firstCtnId; }
				set { _firstCtnId = value;}
			}

			[ProtoMember(27, IsRequired = true, Name=@"secondCtnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint secondCtnId
			{
				get { return _secondCtnId; }
				set { _secondCtnId = value;}
			}

			/// <summary>
			/// This is the highest tag: its key is 28 &lt;&lt; 3 = 224, written 0xE0 0x01. With all
			/// 27 numeric values between 0 and 127, tags 1 and 3 to 15 take 2 bytes each and tags
			/// 16 to 28 take 3, so 28 + 39 = 67 bytes plus the byte array.
			/// </summary>
			[ProtoMember(28, IsRequired = true, Name=@"thirdCtnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint thirdCtnId
			{
				get { return _thirdCtnId; }
				set { _thirdCtnId = value;}
			}
		
	}

}
