/*
 * Declares protobuf-net message contracts in the GameProto namespace. Callers serialize these
 * classes to the protobuf wire format and read them back, and the classes hold no logic beyond
 * plain property accessors. Each serialized property carries a ProtoMember tag number, and that
 * tag identifies the field on the wire; its name and position in the source do not. Tags must stay
 * unchanged once peers exchange data. Every class implements IExtensible with a lazily created
 * extension object, so protobuf-net has somewhere to keep fields it reads but does not recognise.
 * GetFriendInfoListAck nests GetFriendInfoAck as a repeated field.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace GameProto {
    using ProtoBuf;

    /// <summary>
    /// A flat message of five integer fields, tagged 1 to 5. Every field is required, so all five
    /// keys appear in each serialized message, even when a value is 0.
    /// </summary>
    [ProtoContract(Name = @"GetLinkInfo")]
    [global::System.Serializable]
    public class GetLinkInfo : IExtensible
    {
        /// <summary>
        /// protobuf-net needs a parameterless constructor. It creates the instance first and then
        /// assigns each field it reads through the property setters.
        /// </summary>
        public GetLinkInfo() { }

       /// <summary>
       /// Holds the value behind channelType. It stays 0 if a message is read without this tag.
       /// </summary>
       private uint _channelType;

       /// <summary>
       /// IsRequired makes protobuf-net write this field even when its value is 0. TwosComplement
       /// encodes the uint as a plain varint. The key byte is (1 &lt;&lt; 3) | 0 = 0x08, and a
       /// value of 300 follows as the two bytes 0xAC 0x02.
       /// </summary>
       [ProtoMember(1, IsRequired = true, Name = @"channelType", DataFormat = DataFormat.TwosComplement)]
        public uint channelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

       private uint _sysType;

       [ProtoMember(2, IsRequired = true, Name = @"sysType", DataFormat = DataFormat.TwosComplement)]
        public uint sysType
        {
            get { return _sysType; }
            set { _sysType = value; }
        }

       /// <summary>
       /// The version parts are signed ints encoded as TwosComplement varints. A non-negative value
       /// such as 2 takes one byte, but a negative value is sign-extended to 64 bits and always
       /// takes ten bytes.
       /// </summary>
       private int _majorVersion;

       [ProtoMember(3, IsRequired = true, Name = @"majorVersion", DataFormat = DataFormat.TwosComplement)]
        public int majorVersion
        {
            get { return _majorVersion; }
            set { _majorVersion = value; }
        }

       private int _minorVersion;

       [ProtoMember(4, IsRequired = true, Name = @"minorVersion", DataFormat = DataFormat.TwosComplement)]
        public int minorVersion
        {
            get { return _minorVersion; }
            set { _minorVersion = value; }
        }

       private int _fixedVersion;

       [ProtoMember(5, IsRequired = true, Name = @"fixedVersion", DataFormat = DataFormat.TwosComplement)]
        public int fixedVersion
        {
            get { return _fixedVersion; }
            set { _fixedVersion = value; }
        }

        /// <summary>
        /// Starts null. protobuf-net fills it, through GetExtensionObject, when it meets field tags
        /// that this class does not declare.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so the method is reached only through an IExtensible reference,
        /// as protobuf-net does.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Extensible.GetExtensionObject returns the stored object. When that is null and
            // createIfMissing is true, it creates one and stores it back through the ref
            // parameter. A later call then sees the same instance.
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
        /// <summary>
        /// Carries a single required uint id under tag 1. The message therefore always serializes
        /// to the key 0x08 followed by the varint of id.
        /// </summary>
        [ProtoContract(Name = @"GetFriendInfoReq")]
        [global::System.Serializable]
        public class GetFriendInfoReq : IExtensible
        {
            public GetFriendInfoReq() { }

            private uint _id;

            /// <summary>
            /// An id of 0 is still written, as 0x08 0x00, because the field is required.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A wide record of 19 required fields. They mix uint varints with byte[] fields, and the
        /// same class is also the element type of GetFriendInfoListAck.
        /// </summary>
        [ProtoContract(Name = @"GetFriendInfoAck")]
        [global::System.Serializable]
        public class GetFriendInfoAck : IExtensible
        {
            public GetFriendInfoAck() { }

            /// <summary>
            /// byte[] members are length-delimited protobuf fields. The bytes are stored exactly as
            /// read, and any text decoding is left to the code that reads the property.
            /// </summary>
            private byte[] _lastSecondGiven;

            /// <summary>
            /// The key is (2 &lt;&lt; 3) | 2 = 0x12, then a varint length, then the raw bytes. With
            /// IsRequired, an empty array is still written as 0x12 0x00.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"lastSecondGiven", DataFormat = DataFormat.Default)]
            public byte[] lastSecondGiven
            {
                get { return _lastSecondGiven; }
                set { _lastSecondGiven = value; }
            }

            /// <summary>
            /// nickname is carried as raw bytes, not as a C# string. Callers convert it themselves,
            /// so the encoding they choose must match on both ends.
            /// </summary>
            private byte[] _nickname;

            [ProtoMember(3, IsRequired = true, Name = @"nickname", DataFormat = DataFormat.Default)]
            public byte[] nickname
            {
                get { return _nickname; }
                set { _nickname = value; }
            }

            /// <summary>
            /// Each uint here becomes a varint. Values below 128 take one byte, and the uint
            /// maximum 4294967295 takes five.
            /// </summary>
            private uint _fame;

            [ProtoMember(4, IsRequired = true, Name = @"fame", DataFormat = DataFormat.TwosComplement)]
            public uint fame
            {
                get { return _fame; }
                set { _fame = value; }
            }

            private uint _lastRoundScore;

            [ProtoMember(5, IsRequired = true, Name = @"lastRoundScore", DataFormat = DataFormat.TwosComplement)]
            public uint lastRoundScore
            {
                get { return _lastRoundScore; }
                set { _lastRoundScore = value; }
            }

            private uint _currRoundScore;

            [ProtoMember(6, IsRequired = true, Name = @"currRoundScore", DataFormat = DataFormat.TwosComplement)]
            public uint currRoundScore
            {
                get { return _currRoundScore; }
                set { _currRoundScore = value; }
            }

            /// <summary>
            /// The Index/Level fields come in pairs, tags 7 and 8, 9 and 10, and 11 and 12. Each
            /// pair is two separate uint varints with no link between them in this class.
            /// </summary>
            private uint _ninjaIndex;

            [ProtoMember(7, IsRequired = true, Name = @"ninjaIndex", DataFormat = DataFormat.TwosComplement)]
            public uint ninjaIndex
            {
                get { return _ninjaIndex; }
                set { _ninjaIndex = value; }
            }

            private uint _ninjaLevel;

            [ProtoMember(8, IsRequired = true, Name = @"ninjaLevel", DataFormat = DataFormat.TwosComplement)]
            public uint ninjaLevel
            {
                get { return _ninjaLevel; }
                set { _ninjaLevel = value; }
            }

            private uint _swordIndex;

            [ProtoMember(9, IsRequired = true, Name = @"swordIndex", DataFormat = DataFormat.TwosComplement)]
            public uint swordIndex
            {
                get { return _swordIndex; }
                set { _swordIndex = value; }
            }
            private uint _swordLevel;

            [ProtoMember(10, IsRequired = true, Name = @"swordLevel", DataFormat = DataFormat.TwosComplement)]
            public uint swordLevel
            {
                get { return _swordLevel; }
                set { _swordLevel = value; }
            }

            private uint _dragonIndex;

            [ProtoMember(11, IsRequired = true, Name = @"dragonIndex", DataFormat = DataFormat.TwosComplement)]
            public uint dragonIndex
            {
                get { return _dragonIndex; }
                set { _dragonIndex = value; }
            }

            private uint _dragonLevel;

            [ProtoMember(12, IsRequired = true, Name = @"dragonLevel", DataFormat = DataFormat.TwosComplement)]
            public uint dragonLevel
            {
                get { return _dragonLevel; }
                set { _dragonLevel = value; }
            }

            private byte[] _lastSecondUsed;

            [ProtoMember(13, IsRequired = true, Name = @"lastSecondUsed", DataFormat = DataFormat.Default)]
            public byte[] lastSecondUsed
            {
                get { return _lastSecondUsed; }
                set { _lastSecondUsed = value; }
            }

            /// <summary>
            /// snType and snId are numeric here. AddFriendWithSocialNetworkReq carries its
            /// friendSnId as bytes instead, so the two forms are not interchangeable without
            /// conversion.
            /// </summary>
            private uint _snType;

            [ProtoMember(14, IsRequired = true, Name = @"snType", DataFormat = DataFormat.TwosComplement)]
            public uint snType
            {
                get { return _snType; }
                set { _snType = value; }
            }

            private uint _snId;

            [ProtoMember(15, IsRequired = true, Name = @"snId", DataFormat = DataFormat.TwosComplement)]
            public uint snId
            {
                get { return _snId; }
                set { _snId = value; }
            }

            /// <summary>
            /// rejectOthers is a uint on the wire, not a bool. Any value from 0 up to the uint
            /// maximum is accepted as it stands.
            /// </summary>
            private uint _rejectOthers;

            [ProtoMember(16, IsRequired = true, Name = @"rejectOthers", DataFormat = DataFormat.TwosComplement)]
            public uint rejectOthers
            {
                get { return _rejectOthers; }
                set { _rejectOthers = value; }
            }

            /// <summary>
            /// firstId uses tag 1 even though it is declared after the tag-16 field. Only the tag
            /// number matters for the wire, so moving this declaration changes nothing, while
            /// renumbering it would.
            /// </summary>
            private uint _firstId;

            [ProtoMember(1, IsRequired = true, Name = @"firstId", DataFormat = DataFormat.TwosComplement)]
            public uint firstId
            {
                get { return _firstId; }
                set { _firstId = value; }
            }

	          private uint _level;

            /// <summary>
            /// Tags 1 to 15 fit in a one-byte key, but from 16 up the key needs two bytes. Tag 17
            /// as a varint is (17 &lt;&lt; 3) | 0 = 136, which is written as 0x88 0x01.
            /// </summary>
            [ProtoMember(17, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
            public uint level
            {
                get { return _level; }
                set { _level = value; }
            }

            private uint _title;

            [ProtoMember(18, IsRequired = true, Name = @"title", DataFormat = DataFormat.TwosComplement)]
            public uint title
            {
                get { return _title; }
                set { _title = value; }
            }

            private uint _addMethod;

            /// <summary>
            /// addMethod takes the highest tag in this class, 19. Its key is (19 &lt;&lt; 3) | 0 =
            /// 152, written as 0x98 0x01.
            /// </summary>
            [ProtoMember(19, IsRequired = true, Name = @"addMethod", DataFormat = DataFormat.TwosComplement)]
            public uint addMethod
            {
                get { return _addMethod; }
                set { _addMethod = value; }
            }

            /// <summary>
            /// Keeps unknown fields separately for each GetFriendInfoAck instance. That includes
            /// each element of a GetFriendInfoListAck list.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Wraps any number of GetFriendInfoAck entries in one repeated field, and adds nothing
        /// else but the extension object.
        /// </summary>
        [ProtoContract(Name = @"GetFriendInfoListAck")]
        [global::System.Serializable]
        public class GetFriendInfoListAck : IExtensible
        {
            public GetFriendInfoListAck() { }

            /// <summary>
            /// The list is readonly and is created along with the object, so it is never null; an
            /// empty message leaves it empty. There is no setter, so protobuf-net adds the elements
            /// it reads to this same instance.
            /// </summary>
            private readonly List<GameProto.GetFriendInfoAck> _get_friend_info_ack = new List<GetFriendInfoAck>();

            /// <summary>
            /// The field is repeated, so it has no IsRequired. Each element is written as its own
            /// tag-1 entry: the key 0x0A, a varint length, then that element's encoded fields. An
            /// empty list writes no bytes at all.
            /// </summary>
            [ProtoMember(1, Name = @"get_friend_info_ack", DataFormat = DataFormat.Default)]
            public List<GameProto.GetFriendInfoAck> get_friend_info_ack
            {
                get { return _get_friend_info_ack; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Three required fields: two uint varints followed by the friend identifier as raw bytes.
        /// </summary>
        [ProtoContract(Name = @"AddFriendWithSocialNetworkReq")]
        [global::System.Serializable]
        public class AddFriendWithSocialNetworkReq : IExtensible
        {
            public AddFriendWithSocialNetworkReq() { }

            private uint _myId;

            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }

            private uint _snType;

            [ProtoMember(2, IsRequired = true, Name = @"snType", DataFormat = DataFormat.TwosComplement)]
            public uint snType
            {
                get { return _snType; }
                set { _snType = value; }
            }
            /// <summary>
            /// Length-delimited under tag 3, with key 0x1A. The bytes go out unchanged, with no
            /// text encoding applied here.
            /// </summary>
            private byte[] _friendSnId;

            [ProtoMember(3, IsRequired = true, Name = @"friendSnId", DataFormat = DataFormat.Default)]
            public byte[] friendSnId
            {
                get { return _friendSnId; }
                set { _friendSnId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Holds one signed int res under tag 1. The same single-field shape is repeated by the
        /// other Ack classes that have only res.
        /// </summary>
        [ProtoContract(Name = @"AddFriendWithSocialNetworkAck")]
        [global::System.Serializable]
        public class AddFriendWithSocialNetworkAck : IExtensible
        {
            public AddFriendWithSocialNetworkAck() { }

            /// <summary>
            /// res is a signed int in TwosComplement format. A value of 0 encodes as 0x08 0x00,
            /// while -1 takes ten varint bytes after the key.
            /// </summary>
            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Two required uints: myId under tag 1 and friendId under tag 2. Both keys are written in
        /// every message, even when a value is 0.
        /// </summary>
        [ProtoContract(Name = @"AddFriendWithIDReq")]
        [global::System.Serializable]
        public class AddFriendWithIDReq : IExtensible
        {
            public AddFriendWithIDReq() { }

            private uint _myId;

            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }

            /// <summary>
            /// friendId is a numeric uint here. The social-network request carries its identifier
            /// as bytes instead.
            /// </summary>
            private uint _friendId;

            [ProtoMember(2, IsRequired = true, Name = @"friendId", DataFormat = DataFormat.TwosComplement)]
            public uint friendId
            {
                get { return _friendId; }
                set { _friendId = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Same layout as AddFriendWithSocialNetworkAck: a single required signed res under tag 1.
        /// </summary>
        [ProtoContract(Name = @"AddFriendWithIDAck")]
        [global::System.Serializable]
        public class AddFriendWithIDAck : IExtensible
        {
            public AddFriendWithIDAck() { }

            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Same two-field layout as AddFriendWithIDReq, with myId under tag 1 and friendId under
        /// tag 2. Only the contract name differs on the schema side.
        /// </summary>
        [ProtoContract(Name = @"DelFriendReq")]
        [global::System.Serializable]
        public class DelFriendReq : IExtensible
        {
            public DelFriendReq() { }

            private uint _myId;

            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }

            private uint _friendId;

            [ProtoMember(2, IsRequired = true, Name = @"friendId", DataFormat = DataFormat.TwosComplement)]
            public uint friendId
            {
                get { return _friendId; }
                set { _friendId = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// A single required signed res under tag 1, with the same wire bytes as the other res-only
        /// Ack classes.
        /// </summary>
        [ProtoContract(Name = @"DelFriendAck")]
        [global::System.Serializable]
        public class DelFriendAck : IExtensible
        {
            public DelFriendAck() { }

            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// myId and friendId as required uint varints under tags 1 and 2, the same layout as
        /// DelFriendReq.
        /// </summary>
        [ProtoContract(Name = @"GiveEnergyReq")]
        [global::System.Serializable]
        public class GiveEnergyReq : IExtensible
        {
            public GiveEnergyReq() { }

            private uint _myId;

            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }

            private uint _friendId;

            [ProtoMember(2, IsRequired = true, Name = @"friendId", DataFormat = DataFormat.TwosComplement)]
            public uint friendId
            {
                get { return _friendId; }
                set { _friendId = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// A single required signed res under tag 1.
        /// </summary>
        [ProtoContract(Name = @"GiveEnergyAck")]
        [global::System.Serializable]
        public class GiveEnergyAck : IExtensible
        {
            public GiveEnergyAck() { }

            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// An id under tag 1 plus hintOrNot under tag 2. Both are required uints.
        /// </summary>
        [ProtoContract(Name=@"HintWhenEnergyFullReq")]
        [global::System.Serializable]
        public class HintWhenEnergyFullReq : IExtensible
        {
            public HintWhenEnergyFullReq() { }

            private uint _id;

            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            /// <summary>
            /// hintOrNot is a uint, not a bool, so any value up to the uint maximum is carried as
            /// it stands.
            /// </summary>
            private uint _hintOrNot;

            [ProtoMember(2, IsRequired = true, Name = @"hintOrNot", DataFormat = DataFormat.TwosComplement)]
            public uint hintOrNot
            {
                get { return _hintOrNot; }
                set { _hintOrNot = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// A single required signed res under tag 1.
        /// </summary>
        [ProtoContract(Name=@"HintWhenEnergyFullAck")]
        [global::System.Serializable]
        public class HintWhenEnergyFullAck : IExtensible
        {
            public HintWhenEnergyFullAck() { }

            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Two required uints: id under tag 1 and mode under tag 2.
        /// </summary>
        [ProtoContract(Name=@"ReadMessage")]
        [global::System.Serializable]
        public class ReadMessage : IExtensible
        {
            public ReadMessage() { }

            private uint _id;

            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            /// <summary>
            /// mode is carried as a raw uint with no enum mapping in this class.
            /// </summary>
            private uint _mode;

            [ProtoMember(2, IsRequired = true, Name = @"mode", DataFormat = DataFormat.TwosComplement)]
            public uint mode
            {
                get { return _mode; }
                set { _mode = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Five required fields, mixing uint varints (tags 1, 2 and 5) with two length-delimited
        /// byte arrays (tags 3 and 4).
        /// </summary>
        [ProtoContract(Name=@"ExecMessageReq")]
        [global::System.Serializable]
        public class ExecMessageReq : IExtensible
        {
            public ExecMessageReq() { }

            private uint _id;

            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            private uint _msgType;

            [ProtoMember(2, IsRequired = true, Name = @"msgType", DataFormat = DataFormat.TwosComplement)]
            public uint msgType
            {
                get { return _msgType; }
                set { _msgType = value; }
            }

            /// <summary>
            /// strBeginValid and strEndValid are bytes, not strings, despite their names. Callers
            /// must encode and decode the text themselves, and an empty array is still written
            /// because the fields are required.
            /// </summary>
            private byte[] _strBeginValid;

            [ProtoMember(3, IsRequired = true, Name = @"strBeginValid", DataFormat = DataFormat.Default)]
            public byte[] strBeginValid
            {
                get { return _strBeginValid; }
                set { _strBeginValid = value; }
            }

            private byte[] _strEndValid;

            [ProtoMember(4, IsRequired = true, Name = @"strEndValid", DataFormat = DataFormat.Default)]
            public byte[] strEndValid
            {
                get { return _strEndValid; }
                set { _strEndValid = value; }
            }

            /// <summary>
            /// rnd is the last field, under tag 5 with key 0x28. It is a required uint varint.
            /// </summary>
            private uint _rnd;

            [ProtoMember(5, IsRequired = true, Name = @"rnd", DataFormat = DataFormat.TwosComplement)]
            public uint rnd
            {
                get { return _rnd; }
                set { _rnd = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Only the required uint id under tag 1.
        /// </summary>
        [ProtoContract(Name=@"ExecAllMessagesReq")]
        [global::System.Serializable]
        public class ExecAllMessagesReq : IExtensible
        {
            public ExecAllMessagesReq() { }

            private uint _id;

            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Pairs an unsigned amount under tag 1 with a signed lastUsedTime under tag 2.
        /// </summary>
        [ProtoContract(Name=@"ExecAllMessagesAck")]
        [global::System.Serializable]
        public class ExecAllMessagesAck : IExtensible
        {
            public ExecAllMessagesAck() { }

            private uint _amount;

            [ProtoMember(1, IsRequired = true, Name = @"amount", DataFormat = DataFormat.TwosComplement)]
            public uint amount
            {
                get { return _amount; }
                set { _amount = value; }
            }

            /// <summary>
            /// lastUsedTime is an int in this class but a uint in PassTutorialAck. The wire bytes
            /// for non-negative values are the same in both, but a negative value here takes ten
            /// bytes.
            /// </summary>
            private int _lastUsedTime;

            [ProtoMember(2, IsRequired = true, Name = @"lastUsedTime", DataFormat = DataFormat.TwosComplement)]
            public int lastUsedTime
            {
                get { return _lastUsedTime; }
                set { _lastUsedTime = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// No constructor is declared, so the compiler supplies the public parameterless one that
        /// protobuf-net uses to create the object.
        /// </summary>
        [ProtoContract(Name = @"GetTutorialInfoReq")]
        [global::System.Serializable]
        public class GetTutorialInfoReq : IExtensible
        {

            private uint _myId;
            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }
            
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Both fields are required, length-delimited byte arrays: passed under tag 1 with key
        /// 0x0A, and unlocked under tag 2 with key 0x12. How their bytes are laid out is up to the
        /// code that reads them.
        /// </summary>
        [ProtoContract(Name = @"GetTutorialInfoAck")]
        [global::System.Serializable]
        public class GetTutorialInfoAck : IExtensible
        {

            /// <summary>
            /// Holds the passed bytes exactly as received. It stays null if no tag-1 field was
            /// read.
            /// </summary>
            private byte[] _passed;

            [ProtoMember(1, IsRequired = true, Name = @"passed", DataFormat = DataFormat.Default)]
            public byte[] passed
            {
                get { return _passed; }
                set { _passed = value; }
            }
            private byte[] _unlocked;

            [ProtoMember(2, IsRequired = true, Name = @"unlocked", DataFormat = DataFormat.Default)]
            public byte[] unlocked
            {
                get { return _unlocked; }
                set { _unlocked = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Two required uints: myId under tag 1 and unlockItem under tag 2.
        /// </summary>
        [ProtoContract(Name = @"UnlockTutorialReq")]
        [global::System.Serializable]
        public class UnlockTutorialReq : IExtensible
        {

            private uint _myId;
            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }
            /// <summary>
            /// unlockItem is sent as a plain varint under tag 2, key 0x10.
            /// </summary>
            private uint _unlockItem;
            [ProtoMember(2, IsRequired = true, Name = @"unlockItem", DataFormat = DataFormat.TwosComplement)]
            public uint unlockItem
            {
                get { return _unlockItem; }
                set { _unlockItem = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// A single required signed res under tag 1.
        /// </summary>
        [ProtoContract(Name = @"UnlockTutorialAck")]
        [global::System.Serializable]
        public class UnlockTutorialAck : IExtensible
        {

            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Same layout as UnlockTutorialReq, with passItem in place of unlockItem under tag 2.
        /// </summary>
        [ProtoContract(Name = @"PassTutorialReq")]
        [global::System.Serializable]
        public class PassTutorialReq : IExtensible
        {

            private uint _myId;
            [ProtoMember(1, IsRequired = true, Name = @"myId", DataFormat = DataFormat.TwosComplement)]
            public uint myId
            {
                get { return _myId; }
                set { _myId = value; }
            }
            private uint _passItem;
            [ProtoMember(2, IsRequired = true, Name = @"passItem", DataFormat = DataFormat.TwosComplement)]
            public uint passItem
            {
                get { return _passItem; }
                set { _passItem = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }

        }

        /// <summary>
        /// Combines a required res with six optional uint fields. Only this class in the namespace
        /// has fields that may be left out of the message.
        /// </summary>
        [ProtoContract(Name = @"PassTutorialAck")]
        [global::System.Serializable]
        public class PassTutorialAck : IExtensible
        {

            /// <summary>
            /// res stays required, so it is written even when its value is 0.
            /// </summary>
            private int _res;

            [ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = DataFormat.TwosComplement)]
            public int res
            {
                get { return _res; }
                set { _res = value; }
            }

            private uint _fame;

            /// <summary>
            /// With IsRequired false and a default of 0, protobuf-net omits fame whenever it equals
            /// 0. When reading a message without tag 2, the property keeps 0. So fame = 0 adds no
            /// bytes, while fame = 5 adds 0x10 0x05.
            /// </summary>
            [DefaultValue(new uint())]
            [ProtoMember(2, IsRequired = false, Name = @"fame", DataFormat = DataFormat.TwosComplement)]
            public uint fame
            {
                get { return _fame; }
                set { _fame = value; }
            }

            private uint _title;

            [DefaultValue(new uint())]
            [ProtoMember(3, IsRequired = false, Name = @"title", DataFormat = DataFormat.TwosComplement)]
            public uint title
            {
                get { return _title; }
                set { _title = value; }
            }

            private uint _jade;

            [DefaultValue(new uint())]
            [ProtoMember(4, IsRequired = false, Name = @"jade", DataFormat = DataFormat.TwosComplement)]
            public uint jade
            {
                get { return _jade; }
                set { _jade = value; }
            }

            private uint _coin;

            [DefaultValue(new uint())]
            [ProtoMember(5, IsRequired = false, Name = @"coin", DataFormat = DataFormat.TwosComplement)]
            public uint coin
            {
                get { return _coin; }
                set { _coin = value; }
            }

            private uint _amount;

            /// <summary>
            /// amount follows the same rule: written under tag 6, key 0x30, only when it is not 0.
            /// </summary>
            [DefaultValue(new uint())]
            [ProtoMember(6, IsRequired = false, Name = @"amount", DataFormat = DataFormat.TwosComplement)]
            public uint amount
            {
                get { return _amount; }
                set { _amount = value; }
            }

            /// <summary>
            /// lastUsedTime is a uint here, so it can never be negative. It is omitted from the
            /// message when it is 0.
            /// </summary>
            private uint _lastUsedTime;

            [DefaultValue(new uint())]
            [ProtoMember(7, IsRequired = false, Name = @"lastUsedTime", DataFormat = DataFormat.TwosComplement)]
            public uint lastUsedTime
            {
                get { return _lastUsedTime; }
                set { _lastUsedTime = value; }
            }

            /// <summary>
            /// Stores unknown fields read into a PassTutorialAck. It is created only on first need.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

}
