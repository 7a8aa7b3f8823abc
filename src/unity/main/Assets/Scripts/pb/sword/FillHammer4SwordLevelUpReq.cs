/*
 * Defines a protobuf-net message of two unsigned integers, an id at tag 1 and swordIndex at tag 2,
 * both varint-encoded.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="FillHammer4SwordLevelUpReq")]
	[global::System.Serializable]
	public partial class FillHammer4SwordLevelUpReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _swordIndex;
				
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
			/// Key byte 0x10 marks tag 2 as a varint; swordIndex 0 is still emitted because the
			/// member is required.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"swordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint swordIndex
			{
				get { return _swordIndex; }
				set { _swordIndex = value;}
			}
		
	}

}
