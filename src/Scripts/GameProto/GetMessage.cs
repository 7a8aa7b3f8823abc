/*
 * Defines three protobuf-net message contracts for fetching queued messages. A request carries two
 * required unsigned integers, a record describes one message, and a reply wraps any number of
 * those records in a list. The classes hold no logic: protobuf-net maps each property to a wire
 * field by its ProtoMember tag, so the tag numbers must match the peer. Each class keeps an
 * extension object, so fields with tags it does not declare survive a decode and re-encode.
 */
using scg = global::System.Collections.Generic;

namespace GameProto
{
	#region Messages
	

	//请求离线消息
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMessageReq")]
	public class GetMessageReq : global::ProtoBuf.IExtensible
	{
		private uint _id;

		private uint _mode;

		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// The TwosComplement format on a uint means a plain varint in protobuf-net, so an id of 0
		/// takes one byte and 300 takes the two bytes 0xAC 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id
		{
			get { return  _id; }
			set { _id = value; }
		}
		
		/// <summary>
		/// Because mode is required, protobuf-net writes it even when it is 0, so the peer always
		/// finds the field on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint mode
		{
			get { return  _mode; }
			set { _mode = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMsgData")]
	public class PlayerMsgData : global::ProtoBuf.IExtensible
	{
		private uint _msgType;
		
		private uint _senderID;
		
		private byte[] _beginTime;
		
		private byte[] _endTime;
		
		private byte[] _msgContent;
		
		private uint _msgParams;
		
		private uint _giftLooking;

		private uint _msgId;
		
		private uint _optionItem1;
		
		private uint _optionItem2;
		
		private uint _optionItem3;

		private ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint msgType
		{
			get { return  _msgType; }
			set { _msgType = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"senderID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint senderID
		{
			get { return  _senderID; }
			set { _senderID = value; }
		}
		
		/// <summary>
		/// beginTime, endTime and msgContent travel as length-delimited raw bytes, and this class
		/// does no text or time conversion on them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] beginTime
		{
			get { return  _beginTime; }
			set { _beginTime = value; }
		}
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] endTime
		{
			get { return  _endTime; }
			set { _endTime = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"msgContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] msgContent
		{
			get { return  _msgContent; }
			set { _msgContent = value; }
		}
		
		/// <summary>
		/// This optional field has a DefaultValue of 0, so protobuf-net omits it when it is 0 and
		/// an absent field decodes to 0. A sent 0 therefore looks the same as a missing field, and
		/// the same holds for giftLooking and optionItem1 to optionItem3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"msgParams", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint msgParams
		{
			get { return  _msgParams; }
			set { _msgParams = value; }
		}
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"giftLooking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint giftLooking
		{
			get { return  _giftLooking; }
			set { _giftLooking = value; }
		}

		/// <summary>
		/// msgId takes tag 8 although it is declared after tags 6 and 7, and only the tag decides
		/// the field's identity on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"msgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint msgId
		{
			get { return  _msgId; }
			set { _msgId = value; }
		}
		
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"optionItem1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint optionItem1
		{
			get { return  _optionItem1; }
			set { _optionItem1 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"optionItem2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint optionItem2
		{
			get { return  _optionItem2; }
			set { _optionItem2 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"optionItem3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint optionItem3
		{
			get { return  _optionItem3; }
			set { _optionItem3 = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

   //请求离线消息返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMessageAck")]
	public class GetMessageAck : global::ProtoBuf.IExtensible
	{
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// The list is created with the object and has no setter. protobuf-net appends decoded
		/// entries to it, so it is empty rather than null when no records arrive, and decoding into
		/// an already filled instance adds to its existing entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerMsgData> _msgData = new global::System.Collections.Generic.List<PlayerMsgData>();
		/// <summary>
		/// Each PlayerMsgData is written as its own length-delimited entry under tag 1, so an empty
		/// list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"msgData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PlayerMsgData> msgData
		{
			get { return _msgData; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion
}
