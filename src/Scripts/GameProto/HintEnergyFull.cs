/*
 * Defines a protobuf-net request and reply pair. The request carries two required unsigned
 * integers and the reply a single required unsigned result, each tied to its wire tag by
 * ProtoMember.
 */
using scg = global::System.Collections.Generic;

namespace GameProto
{  
    #region Messages

    //请求精力满是否提示消息
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HintEnergyFullReq")]
	public class HintEnergyFullReq : global::ProtoBuf.IExtensible
	{
		private uint _id;

		private uint _isHint;

		private ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id
		{
			get { return  _id; }
			set { _id = value; }
		}
		
		/// <summary>
		/// isHint is a uint rather than a bool, so the wire accepts any unsigned value and this
		/// class imposes no range.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isHint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isHint
		{
			get { return  _isHint; }
			set { _isHint = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	//请求精力满是否提示消息返回
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HintEnergyFullAck")]
    public class HintEnergyFullAck : global::ProtoBuf.IExtensible
    {
		private uint _result;

		private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Being required, result is written even when it is 0, so a zero reply still carries the
        /// field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

}
