/*
 * Request message carrying three required unsigned values, id, activityId and amount, which
 * protobuf-net serializes under tags 1 to 3. The properties only store and return their fields,
 * and any unknown tags received are kept through the IExtensible extension object.
 */
using ProtoBuf;
using System;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="ExecSystemActivityReq")]
    [Serializable]
    public class ExecSystemActivityReq : IExtensible
    {
        private uint _id;
        private uint _activityId;
        private uint _amount;
        private IExtension extensionObject;

        public ExecSystemActivityReq()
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

        [ProtoMember(2, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public uint activityId
        {
            get
            {
                return this._activityId;
            }
            set
            {
                this._activityId = value;
            }
        }

        /// <summary>
        /// Because amount is required, it is written even when it is 0, so an explicit zero reaches
        /// the receiver as a present field.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public uint amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }
    }
}
