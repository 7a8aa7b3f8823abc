/*
 * Defines a protobuf-net message whose single member is an unsigned id at tag 1.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="FillEnergy4RunningReq")]
	[global::System.Serializable]
	public partial class FillEnergy4RunningReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
				
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			/// <summary>
			/// Varint encoding with IsRequired means id 5 is written as 0x08 0x05, and id 0 as 0x08
			/// 0x00 rather than being skipped.
			/// </summary>
			[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint id
			{
				get { return _id; }
				set { _id = value;}
			}
		
	}

}
