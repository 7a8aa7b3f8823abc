/*
 * Request message with no fields of its own, so protobuf-net encodes it as zero bytes unless
 * extension data is attached through its extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    [ProtoContract(Name="GetCompetitionStatusReq")]
    [Serializable]
    public class GetCompetitionStatusReq : IExtensible
    {
        private IExtension extensionObject;

        public GetCompetitionStatusReq()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
