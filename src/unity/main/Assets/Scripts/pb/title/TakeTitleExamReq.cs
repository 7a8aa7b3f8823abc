/*
 * Defines a protobuf-net message of two required unsigned integers, id at tag 1 and titleExamIndex
 * at tag 2.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="TakeTitleExamReq")]
	[global::System.Serializable]
	public partial class TakeTitleExamReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _titleExamIndex;
				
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
			/// Encoded after key byte 0x10; as a uint it cannot go negative, and values of 128 or
			/// more take two or more bytes.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"titleExamIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint titleExamIndex
			{
				get { return _titleExamIndex; }
				set { _titleExamIndex = value;}
			}
		
	}

}
