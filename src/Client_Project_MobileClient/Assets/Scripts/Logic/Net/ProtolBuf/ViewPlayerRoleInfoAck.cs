/*
 * Defines the protobuf-net messages for requesting role information by role id and returning it.
 * The acknowledgement carries an error code and an optional win count. It also carries two
 * repeated sub-messages: role entries, each with five required unsigned values, and dragon
 * entries, each with an index and a level. Both lists are get-only properties backed by lists
 * created with the object, so decoding appends into them rather than replacing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace GameProto
{
    [Serializable, ProtoContract(Name = "ViewPlayerRoleInfoReq")]
    public class ViewPlayerRoleInfoReq : IExtensible
    {

        public ViewPlayerRoleInfoReq()
        {
        }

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

    [Serializable, ProtoContract(Name = "ViewRoleInfoData")]
    public class ViewRoleInfoData : IExtensible
    {

        public ViewRoleInfoData()
        {
        }

        /// <summary>
        /// Each of the five required values is written even when 0. As uints with TwosComplement
        /// they are plain varints, so for example 150 encodes as the two bytes 0x96 0x01.
        /// </summary>
        private uint _ninjaIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ninjaIndex
        {
            get { return _ninjaIndex; }
            set { _ninjaIndex = value; }
        }
        private uint _ninjaLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "ninjaLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ninjaLevel
        {
            get { return _ninjaLevel; }
            set { _ninjaLevel = value; }
        }
        private uint _swordIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "swordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint swordIndex
        {
            get { return _swordIndex; }
            set { _swordIndex = value; }
        }
        private uint _swordLevel;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "swordLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint swordLevel
        {
            get { return _swordLevel; }
            set { _swordLevel = value; }
        }
        private uint _skinindex;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "skinindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint skinindex
        {
            get { return _skinindex; }
            set { _skinindex = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "ViewDragonInfoData")]
    public class ViewDragonInfoData : IExtensible
    {

        public ViewDragonInfoData()
        {
        }

        private uint _DragonIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "DragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint DragonIndex
        {
            get { return _DragonIndex; }
            set { _DragonIndex = value; }
        }
        private uint _DragonLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "DragonLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint DragonLevel
        {
            get { return _DragonLevel; }
            set { _DragonLevel = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name = "ViewPlayerRoleInfoAck")]
    public class ViewPlayerRoleInfoAck : IExtensible
    {

        public ViewPlayerRoleInfoAck()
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
        /// This repeated field has no IsRequired flag, so an empty list writes nothing and decodes
        /// as empty, never null. Decoding into an existing instance adds to whatever the list
        /// already holds, so each reply needs a fresh object.
        /// </summary>
        private readonly List<ViewRoleInfoData> _roledata = new List<ViewRoleInfoData>();
        [global::ProtoBuf.ProtoMember(3, Name = "roledata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ViewRoleInfoData> roledata { get { return _roledata; } }

        /// <summary>
        /// dragondata follows the same pattern as roledata at tag 4. Entries keep their wire order
        /// because each decoded item is appended in sequence.
        /// </summary>
        private readonly List<ViewDragonInfoData> _dragondata = new List<ViewDragonInfoData>();
        [global::ProtoBuf.ProtoMember(4, Name = "dragondata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ViewDragonInfoData> dragondata { get { return _dragondata; } }

        /// <summary>
        /// pvpwin is tag 2 although it is declared after tags 3 and 4; protobuf-net matches by
        /// number, not by declaration order. It has no initializer, but a uint already starts at 0,
        /// which equals its DefaultValue, so an absent field still reads as 0.
        /// </summary>
        private uint _pvpwin;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "pvpwin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint pvpwin
        {
            get { return _pvpwin; }
            set { _pvpwin = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
