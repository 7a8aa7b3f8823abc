/*
 * Reply message carrying two length-delimited byte fields, url and relatedUrl, and two unsigned
 * varints, timeout and noticeId, which protobuf-net reads and writes. All four are required, so
 * each one is always written. The byte fields pass through untouched, leaving their text encoding
 * to callers.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetCurOnlineNoticeInfoAck")]
    [Serializable]
    public class GetCurOnlineNoticeInfoAck : IExtensible
    {
        /// <summary>
        /// A byte array rather than a string, so the serializer applies no text encoding; url and
        /// relatedUrl are both written as raw bytes.
        /// </summary>
        private byte[] _url;
        private byte[] _relatedUrl;
        private uint _timeout;
        private uint _noticeId;
        private IExtension extensionObject;

        public GetCurOnlineNoticeInfoAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="url", DataFormat=DataFormat.Default)]
        public byte[] url
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="relatedUrl", DataFormat=DataFormat.Default)]
        public byte[] relatedUrl
        {
            get
            {
                return this._relatedUrl;
            }
            set
            {
                this._relatedUrl = value;
            }
        }

        /// <summary>
        /// This class does not fix the unit of timeout. It is a plain varint, so a value such as 60
        /// fits in one byte.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="timeout", DataFormat=DataFormat.TwosComplement)]
        public uint timeout
        {
            get
            {
                return this._timeout;
            }
            set
            {
                this._timeout = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="noticeId", DataFormat=DataFormat.TwosComplement)]
        public uint noticeId
        {
            get
            {
                return this._noticeId;
            }
            set
            {
                this._noticeId = value;
            }
        }
    }
}
