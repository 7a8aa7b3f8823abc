/*
 * Declares an empty protobuf-net message: it has no fields, so anything received is kept only as
 * extension data.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="PayContinueFeeAck")]
	[global::System.Serializable]
	public partial class PayContinueFeeAck : global::ProtoBuf.IExtensible
		{
				
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

				
		
	}

}
