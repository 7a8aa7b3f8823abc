/*
 * Defines a protobuf-net message pairing an unsigned id (tag 1, varint) with a byte array (tag 2)
 * sent as a length-prefixed block.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="SetUDIDInfoReq")]
	[global::System.Serializable]
	public partial class SetUDIDInfoReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private byte[] _udid;
				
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
			/// The Default format for byte[] is length-delimited: key byte 0x12 for tag 2, then the
			/// length, then the bytes, so a 16-byte array takes 18 bytes.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public byte[] udid
			{
				get { return _udid; }
				set { _udid = value;}
			}
		
	}

}
