/*
 * Defines a protobuf-net message of an id at tag 1 and five unsigned values, ninaj0 to ninaj4, at
 * tags 2 to 6. Each is a separate scalar rather than a repeated field, so every one is written
 * even when 0.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="OperateNinjaReq")]
	[global::System.Serializable]
	public partial class OperateNinjaReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _ninaj0;
					private uint _ninaj1;
					private uint _ninaj2;
					private uint _ninaj3;
					private uint _ninaj4;
				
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
			/// Each tag equals the digit in the name plus two, so ninaj4 is tag 6. The wire carries
			/// only tag numbers, so renaming is harmless, but renumbering breaks compatibility with
			/// data written under the old tags.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"ninaj0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninaj0
			{
				get { return _ninaj0; }
				set { _ninaj0 = value;}
			}

			[ProtoMember(3, IsRequired = true, Name=@"ninaj1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninaj1
			{
				get { return _ninaj1; }
				set { _ninaj1 = value;}
			}

			[ProtoMember(4, IsRequired = true, Name=@"ninaj2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninaj2
			{
				get { return _ninaj2; }
				set { _ninaj2 = value;}
			}

			[ProtoMember(5, IsRequired = true, Name=@"ninaj3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninaj3
			{
				get { return _ninaj3; }
				set { _ninaj3 = value;}
			}

			[ProtoMember(6, IsRequired = true, Name=@"ninaj4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninaj4
			{
				get { return _ninaj4; }
				set { _ninaj4 = value;}
			}
		
	}

}
