/*
 * Declares a field-less protobuf-net message; its serialized form is empty unless extension data
 * from received unknown fields has been kept.
 */
using System;
using ProtoBuf;

namespace GameProto
{
		[ProtoContract(Name="FillEnergy4RunningAck")]
	[global::System.Serializable]
	public partial class FillEnergy4RunningAck : global::ProtoBuf.IExtensible
		{
				
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

				
		
	}

}
