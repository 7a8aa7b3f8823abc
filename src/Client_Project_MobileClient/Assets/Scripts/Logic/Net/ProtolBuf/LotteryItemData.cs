/*
 * Declares protobuf-net message contracts for item rewards and for a reply listing exchangeable
 * items. Each property is bound to a fixed field number, and any field a class does not declare is
 * kept in its extension object and written back out with it. GetRandomExchangeItemsAck nests
 * ExchangeItemData entries as a repeated field. LotteryRewardData declares no fields, so
 * everything it receives goes to its extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace GameProto
{
    [Serializable, ProtoContract(Name = "LotteryItemData")]
    public class LotteryItemData : IExtensible
    {

        public LotteryItemData()
        {
        }

        private uint _itemId;
        /// <summary>
        /// TwosComplement on a uint is the plain varint form. For example, itemId 150 is written as
        /// tag 0x08 followed by the bytes 0x96 0x01.
        /// </summary>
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
        private ulong _weaponInst = default(ulong);
        /// <summary>
        /// Optional with a DefaultValue of 0, so protobuf-net omits the field when it is 0, and a
        /// message without field 3 reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "weaponInst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong weaponInst
        {
            get { return _weaponInst; }
            set { _weaponInst = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Explicit implementation: the helper creates the extension store only when
        /// createIfMissing is true, and otherwise returns what is already stored.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "LotteryRewardData")]
    public class LotteryRewardData : IExtensible
    {

        public LotteryRewardData()
        {
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "ExchangeItemData")]
    public class ExchangeItemData : IExtensible
    {

        public ExchangeItemData()
        {
        }

        private uint _itemId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private uint _curCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "curCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint curCount
        {
            get { return _curCount; }
            set { _curCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "GetRandomExchangeItemsAck")]
    public class GetRandomExchangeItemsAck : IExtensible
    {

        public GetRandomExchangeItemsAck()
        {
        }

        private int _errCode;
        /// <summary>
        /// errCode is a signed int in plain varint form, so any negative code takes ten bytes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errCode
        {
            get { return _errCode; }
            set { _errCode = value; }
        }
        /// <summary>
        /// Get-only and created with the object, so protobuf-net appends each decoded entry here.
        /// With no field 2 the list is empty, never null.
        /// </summary>
        private readonly List<ExchangeItemData> _items = new List<ExchangeItemData>();
        [global::ProtoBuf.ProtoMember(2, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ExchangeItemData> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
