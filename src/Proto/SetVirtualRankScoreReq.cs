/*
 * Request message with two required unsigned varints, id and score, at tags 1 and 2. protobuf-net
 * writes both even when they are 0, and unknown fields are held in the extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="SetVirtualRankScoreReq")]
    [Serializable]
    public class SetVirtualRankScoreReq : IExtensible
    {
        private uint _id;
        private uint _score;
        private IExtension extensionObject;

        public SetVirtualRankScoreReq()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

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

        /// <summary>
        /// Required, so a score of 0 is still written and arrives as a present field; a score of
        /// 1000 takes two bytes.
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
