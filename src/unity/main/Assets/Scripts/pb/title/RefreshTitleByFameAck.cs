/*
 * Defines a protobuf-net message of two unsigned integers, fame at tag 1 and title at tag 2, both
 * required varints.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="RefreshTitleByFameAck")]
	[global::System.Serializable]
	public partial class RefreshTitleByFameAck : global::ProtoBuf.IExtensible
		{
					private uint _fame;
					private uint _title;
				
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			/// <summary>
			/// fame 200 encodes as 0x08 0xC8 0x01: the key byte, then the value in two 7-bit
			/// groups.
			/// </summary>
			[ProtoMember(1, IsRequired = true, Name=@"fame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint fame
			{
				get { return _fame; }
				set { _fame = value;}
			}

			[ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint title
			{
				get { return _title; }
				set { _title = value;}
			}
		
	}

}
