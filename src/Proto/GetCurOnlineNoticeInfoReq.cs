/*
 * Request message with no fields of its own, so protobuf-net encodes it as zero bytes unless
 * extension data is attached through its extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    [ProtoContract(Name="GetCurOnlineNoticeInfoReq")]
    [Serializable]
    public class GetCurOnlineNoticeInfoReq : IExtensible
    {
        private IExtension extensionObject;

        public GetCurOnlineNoticeInfoReq()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
