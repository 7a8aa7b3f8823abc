/*
 * Reply message describing one competitor, serialized by protobuf-net. It carries a role id, the
 * nickname as raw bytes, fame, scores for the last and current rounds, index and level pairs for
 * three kinds of gear, a title and two trailing optional values. Twelve fields are required and
 * always written, while status and time are optional and left out when they are 0. Each property
 * only stores and returns its field, and unknown tags from the peer are kept in the extension
 * object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetCompetitorInfoAck")]
    [Serializable]
    public class GetCompetitorInfoAck : IExtensible
    {
        private uint _roleId;
        private byte[] _nickName;
        private uint _fame;
        private uint _lastRoundScore;
        private uint _curRoundScore;
        private uint _ninjaIndex;
        private uint _ninjaLevel;
        private uint _swordLevel;
        private uint _dragonIndex;
        private uint _dragonLevel;
        private uint _title;
        private uint _swordIndex;
        /// <summary>
        /// Signed, unlike every other numeric field in this class, so status can carry negative
        /// values.
        /// </summary>
        private int _status;
        private uint _time;
        private IExtension extensionObject;

        public GetCompetitorInfoAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
        public uint roleId
        {
            get
            {
                return this._roleId;
            }
            set
            {
                this._roleId = value;
            }
        }

        /// <summary>
        /// Length-delimited raw bytes; turning them into text is up to the caller.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="nickName", DataFormat=DataFormat.Default)]
        public byte[] nickName
        {
            get
            {
                return this._nickName;
            }
            set
            {
                this._nickName = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="fame", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(4, IsRequired=true, Name="lastRoundScore", DataFormat=DataFormat.TwosComplement)]
        public uint lastRoundScore
        {
            get
            {
                return this._lastRoundScore;
            }
            set
            {
                this._lastRoundScore = value;
            }
        }

        /// <summary>
        /// Tags 1 to 4 match the layout of CompetitionRewardData, but curRoundScore takes tag 5
        /// here and the tags after it differ, so the bytes of one message cannot be decoded as the
        /// other.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="curRoundScore", DataFormat=DataFormat.TwosComplement)]
        public uint curRoundScore
        {
            get
            {
                return this._curRoundScore;
            }
            set
            {
                this._curRoundScore = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="ninjaIndex", DataFormat=DataFormat.TwosComplement)]
        public uint ninjaIndex
        {
            get
            {
                return this._ninjaIndex;
            }
            set
            {
                this._ninjaIndex = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="ninjaLevel", DataFormat=DataFormat.TwosComplement)]
        public uint ninjaLevel
        {
            get
            {
                return this._ninjaLevel;
            }
            set
            {
                this._ninjaLevel = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="swordLevel", DataFormat=DataFormat.TwosComplement)]
        public uint swordLevel
        {
            get
            {
                return this._swordLevel;
            }
            set
            {
                this._swordLevel = value;
            }
        }

        [ProtoMember(9, IsRequired=true, Name="dragonIndex", DataFormat=DataFormat.TwosComplement)]
        public uint dragonIndex
        {
            get
            {
                return this._dragonIndex;
            }
            set
            {
                this._dragonIndex = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="dragonLevel", DataFormat=DataFormat.TwosComplement)]
        public uint dragonLevel
        {
            get
            {
                return this._dragonLevel;
            }
            set
            {
                this._dragonLevel = value;
            }
        }

        [ProtoMember(11, IsRequired=true, Name="title", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// swordIndex comes last at tag 12 even though it pairs with swordLevel at tag 8. The tag,
        /// not the position in the declaration, fixes where it sits on the wire, so changing it to
        /// match the order would break the peer.
        /// </summary>
        [ProtoMember(12, IsRequired=true, Name="swordIndex", DataFormat=DataFormat.TwosComplement)]
        public uint swordIndex
        {
            get
            {
                return this._swordIndex;
            }
            set
            {
                this._swordIndex = value;
            }
        }

        /// <summary>
        /// Optional with a default of 0, so protobuf-net skips it when it is 0 and a missing field
        /// decodes as 0. As a TwosComplement int, a negative value goes out as a ten-byte varint;
        /// for example, -1 takes 10 bytes.
        /// </summary>
        [ProtoMember(13, IsRequired=false, Name="status", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int status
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
        /// Also optional with a default of 0, so the receiver cannot tell 0 from absent. This class
        /// does not fix the unit of the value.
        /// </summary>
        [ProtoMember(14, IsRequired=false, Name="time", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }
    }
}
