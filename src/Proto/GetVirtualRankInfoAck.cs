/*
 * Reply message with two required unsigned varints, index and score, at tags 1 and 2. protobuf-net
 * writes both even when they are 0, and unknown fields are held in the extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetVirtualRankInfoAck")]
    [Serializable]
    public class GetVirtualRankInfoAck : IExtensible
    {
        private uint _index;
        private uint _score;
        private IExtension extensionObject;

        public GetVirtualRankInfoAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public uint index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// A score of 1000 encodes as a two-byte varint, and any value up to uint.MaxValue takes at
        /// most five bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="score", DataFormat=DataFormat.TwosComplement)]
        public uint score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }
    }
}
