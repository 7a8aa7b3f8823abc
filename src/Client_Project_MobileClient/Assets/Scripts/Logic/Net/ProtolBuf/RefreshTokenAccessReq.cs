/*
 * Defines the protobuf-net request and acknowledgement pairs for token refresh, OAuth code access
 * and play token retrieval. Each property maps to a numbered wire field. Required numeric fields
 * are written even when zero. Optional fields are skipped when they equal their DefaultValue, and
 * the matching field initializer supplies that value when the field is absent on decode. Several
 * values travel as raw byte arrays, so any character encoding is handled by whoever fills or reads
 * them. Every class stores undeclared incoming fields in a lazily created extension object, which
 * keeps them across a decode and re-encode.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace PlatformLogin
{
    [Serializable, ProtoContract(Name = "RefreshTokenAccessReq")]
    public class RefreshTokenAccessReq : IExtensible
    {

        public RefreshTokenAccessReq()
        {
        }

        /// <summary>
        /// This field has no initializer, unlike the optional fields in the replies, so a new
        /// request holds null here until the caller assigns bytes; the message itself supplies no
        /// fallback value.
        /// </summary>
        private byte[] _gameId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "gameId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] gameId
        {
            get { return _gameId; }
            set { _gameId = value; }
        }
        /// <summary>
        /// TwosComplement on a uint writes a plain varint, so hostId 1 takes one byte and 300 takes
        /// two (0xAC 0x02).
        /// </summary>
        private uint _hostId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "hostId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hostId
        {
            get { return _hostId; }
            set { _hostId = value; }
        }
        private byte[] _channelName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "channelName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] channelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }
        private byte[] _platformName;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "platformName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] platformName
        {
            get { return _platformName; }
            set { _platformName = value; }
        }
        private byte[] _token;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] token
        {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// Tag 7 follows tag 5 and no member uses 6, so the numbers must stay exactly as declared
        /// for both ends to match fields; renumbering to close the gap would change the encoding.
        /// </summary>
        private int _app_channel;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "app_channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int app_channel
        {
            get { return _app_channel; }
            set { _app_channel = value; }
        }

        /// <summary>
        /// This holds fields with tags the class does not declare. Extensible.GetExtensionObject
        /// creates it only when createIfMissing is true, so a message decoded without unknown
        /// fields keeps it null.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "RefreshTokenAccessAck")]
    public class RefreshTokenAccessAck : IExtensible
    {

        public RefreshTokenAccessAck()
        {
        }

        /// <summary>
        /// errCode is signed and TwosComplement-encoded, so 0 takes one byte while a negative code
        /// such as -1 is sign-extended to 64 bits and takes ten. Because it is required, it is
        /// written even when 0.
        /// </summary>
        private int _errCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// The initializer matches the DefaultValue below, so 0 is left off the wire and a missing
        /// field decodes as 0; a reader cannot tell an explicit 0 from an absent one.
        /// </summary>
        private int _netCode = default(int);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "netCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int netCode
        {
            get { return _netCode; }
            set { _netCode = value; }
        }
        /// <summary>
        /// Null is both the initial value and the DefaultValue, so a reply that omits tag 3 decodes
        /// with message null, and code reading it has to handle null.
        /// </summary>
        private byte[] _message = null;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] message
        {
            get { return _message; }
            set { _message = value; }
        }
        private int _subCode = default(int);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "subCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int subCode
        {
            get { return _subCode; }
            set { _subCode = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// This class has no explicit constructor; the compiler-supplied parameterless one serves the
    /// same role as the empty constructors declared in the other classes.
    /// </summary>
    [Serializable, ProtoContract(Name = "OauthCodeAccessReq")]
    public class OauthCodeAccessReq : IExtensible
    {
        private byte[] _gameId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "gameId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] gameId
        {
            get { return _gameId; }
            set { _gameId = value; }
        }
        private byte[] _platformName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "platformName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] platformName
        {
            get { return _platformName; }
            set { _platformName = value; }
        }
        private byte[] _ip;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private byte[] _userName;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private byte[] _token;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] token
        {
            get { return _token; }
            set { _token = value; }
        }
        private byte[] _channelName;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "channelName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] channelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }
        /// <summary>
        /// Here tags 1 to 7 run without a gap, unlike RefreshTokenAccessReq, which skips 6. Tag
        /// numbers are scoped per message, so both classes can use 7 for app_channel independently.
        /// </summary>
        private int _app_channel;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "app_channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int app_channel
        {
            get { return _app_channel; }
            set { _app_channel = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Only errCode is required; the other eight fields are optional. A reply carrying just an
    /// error code therefore decodes with every byte field null and netCode, uidCount and subCode at
    /// 0.
    /// </summary>
    [Serializable, ProtoContract(Name = "OauthCodeAccessAck")]
    public class OauthCodeAccessAck : IExtensible
    {
        private int _errCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        private int _netCode = default(int);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "netCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int netCode
        {
            get { return _netCode; }
            set { _netCode = value; }
        }
        private byte[] _snId = null;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "snId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] snId
        {
            get { return _snId; }
            set { _snId = value; }
        }
        private byte[] _aid = null;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "aid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] aid
        {
            get { return _aid; }
            set { _aid = value; }
        }
        private byte[] _userName = null;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private uint _uidCount = default(uint);

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "uidCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint uidCount
        {
            get { return _uidCount; }
            set { _uidCount = value; }
        }
        private byte[] _newTm = null;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "newTm", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] newTm
        {
            get { return _newTm; }
            set { _newTm = value; }
        }

        /// <summary>
        /// message and subCode reappear here at tags 8 and 9, whereas RefreshTokenAccessAck puts
        /// them at 3 and 4. Code that reads them by property is unaffected, but anything working
        /// with raw tags must use the right class.
        /// </summary>
        private byte[] _message = null;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] message
        {
            get { return _message; }
            set { _message = value; }
        }
        private int _subCode = default(int);

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "subCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int subCode
        {
            get { return _subCode; }
            set { _subCode = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "GetPlayTokenReq")]
    public class GetPlayTokenReq : IExtensible
    {

        /// <summary>
        /// uid is a signed int with TwosComplement, so 12345 encodes in two bytes, while any
        /// negative value takes ten because it is sign-extended to 64 bits.
        /// </summary>
        private int _uid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "GetPlayTokenAck")]
    public class GetPlayTokenAck : IExtensible
    {
        private int _errCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// token is optional with a null default, so a reply that omits tag 2 decodes with token
        /// null and errCode as the only populated field.
        /// </summary>
        private byte[] _token = null;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] token
        {
            get { return _token; }
            set { _token = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
