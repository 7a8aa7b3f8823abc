/*
 * Defines a protobuf-net message that carries one role id at tag 1. The id is marked required, so
 * it is written even when it is 0. Any incoming fields the class does not declare are kept in its
 * extension object, so they survive a decode and re-encode.
 */
using System;
using ProtoBuf;

namespace GameProto
{
    [Serializable, ProtoContract(Name = "ClientQuitReq")]
    public class ClientQuitReq : IExtensible
    {

        public ClientQuitReq()
        {
        }

        private uint _roleid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint roleid
        {
            get { return _roleid; }
            set { _roleid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
