/*
 * Request message reporting a client's device, system, network and app details along with an id
 * and a role level, encoded by protobuf-net under tags 1 to 14. Every field is required, so each
 * one is written even when it is 0. The byte fields go out as length-delimited raw bytes, and the
 * serializer applies no text encoding to them. The properties only store and return their fields,
 * and unknown tags from the peer are kept in the extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="UpdateLogInfoReq")]
    [Serializable]
    public class UpdateLogInfoReq : IExtensible
    {
        private uint _id;
        private byte[] _ip;
        private byte[] _deviceModel;
        private uint _deviceHeight;
        private uint _deviceWidth;
        /// <summary>
        /// A number rather than text; this class does not set what each value stands for.
        /// </summary>
        private uint _osName;
        private byte[] _osVersion;
        private byte[] _macAddr;
        private byte[] _uuid;
        /// <summary>
        /// The only signed field in this class. With TwosComplement, a negative value is sent as a
        /// ten-byte varint.
        /// </summary>
        private int _nation;
        private uint _appChanel;
        private byte[] _appVersion;
        private byte[] _isp;
        private uint _roleLevel;
        private IExtension extensionObject;

        public UpdateLogInfoReq()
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
        /// A byte array rather than a string, so the caller decides the format of the bytes before
        /// setting them.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="ip", DataFormat=DataFormat.Default)]
        public byte[] ip
        {
            get
            {
                return this._ip;
            }
            set
            {
                this._ip = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="deviceModel", DataFormat=DataFormat.Default)]
        public byte[] deviceModel
        {
            get
            {
                return this._deviceModel;
            }
            set
            {
                this._deviceModel = value;
            }
        }

        /// <summary>
        /// Height and width are separate varints, so a 1920 by 1080 screen costs two bytes for each
        /// value.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="deviceHeight", DataFormat=DataFormat.TwosComplement)]
        public uint deviceHeight
        {
            get
            {
                return this._deviceHeight;
            }
            set
            {
                this._deviceHeight = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="deviceWidth", DataFormat=DataFormat.TwosComplement)]
        public uint deviceWidth
        {
            get
            {
                return this._deviceWidth;
            }
            set
            {
                this._deviceWidth = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="osName", DataFormat=DataFormat.TwosComplement)]
        public uint osName
        {
            get
            {
                return this._osName;
            }
            set
            {
                this._osName = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="osVersion", DataFormat=DataFormat.Default)]
        public byte[] osVersion
        {
            get
            {
                return this._osVersion;
            }
            set
            {
                this._osVersion = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="macAddr", DataFormat=DataFormat.Default)]
        public byte[] macAddr
        {
            get
            {
                return this._macAddr;
            }
            set
            {
                this._macAddr = value;
            }
        }

        [ProtoMember(9, IsRequired=true, Name="uuid", DataFormat=DataFormat.Default)]
        public byte[] uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="nation", DataFormat=DataFormat.TwosComplement)]
        public int nation
        {
            get
            {
                return this._nation;
            }
            set
            {
                this._nation = value;
            }
        }

        [ProtoMember(11, IsRequired=true, Name="appChanel", DataFormat=DataFormat.TwosComplement)]
        public uint appChanel
        {
            get
            {
                return this._appChanel;
            }
            set
            {
                this._appChanel = value;
            }
        }

        [ProtoMember(12, IsRequired=true, Name="appVersion", DataFormat=DataFormat.Default)]
        public byte[] appVersion
        {
            get
            {
                return this._appVersion;
            }
            set
            {
                this._appVersion = value;
            }
        }

        [ProtoMember(13, IsRequired=true, Name="isp", DataFormat=DataFormat.Default)]
        public byte[] isp
        {
            get
            {
                return this._isp;
            }
            set
            {
                this._isp = value;
            }
        }

        /// <summary>
        /// The highest tag in this class is 14, so a new field needs a number not already used here
        /// if the peer is to decode it.
        /// </summary>
        [ProtoMember(14, IsRequired=true, Name="roleLevel", DataFormat=DataFormat.TwosComplement)]
        public uint roleLevel
        {
            get
            {
                return this._roleLevel;
            }
            set
            {
                this._roleLevel = value;
            }
        }
    }
}
