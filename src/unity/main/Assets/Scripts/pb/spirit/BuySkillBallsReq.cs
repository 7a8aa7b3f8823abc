/*
 * Defines a protobuf-net message of three unsigned integers at tags 1 to 3. Each is encoded as a
 * varint and always written, because every member is marked required.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="BuySkillBallsReq")]
	[global::System.Serializable]
	public partial class BuySkillBallsReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _type;
					private uint _amount;
				
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint id
			{
				get { return _id; }
				set { _id = value;}
			}

			[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint type
			{
				get { return _type; }
				set { _type = value;}
			}

			/// <summary>
			/// A varint takes one byte per 7 bits, so amount 300 encodes as 0xAC 0x02 after the key
			/// byte 0x18, while values up to 127 take a single byte.
			/// </summary>
			[ProtoMember(3, IsRequired = true, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint amount
			{
				get { return _amount; }
				set { _amount = value;}
			}
		
	}

}
