/*
 * Defines a protobuf-net message of four unsigned integers, each with its own tag and written as a
 * varint. Apart from unknown fields kept in the extension object, it carries nothing else.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="PayContinueFeeReq")]
	[global::System.Serializable]
	public partial class PayContinueFeeReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _cntPoint;
					private uint _cntType;
					private uint _zeroCtnId;
				
			/// <summary>
			/// Holds fields read from the wire whose tags this class does not declare, so they
			/// survive a later re-serialization.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			/// <summary>
			/// Because IsRequired is true, a value of 0 is still written rather than omitted; tag 1
			/// with varint encoding gives the key byte 0x08.
			/// </summary>
			[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint id
			{
				get { return _id; }
				set { _id = value;}
			}

			[ProtoMember(2, IsRequired = true, Name=@"cntPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint cntPoint
			{
				get { return _cntPoint; }
				set { _cntPoint = value;}
			}

			[ProtoMember(3, IsRequired = true, Name=@"cntType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint cntType
			{
				get { return _cntType; }
				set { _cntType = value;}
			}

			[ProtoMember(4, IsRequired = true, Name=@"zeroCtnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint zeroCtnId
			{
				get { return _zeroCtnId; }
				set { _zeroCtnId = value;}
			}
		
	}

}
