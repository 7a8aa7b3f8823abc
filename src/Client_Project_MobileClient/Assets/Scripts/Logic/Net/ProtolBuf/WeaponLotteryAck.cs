/*
 * Defines the protobuf-net messages for weapon lottery results, lottery counters, player item
 * lists, broadcasts and award collection. Requests carry a role id, plus a type in the award
 * request. Most acknowledgements lead with a required errCode at tag 1 followed by optional or
 * repeated payload. Result items arrive as nested WeaponItemData or dtGameItemData entries
 * gathered in get-only lists that decoding appends into. Every optional field pairs a field
 * initializer with an equal DefaultValue, so a value equal to it is left off the wire and restored
 * when absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace GameProto
{
    [Serializable, ProtoContract(Name = "WeaponItemData")]
    public class WeaponItemData : IExtensible
    {
        /// <summary>
        /// cfgId is the only required field in the item; the other three are optional, so an entry
        /// sent with just cfgId decodes with InstId, Count and level all 0.
        /// </summary>
        private uint _cfgId;
  
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "cfgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cfgId
        {
            get { return _cfgId; }
            set { _cfgId = value; }
        }
        /// <summary>
        /// InstId is 64-bit and unsigned, so as a varint it takes one byte for values under 128 and
        /// up to ten bytes for values at or above 2^63.
        /// </summary>
        private ulong _InstId = default(ulong);
  
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "InstId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong InstId
        {
            get { return _InstId; }
            set { _InstId = value; }
        }
        private uint _Count = default(uint);
  
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
        private uint _level = default(uint);
  
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "WeaponLotteryAck")]
    public class WeaponLotteryAck : IExtensible
    {

        public WeaponLotteryAck()
        {
        }

        private int _errCode;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// The default here is 1 rather than 0, and the initializer and DefaultValue must stay
        /// equal. Encoding omits the field when its value equals DefaultValue, and a decode that
        /// finds it absent keeps the initializer. If only DefaultValue became 2, a value of 2 would
        /// be omitted and then read back as 1.
        /// </summary>
        private uint _lotterymodel = 1;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "lotterymodel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)1)]
        public uint lotterymodel
        {
            get { return _lotterymodel; }
            set { _lotterymodel = value; }
        }
        /// <summary>
        /// Inside this property's setter, value is the contextual keyword for the assigned
        /// argument, not the property itself, so the setter stores the incoming number instead of
        /// recursing.
        /// </summary>
        private uint _value = default(uint);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }
        private uint _awardtie = default(uint);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "awardtie", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint awardtie
        {
            get { return _awardtie; }
            set { _awardtie = value; }
        }
        /// <summary>
        /// items is filled by appending during decode and is never replaced, so a reply with no tag
        /// 5 entries leaves it empty rather than null.
        /// </summary>
        private readonly List<WeaponItemData> _items = new List<WeaponItemData>();

        [global::ProtoBuf.ProtoMember(5, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<WeaponItemData> items { get { return _items; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Unlike the other replies in this file, this one has no errCode. All three counters are
    /// required, so each is written even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = "WeaponLotteryTimesCountAck")]
    public class WeaponLotteryTimesCountAck : IExtensible
    {

        public WeaponLotteryTimesCountAck()
        {
        }

        private uint _renbitimes;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "renbitimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint renbitimes
        {
            get { return _renbitimes; }
            set { _renbitimes = value; }
        }
        private uint _jadetimes;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "jadetimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint jadetimes
        {
            get { return _jadetimes; }
            set { _jadetimes = value; }
        }
        private uint _jadeten;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "jadeten", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint jadeten
        {
            get { return _jadeten; }
            set { _jadeten = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "GetPlayerItemListReq")]
    public class GetPlayerItemListReq : IExtensible
    {

        private uint _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "dtGameItemData")]
    public class dtGameItemData : IExtensible
    {

        public dtGameItemData()
        {
        }

        /// <summary>
        /// All three fields are required, unlike WeaponItemData, where only the id is. A zero count
        /// or level is still written, costing a tag byte plus one value byte.
        /// </summary>
        private uint _itemId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private uint _itemCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private uint _itemLv;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "itemLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemLv
        {
            get { return _itemLv; }
            set { _itemLv = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "GetPlayerItemListAck")]
    public class GetPlayerItemListAck : IExtensible
    {

        public GetPlayerItemListAck()
        {
        }

        private int _errCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// Because the list is never replaced, decoding into a reused instance adds to earlier
        /// entries. A reply listing no items yields an empty list.
        /// </summary>
        private readonly List<dtGameItemData> _itemDatas = new List<dtGameItemData>();
        [global::ProtoBuf.ProtoMember(2, Name = "itemDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<dtGameItemData> itemDatas
        {
            get { return _itemDatas; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "BroadcastMsg")]
    public class BroadcastMsg : IExtensible
    {

        public BroadcastMsg()
        {
        }

        /// <summary>
        /// nBroadcastType is signed and TwosComplement-encoded, so small non-negative types take
        /// one byte and any negative type takes ten.
        /// </summary>
        private int _nBroadcastType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "nBroadcastType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nBroadcastType
        {
            get { return _nBroadcastType; }
            set { _nBroadcastType = value; }
        }
        /// <summary>
        /// msg is raw bytes with no initializer, so a new instance holds null until it is assigned;
        /// any text encoding is applied by whoever builds or reads it.
        /// </summary>
        private byte[] _msg;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "PlayerBatRecvAwardReq")]
    public class PlayerBatRecvAwardReq : IExtensible
    {
        private uint _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private uint _msgType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint msgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "PlayerBatRecvAwardAck")]
    public class PlayerBatRecvAwardAck : IExtensible
    {

        public PlayerBatRecvAwardAck()
        {
        }

        private int _errCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// awardnum, count and num all default to 0 in both the initializer and DefaultValue. A
        /// reply carrying only errCode therefore reads all three as 0.
        /// </summary>
        private uint _awardnum = default(uint);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "awardnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint awardnum
        {
            get { return _awardnum; }
            set { _awardnum = value; }
        }
        private uint _count = default(uint);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }
        private uint _num = default(uint);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates this store only when createIfMissing is true; it
        /// then keeps tags this class does not declare, so they are written back on re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
