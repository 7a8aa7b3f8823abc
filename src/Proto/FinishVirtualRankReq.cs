/*
 * Request message with one required unsigned id at tag 1, which protobuf-net writes even when it
 * is 0; fields it does not declare are held in the extension object so they round-trip.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="FinishVirtualRankReq")]
    [Serializable]
    public class FinishVirtualRankReq : IExtensible
    {
        private uint _id;
        private IExtension extensionObject;

        public FinishVirtualRankReq()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Encoded as a varint, so any id below 128 takes a single byte.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public uint id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
    }
}
