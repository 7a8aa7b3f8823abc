/*
 * Defines a protobuf-net message holding an id at tag 1 and eleven unsigned values, sword0 through
 * sword10, at tags 2 through 12. They are individual scalar members rather than a repeated field,
 * so a caller sets each property separately. Since all are required and varint-encoded, even unset
 * ones go out as 0, at one byte of key plus one byte of value.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="OperateSwordReq")]
	[global::System.Serializable]
	public partial class OperateSwordReq : global::ProtoBuf.IExtensible
		{
					private uint _id;
					private uint _sword0;
					private uint _sword1;
					private uint _sword2;
					private uint _sword3;
					private uint _sword4;
					private uint _sword5;
					private uint _sword6;
					private uint _sword7;
					private uint _sword8;
					private uint _sword9;
					private uint _sword10;
				
			/// <summary>
			/// Keeps any fields whose tags are above 12 or otherwise undeclared, so they are not
			/// lost when the message is written again.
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
			/// Each tag is the name's digit plus two, so sword10 is tag 12, whose key byte is 0x60.
			/// All twelve tags stay below 16, so each key fits in one byte.
			/// </summary>
			[ProtoMember(2, IsRequired = true, Name=@"sword0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword0
			{
				get { return _sword0; }
				set { _sword0 = value;}
			}

			[ProtoMember(3, IsRequired = true, Name=@"sword1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword1
			{
				get { return _sword1; }
				set { _sword1 = value;}
			}

			[ProtoMember(4, IsRequired = true, Name=@"sword2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword2
			{
				get { return _sword2; }
				set { _sword2 = value;}
			}

			[ProtoMember(5, IsRequired = true, Name=@"sword3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword3
			{
				get { return _sword3; }
				set { _sword3 = value;}
			}

			[ProtoMember(6, IsRequired = true, Name=@"sword4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword4
			{
				get { return _sword4; }
				set { _sword4 = value;}
			}

			[ProtoMember(7, IsRequired = true, Name=@"sword5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword5
			{
				get { return _sword5; }
				set { _sword5 = value;}
			}

			[ProtoMember(8, IsRequired = true, Name=@"sword6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword6
			{
				get { return _sword6; }
				set { _sword6 = value;}
			}

			[ProtoMember(9, IsRequired = true, Name=@"sword7", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword7
			{
				get { return _sword7; }
				set { _sword7 = value;}
			}

			[ProtoMember(10, IsRequired = true, Name=@"sword8", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword8
			{
				get { return _sword8; }
				set { _sword8 = value;}
			}

			[ProtoMember(11, IsRequired = true, Name=@"sword9", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword9
			{
				get { return _sword9; }
				set { _sword9 = value;}
			}

			/// <summary>
			/// When every value is below 128, the whole message encodes to 24 bytes apart from
			/// extension data: twelve one-byte keys and twelve one-byte values.
			/// </summary>
			[ProtoMember(12, IsRequired = true, Name=@"sword10", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint sword10
			{
				get { return _sword10; }
				set { _sword10 = value;}
			}
		
	}

}
