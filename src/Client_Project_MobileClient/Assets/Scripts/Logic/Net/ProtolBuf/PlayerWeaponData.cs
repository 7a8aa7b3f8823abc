/*
 * Declares protobuf-net message contracts for an owned weapon, for a material entry, and for the
 * strengthen reply. Field numbers, not property names, identify each value on the wire. A property
 * may be renamed freely, but renumbering or retyping a field breaks exchange with the other side.
 * All fields use plain varint encoding, and each class keeps fields it does not declare in an
 * extension object so they survive being read and written again.
 */
using System;
using ProtoBuf;

namespace GameProto
{
    [Serializable, ProtoContract(Name = "PlayerWeaponData")]
    public class PlayerWeaponData : IExtensible
    {

        public PlayerWeaponData()
        {
        }

        private ulong _weaponInstId;
        /// <summary>
        /// Example: weaponInstId 300 is written as tag 0x08 followed by the varint bytes 0xAC 0x02.
        /// A large ulong takes up to ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "weaponInstId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong weaponInstId
        {
            get { return _weaponInstId; }
            set { _weaponInstId = value; }
        }
        private uint _equipRole;
        /// <summary>
        /// Field 2 is a varint with tag 0x10. Because the field is marked required, a value of 0 is
        /// still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "equipRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint equipRole
        {
            get { return _equipRole; }
            set { _equipRole = value; }
        }
        private uint _weaponId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "weaponId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint weaponId
        {
            get { return _weaponId; }
            set { _weaponId = value; }
        }
        private uint _weaponLv;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "weaponLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint weaponLv
        {
            get { return _weaponLv; }
            set { _weaponLv = value; }
        }
        private uint _weaponExp;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "weaponExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint weaponExp
        {
            get { return _weaponExp; }
            set { _weaponExp = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Explicit implementation: the store is created only when the serializer asks with
        /// createIfMissing set to true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "MaterialData")]
    public class MaterialData : IExtensible
    {

        public MaterialData()
        {
        }

        private ulong _id;
        /// <summary>
        /// Only id is required in this message; weaponId and weaponLv may be absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _weaponId = default(uint);
        /// <summary>
        /// With a DefaultValue of 0, a weaponId of 0 is not written, and a message without field 2
        /// yields 0, so readers cannot tell 0 from absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "weaponId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint weaponId
        {
            get { return _weaponId; }
            set { _weaponId = value; }
        }
        private uint _weaponLv = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "weaponLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint weaponLv
        {
            get { return _weaponLv; }
            set { _weaponLv = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "WeaponStrengthenAck")]
    public class WeaponStrengthenAck : IExtensible
    {

        public WeaponStrengthenAck()
        {
        }

        private ulong _weaponInstId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "weaponInstId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong weaponInstId
        {
            get { return _weaponInstId; }
            set { _weaponInstId = value; }
        }
        private uint _weaponId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "weaponId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint weaponId
        {
            get { return _weaponId; }
            set { _weaponId = value; }
        }
        private uint _weaponLv;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "weaponLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint weaponLv
        {
            get { return _weaponLv; }
            set { _weaponLv = value; }
        }
        private uint _exp;
        /// <summary>
        /// The name differs from PlayerWeaponData's weaponExp. That does not matter on the wire,
        /// where only field number 4 and its type count.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
