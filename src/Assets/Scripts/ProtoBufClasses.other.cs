/*
 * Declares the protobuf-net message contracts for these exchanges: coins bought with jade, bank
 * balances, ninja and sword selection, dragon selection and unlock, a system activity result,
 * daily tasks, nickname setting and a competitor lookup. Each class is a plain holder: private
 * backing fields sit behind public properties, and a ProtoMember tag on each property fixes its
 * field number on the wire. Request classes send a numeric id and indices or text bytes. Reply
 * classes return a result code and updated values. The only nesting is the task reply, which
 * carries a list of EveryDayTaskData records. Apart from a lazily created extension store, no
 * instance holds any state.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace GameProto
{
    /// <summary>
    /// Every contract in this file follows the same pattern: the ProtoContract name is the message
    /// name, and ProtoMember tags rather than declaration order identify fields. Renumbering a tag
    /// breaks compatibility with any peer still using the old number. Both members here are
    /// required, so they are written even when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "AddCoinByJadeReq")]
    public class AddCoinByJadeReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing field for tag 1. The serializer reaches it only through the id property, because
        /// the attribute sits on the property.
        /// </summary>
        private uint _id;

        private uint _type;

        /// <summary>
        /// Holds fields read from the stream whose tags this class does not declare, so they can be
        /// written back out on reserialization. It stays null until protobuf-net asks for it with
        /// createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        public AddCoinByJadeReq() { }

        /// <summary>
        /// Explicit IExtensible implementation, so it is not visible on the class itself.
        /// Extensible.GetExtensionObject allocates the store into the ref field on first demand,
        /// and when createIfMissing is false it can return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// TwosComplement on a uint is a plain varint. For example, 300 encodes as the two bytes
        /// 0xAC 0x02, and because the field is required, id = 0 still writes the key 0x08 followed
        /// by 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
    }

    /// <summary>
    /// Reply to AddCoinByJadeReq, with three required fields. err is the only signed one, and jade
    /// and coin sit at tags 2 and 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "AddCoinByJadeAck")]
    public class AddCoinByJadeAck : global::ProtoBuf.IExtensible
    {
        private int _err;

        private uint _jade;

        private uint _coin;

        private global::ProtoBuf.IExtension extensionObject;

        public AddCoinByJadeAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// With TwosComplement and no ZigZag, a negative err is sign-extended to 64 bits. For
        /// example, -1 takes ten varint bytes, while small positive codes take one. The peer must
        /// use the same format, or the value decodes differently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"err", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int err
        {
            get { return _err; }
            set { _err = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint jade
        {
            get { return _jade; }
            set { _jade = value; }
        }
        /// <summary>
        /// Tag 3 here, but coin is tag 1 in GetBankInfoAck and tag 5 in UnlockDragonAck. Code must
        /// not assume that same-named fields share tags across messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coin
        {
            get { return _coin; }
            set { _coin = value; }
        }
    }

    /// <summary>
    /// Smallest request shape in the file, a single required id at tag 1. Because it is required,
    /// the message is never empty on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GetBankInfoReq")]
    public class GetBankInfoReq : global::ProtoBuf.IExtensible
    {
        private uint _id;

        private global::ProtoBuf.IExtension extensionObject;

        public GetBankInfoReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    /// <summary>
    /// Same two values as AddCoinByJadeAck but with no error field, and with coin and jade at tags
    /// 1 and 2 instead of 3 and 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GetBankInfoAck")]
    public class GetBankInfoAck : global::ProtoBuf.IExtensible
    {
        private uint _coin;

        private uint _jade;

        private global::ProtoBuf.IExtension extensionObject;

        public GetBankInfoAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// Required, so a balance of 0 is still sent as key 0x08 and value 0x00 rather than left
        /// out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coin
        {
            get { return _coin; }
            set { _coin = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint jade
        {
            get { return _jade; }
            set { _jade = value; }
        }
    }

    /// <summary>
    /// Carries the id at tag 1 and the chosen ninjaIndex at tag 2, and both are always written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SelectNinjaReq")]
    public class SelectNinjaReq : global::ProtoBuf.IExtensible
    {
        private uint _id;

        private uint _ninjaIndex;

        private global::ProtoBuf.IExtension extensionObject;
        public SelectNinjaReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ninjaIndex
        {
            get { return _ninjaIndex; }
            set { _ninjaIndex = value; }
        }
    }

    /// <summary>
    /// Every field is optional with DefaultValue(0). protobuf-net skips writing a member whose
    /// value equals its default, and a missing member reads back as that default. So the receiver
    /// cannot tell an explicit zero from an absent field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SelectNinjaAck")]
    public class SelectNinjaAck : global::ProtoBuf.IExtensible
    {
        private int _res;

        private int _rowCount;

        private uint _ninjaIndex;

        private uint _ninjaLevel;

        private uint _swordIndex;

        private uint _swordLevel;

        private global::ProtoBuf.IExtension extensionObject;

        public SelectNinjaAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// With res = 0 and every other field 0, the whole message serializes to zero bytes, apart
        /// from any stored extension data. A nonzero res such as 2 writes 0x08 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        /// <summary>
        /// Signed like res, so a negative count would use the ten-byte encoding described for err
        /// above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int rowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ninjaIndex
        {
            get { return _ninjaIndex; }
            set { _ninjaIndex = value; }
        }
        /// <summary>
        /// Tags 3–6 pair an index with a level for the ninja and then for the sword. The four
        /// values travel independently, and any of them may be omitted when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ninjaLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ninjaLevel
        {
            get { return _ninjaLevel; }
            set { _ninjaLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"swordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint swordIndex
        {
            get { return _swordIndex; }
            set { _swordIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"swordLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint swordLevel
        {
            get { return _swordLevel; }
            set { _swordLevel = value; }
        }
    }

    /// <summary>
    /// All three members are required. The reply echoes ninjaIndex and swordIndex back under the
    /// same tag numbers 2 and 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ChangeSwordReq")]
    public class ChangeSwordReq : global::ProtoBuf.IExtensible
    {
        private uint _id;

        private uint _ninjaIndex;

        private uint _swordIndex;

        private global::ProtoBuf.IExtension extensionObject;
        public ChangeSwordReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ninjaIndex
        {
            get { return _ninjaIndex; }
            set { _ninjaIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"swordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint swordIndex
        {
            get { return _swordIndex; }
            set { _swordIndex = value; }
        }
    }

    /// <summary>
    /// Mixes presence rules: res is required and always present, while the two echoed indices are
    /// optional and vanish from the stream when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ChangeSwordAck")]
    public class ChangeSwordAck : global::ProtoBuf.IExtensible
    {
        private int _res;

        private uint _ninjaIndex;

        private uint _swordIndex;

        private global::ProtoBuf.IExtension extensionObject;
        public ChangeSwordAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// Required, so res = 0 is encoded as 0x08 0x00, unlike res in SelectNinjaAck, which would
        /// be left out entirely.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        /// <summary>
        /// Optional with default 0. After a read, a zero here can mean the sender wrote nothing for
        /// this tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint ninjaIndex
        {
            get { return _ninjaIndex; }
            set { _ninjaIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"swordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint swordIndex
        {
            get { return _swordIndex; }
            set { _swordIndex = value; }
        }
    }

    /// <summary>
    /// Same layout as SelectNinjaReq with dragonIndex in place of ninjaIndex. Both tags are
    /// required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SelectDragonReq")]
    public class SelectDragonReq : global::ProtoBuf.IExtensible
    {
        private uint _id;

        private uint _dragonIndex;

        private global::ProtoBuf.IExtension extensionObject;
        public SelectDragonReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dragonIndex
        {
            get { return _dragonIndex; }
            set { _dragonIndex = value; }
        }
    }

    /// <summary>
    /// Eight optional fields: the result, a row count, the selected dragon's index and level, and
    /// four levels at tags 5–8. Any field equal to 0 is left off the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SelectDragonAck")]
    public class SelectDragonAck : global::ProtoBuf.IExtensible
    {
        private int _res;

        private int _rowCount;

        private uint _dragonIndex;

        private uint _dragonLevel;

        /// <summary>
        /// dragon0Level through dragon3Level are four separate scalar members, not a repeated
        /// field, so each level is read by its own property. Additional slots would need new tag
        /// numbers.
        /// </summary>
        private uint _dragon0Level;

        private uint _dragon1Level;

        private uint _dragon2Level;

        private uint _dragon3Level;

        private global::ProtoBuf.IExtension extensionObject;

        public SelectDragonAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int rowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"dragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragonIndex
        {
            get { return _dragonIndex; }
            set { _dragonIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"dragonLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragonLevel
        {
            get { return _dragonLevel; }
            set { _dragonLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"dragon0Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragon0Level
        {
            get { return _dragon0Level; }
            set { _dragon0Level = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"dragon1Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragon1Level
        {
            get { return _dragon1Level; }
            set { _dragon1Level = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"dragon2Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragon2Level
        {
            get { return _dragon2Level; }
            set { _dragon2Level = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"dragon3Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragon3Level
        {
            get { return _dragon3Level; }
            set { _dragon3Level = value; }
        }
    }

    /// <summary>
    /// Identical shape to SelectDragonReq, a required id and dragonIndex. Only the contract name
    /// tells the two messages apart.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "UnlockDragonReq")]
    public class UnlockDragonReq : global::ProtoBuf.IExtensible
    {
        private uint _id;

        private uint _dragonIndex;

        private global::ProtoBuf.IExtension extensionObject;
        public UnlockDragonReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dragonIndex
        {
            get { return _dragonIndex; }
            set { _dragonIndex = value; }
        }
    }

    /// <summary>
    /// Starts with the same four fields as SelectDragonAck at tags 1–4, then adds coin, jade and
    /// feather at tags 5–7. All of them are optional, defaulting to 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "UnlockDragonAck")]
    public class UnlockDragonAck : global::ProtoBuf.IExtensible
    {
        private int _res;

        private int _rowCount;

        private uint _dragonIndex;

        private uint _dragonLevel;

        /// <summary>
        /// Optional here, unlike the required coin in the other reply classes. A coin balance of 0
        /// is therefore omitted, and it reads back as 0 only because of the default.
        /// </summary>
        private uint _coin;

        private uint _jade;

        /// <summary>
        /// Only message in the file with a feather value. Optional at tag 7, a zero leaves it out
        /// of the stream.
        /// </summary>
        private uint _feather;

        private global::ProtoBuf.IExtension extensionObject;

        public UnlockDragonAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int rowCount
        {
            get { return _rowCount; }
            set { _rowCount = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"dragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragonIndex
        {
            get { return _dragonIndex; }
            set { _dragonIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"dragonLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint dragonLevel
        {
            get { return _dragonLevel; }
            set { _dragonLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint coin
        {
            get { return _coin; }
            set { _coin = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint jade
        {
            get { return _jade; }
            set { _jade = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"feather", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint feather
        {
            get { return _feather; }
            set { _feather = value; }
        }
    }

    /// <summary>
    /// result is a uint here, while the other reply codes (err, res and SetNickNameAck.result) are
    /// int. So this code cannot carry a negative value, and a peer sending one would not round-trip
    /// through this type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ExecSystemActivityAck")]
    public class ExecSystemActivityAck : global::ProtoBuf.IExtensible
    {
        private uint _result;

        private global::ProtoBuf.IExtension extensionObject;

        public ExecSystemActivityAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// Required, so it is always present even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Sends one required taskId. The matching reply returns a list of task records, not a single
    /// one.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GetEverydayTaskInfoReq")]
    public class GetEverydayTaskInfoReq : global::ProtoBuf.IExtensible
    {
        private uint _taskId;

        private global::ProtoBuf.IExtension extensionObject;
        public GetEverydayTaskInfoReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
    }

    /// <summary>
    /// Nested record carried inside GetEverydayTaskInfoAck. All eleven members are required, so
    /// every record writes all eleven tags even when values are zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "EveryDayTaskData")]
    public class EveryDayTaskData : global::ProtoBuf.IExtensible
    {
        private uint _taskID;

        private uint _unkonwField;

        private uint _taskType;

        private uint _curAmount;

        private uint _taskAmount;

        private uint _taskStatus;

        /// <summary>
        /// The only 64-bit field in the file. Copying it into a uint or int silently drops the
        /// upper bits.
        /// </summary>
        private ulong _energencyTime;

        private uint _fameReward;

        private uint _rewardType;

        private uint _rewardAmount;

        private uint _rewardToken;
        /// <summary>
        /// Each record has its own extension store, separate from the one in the enclosing
        /// GetEverydayTaskInfoAck.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        public EveryDayTaskData() { }


        #region IExtensible Members

        /// <summary>
        /// Same lazy-creation behaviour as the other classes, and `this.` changes nothing. A record
        /// only allocates a store when protobuf-net asks with createIfMissing true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        #endregion

        /// <summary>
        /// These attributes use ordinary string literals for Name rather than the verbatim @"" form
        /// used elsewhere. The resulting names are the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "taskID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }

        /// <summary>
        /// Required tag 2. The property name matches the Name string exactly, so it must not be
        /// renamed in the attribute alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "unkonwField", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint unkonwField
        {
            get { return _unkonwField; }
            set { _unkonwField = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "taskType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "curAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint curAmount
        {
            get { return _curAmount; }
            set { _curAmount = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "taskAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taskAmount
        {
            get { return _taskAmount; }
            set { _taskAmount = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = "taskStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint taskStatus
        {
            get { return _taskStatus; }
            set { _taskStatus = value; }
        }

        /// <summary>
        /// Encoded as an unsigned varint, so values up to ulong.MaxValue are allowed. The largest
        /// values take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "energencyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong energencyTime
        {
            get { return _energencyTime; }
            set { _energencyTime = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = "fameReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fameReward
        {
            get { return _fameReward; }
            set { _fameReward = value; }
        }

        /// <summary>
        /// Tags 8–11 hold the reward values. They are plain numbers in this class, and nothing here
        /// ties rewardType to a set of values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = "rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint rewardType
        {
            get { return _rewardType; }
            set { _rewardType = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = "rewardAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint rewardAmount
        {
            get { return _rewardAmount; }
            set { _rewardAmount = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = "rewardToken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint rewardToken
        {
            get { return _rewardToken; }
            set { _rewardToken = value; }
        }
    }

    /// <summary>
    /// Reply holding zero or more EveryDayTaskData records under tag 1. It has no scalar fields of
    /// its own.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GetEverydayTaskInfoAck")]
    public class GetEverydayTaskInfoAck : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Created once at construction and readonly, so the property never returns null. With no
        /// setter, protobuf-net adds decoded items to this same list. Deserializing into an
        /// instance that already holds items appends to them rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<EveryDayTaskData> _taskDatas =
            new global::System.Collections.Generic.List<EveryDayTaskData>();

        /// <summary>
        /// Repeated nested message: each element is written as its own length-delimited field 1. An
        /// empty list writes nothing, and reading an empty message leaves an empty list. IsRequired
        /// does not apply to the collection.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"taskDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<EveryDayTaskData> taskDatas
        {
            get { return _taskDatas; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        public GetEverydayTaskInfoAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries a role id and the nickname as raw bytes. The class itself does no text encoding or
    /// decoding.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SetNickNameReq")]
    public class SetNickNameReq : global::ProtoBuf.IExtensible
    {
        private uint _roleId;

        /// <summary>
        /// Starts out null. Callers fill it with an encoded byte array before sending, since the
        /// contract marks it required.
        /// </summary>
        private byte[] _nickName;

        private global::ProtoBuf.IExtension extensionObject;
        public SetNickNameReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// Written as a length-delimited bytes field. For example, a 4-byte array becomes key 0x12
        /// (tag 2, wire type 2), length 0x04, then the four bytes, and reading allocates a fresh
        /// array of the received length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
    }

    /// <summary>
    /// Reply with a signed result plus jade and coin, all required. So all three tags appear in
    /// every serialized message, even when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SetNickNameAck")]
    public class SetNickNameAck : global::ProtoBuf.IExtensible
    {
        private int _result;

        private uint _jade;

        private uint _coin;

        private global::ProtoBuf.IExtension extensionObject;
        public SetNickNameAck() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        /// <summary>
        /// Signed int with TwosComplement, so a negative result costs ten bytes on the wire, as
        /// described for err in AddCoinByJadeAck.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Jade is tag 2 and coin tag 3 here, matching AddCoinByJadeAck's layout rather than
        /// GetBankInfoAck's.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint jade
        {
            get { return _jade; }
            set { _jade = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coin
        {
            get { return _coin; }
            set { _coin = value; }
        }
    }

    /// <summary>
    /// Request with a single required roleId at tag 1. The id is always encoded, even when it is 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GetCompetitorInfoReq")]
    public class GetCompetitorInfoReq : global::ProtoBuf.IExtensible
    {
        private uint _roleId;

        private global::ProtoBuf.IExtension extensionObject;
        public GetCompetitorInfoReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
    }
}
