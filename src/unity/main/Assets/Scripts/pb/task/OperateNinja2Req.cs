/*
 * Defines a protobuf-net message with an id at tag 1 and ten unsigned values, ninja0 through
 * ninja9, at tags 2 through 11. Each is a separate required scalar rather than a repeated field,
 * so all eleven are written every time. Each is varint-encoded after a one-byte key, since no tag
 * reaches 16.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="OperateNinja2Req")]
	[global::System.Serializable]
	public partial class OperateNinja2Req : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _ninja0;
					private uint _ninja1;
					private uint _ninja2;
					private uint _ninja3;
					private uint _ninja4;
					private uint _ninja5;
					private uint _ninja6;
					private uint _ninja7;
					private uint _ninja8;
					private uint _ninja9;
				
			/// <summary>
			/// Holds undeclared incoming fields, such as any tag above 11, so they round-trip
			/// instead of being dropped.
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
			/// Each tag equals the digit in the name plus two. Tags, not names, appear on the wire,
			/// so renumbering breaks compatibility with data written earlier, while renaming does
			/// not.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"ninja0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja0
			{
				get { return _ninja0; }
				set { _ninja0 = value;}
			}

			[ProtoMember(3, IsRequired = true, Name=@"ninja1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja1
			{
				get { return _ninja1; }
				set { _ninja1 = value;}
			}

			[ProtoMember(4, IsRequired = true, Name=@"ninja2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja2
			{
				get { return _ninja2; }
				set { _ninja2 = value;}
			}

			[ProtoMember(5, IsRequired = true, Name=@"ninja3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja3
			{
				get { return _ninja3; }
				set { _ninja3 = value;}
			}

			[ProtoMember(6, IsRequired = true, Name=@"ninja4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja4
			{
				get { return _ninja4; }
				set { _ninja4 = value;}
			}

			[ProtoMember(7, IsRequired = true, Name=@"ninja5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja5
			{
				get { return _ninja5; }
				set { _ninja5 = value;}
			}

			[ProtoMember(8, IsRequired = true, Name=@"ninja6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja6
			{
				get { return _ninja6; }
				set { _ninja6 = value;}
			}

			[ProtoMember(9, IsRequired = true, Name=@"ninja7", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja7
			{
				get { return _ninja7; }
				set { _ninja7 = value;}
			}

			[ProtoMember(10, IsRequired = true, Name=@"ninja8", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja8
			{
				get { return _ninja8; }
				set { _ninja8 = value;}
			}

			/// <summary>
			/// This is the last member: its key is (11 &lt;&lt; 3) = 88 = 0x58. With every value
			/// below 128, the whole message needs 22 bytes, two per member.
			/// </summary>
			[ProtoMember(11, IsRequired = true, Name=@"ninja9", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint ninja9
			{
				get { return _ninja9; }
				set { _ninja9 = value;}
			}
		
	}

}
