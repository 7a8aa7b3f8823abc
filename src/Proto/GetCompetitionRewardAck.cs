/*
 * Reply message with a required signed result and two optional unsigned values, fame and title,
 * handled by protobuf-net. The optional values are left off the wire when they are 0, so a reply
 * that carries only result decodes with both at 0.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetCompetitionRewardAck")]
    [Serializable]
    public class GetCompetitionRewardAck : IExtensible
    {
        /// <summary>
        /// Signed and encoded with TwosComplement, so a negative result is written as a ten-byte
        /// varint.
        /// </summary>
        private int _result;
        private uint _fame;
        private uint _title;
        private IExtension extensionObject;

        public GetCompetitionRewardAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public int result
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

        /// <summary>
        /// Zero is the declared default, so sending a fame of 0 and not sending fame at all look
        /// the same to the receiver.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="fame", DataFormat=DataFormat.TwosComplement)]
        public uint fame
        {
            get
            {
                return this._fame;
            }
            set
            {
                this._fame = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="title", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }
    }
}
