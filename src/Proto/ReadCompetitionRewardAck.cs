/*
 * Reply message carrying a repeated field of CompetitionRewardData records at tag 1, and
 * protobuf-net writes each record as a nested length-delimited message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace GameProto
{
    using ProtoBuf;
    [ProtoContract(Name="ReadCompetitionRewardAck")]
    [Serializable]
    public class ReadCompetitionRewardAck : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and initialised here, so the property has no setter and never returns null.
        /// Decoding appends records to this list, and an empty list adds nothing to the output.
        /// </summary>
        private readonly List<CompetitionRewardData> _rewardDatas = new List<CompetitionRewardData>();

        public ReadCompetitionRewardAck()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="rewardDatas", DataFormat=DataFormat.Default)]
        public List<CompetitionRewardData> rewardDatas
        {
            get
            {
                return this._rewardDatas;
            }
        }
    }
}
