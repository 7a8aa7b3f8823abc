/*
 * Reply message carrying a repeated field of raw byte ids at tag 1, which protobuf-net serializes;
 * unknown tags are kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="GetInvitedFriendIdAck")]
    [Serializable]
    public class GetInvitedFriendIdAck : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and created up front, so the getter never returns null. protobuf-net adds
        /// decoded items to this list, each element is written as its own length-delimited entry,
        /// and an empty list writes nothing.
        /// </summary>
        private readonly List<byte[]> _friendSnIds = new List<byte[]>();

        public GetInvitedFriendIdAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="friendSnIds", DataFormat=DataFormat.Default)]
        public List<byte[]> friendSnIds
        {
            get
            {
                return this._friendSnIds;
            }
        }
    }
}
