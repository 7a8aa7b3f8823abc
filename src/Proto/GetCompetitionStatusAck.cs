/*
 * Reply message with three required unsigned values, status, time1 and time2, at tags 1 to 3;
 * protobuf-net writes each as a varint even when it is 0. The class only stores what is set or
 * decoded, and what the two time values measure is decided by the code that uses them.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetCompetitionStatusAck")]
    [Serializable]
    public class GetCompetitionStatusAck : IExtensible
    {
        private uint _status;
        private uint _time1;
        private uint _time2;
        private IExtension extensionObject;

        public GetCompetitionStatusAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
        public uint status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        /// <summary>
        /// Required, so it is always present on the wire, and a 0 here is a value that was actually
        /// sent.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="time1", DataFormat=DataFormat.TwosComplement)]
        public uint time1
        {
            get
            {
                return this._time1;
            }
            set
            {
                this._time1 = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="time2", DataFormat=DataFormat.TwosComplement)]
        public uint time2
        {
            get
            {
                return this._time2;
            }
            set
            {
                this._time2 = value;
            }
        }
    }
}
