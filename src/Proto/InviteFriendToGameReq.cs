/*
 * Request message with a required unsigned id, a required unsigned friendSnType and a required
 * raw-byte friendSnId, which protobuf-net serializes under tags 1 to 3. Unknown tags are kept in
 * the extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="InviteFriendToGameReq")]
    [Serializable]
    public class InviteFriendToGameReq : IExtensible
    {
        private uint _id;
        private uint _friendSnType;
        private byte[] _friendSnId;
        private IExtension extensionObject;

        public InviteFriendToGameReq()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public uint id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// A required varint; this class does not define what each type value means.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="friendSnType", DataFormat=DataFormat.TwosComplement)]
        public uint friendSnType
        {
            get
            {
                return this._friendSnType;
            }
            set
            {
                this._friendSnType = value;
            }
        }

        /// <summary>
        /// Sent as length-delimited bytes, the same byte[] form as the elements of friendSnIds in
        /// GetInvitedFriendIdAck.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="friendSnId", DataFormat=DataFormat.Default)]
        public byte[] friendSnId
        {
            get
            {
                return this._friendSnId;
            }
            set
            {
                this._friendSnId = value;
            }
        }
    }
}
