/*
 * Reply message holding a single required unsigned result at tag 1, which protobuf-net always
 * writes, even when it is 0; unknown fields are kept through the IExtensible extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="SetVirtualRankScoreAck")]
    [Serializable]
    public class SetVirtualRankScoreAck : IExtensible
    {
        /// <summary>
        /// Backing store for result; it reads 0 until it is set or decoded.
        /// </summary>
        private uint _result;
        private IExtension extensionObject;

        public SetVirtualRankScoreAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public uint result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }
    }
}
