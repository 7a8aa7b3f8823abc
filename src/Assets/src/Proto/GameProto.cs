/*
 * Declares protobuf-net message contracts for a PvP flow. Requests fetch waiting or ready PvP
 * info, call MakeBillOfPvp, start a game, enter or cancel matching, and read past results or a
 * role's PvP data, and Ack types carry the replies. The classes hold no logic: protobuf-net reads
 * their attributes to map each property to a numbered wire field. Pvp_Player_Matching_Data and
 * PvpCompleteData are reused as nested sub-messages in several messages, and PvpGetResultListAck
 * holds a list of PvpResultPair. Each class also keeps an extension slot, so fields it does not
 * recognise are kept when a message is read and written again.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace GameProto
{
  /// <summary>
  /// The ProtoContract Name is metadata used for schema output. The binary form carries only field
  /// numbers, so renaming a class leaves its bytes unchanged, but changing any ProtoMember number
  /// breaks compatibility with existing data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOnePvpWaitingInfoReq")]
  public class GetOnePvpWaitingInfoReq : global::ProtoBuf.IExtensible
  {
    private uint _id;
    /// <summary>
    /// Field 1 with IsRequired = true is written even when it is 0, so the tag is always present.
    /// TwosComplement selects a plain varint: an id of 5 is written as the tag byte 0x08 followed
    /// by 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private ulong _pvpId;
    /// <summary>
    /// pvpId is a 64-bit unsigned varint with 7 bits per byte. A value of 300 follows tag byte 0x10
    /// as 0xAC 0x02, and the largest ulong values take 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pvpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong pvpId
    {
      get { return _pvpId; }
      set { _pvpId = value; }
    }
    /// <summary>
    /// Holds fields read from the stream that no property maps. It stays null until protobuf-net
    /// asks for it with createIfMissing set, so a message without unknown fields allocates nothing
    /// here.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit IExtensible implementation, reachable only through the interface. It
    /// passes the field by ref so the library helper can create the extension object and store it
    /// in place on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Shares tag 1 with the waiting-info request, but its tag 2 is a 32-bit mode rather than a
  /// 64-bit pvpId. The same tag means different things in the two contracts, so the reader must
  /// pick the matching class.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetReadyPvpInfoReq")]
  public class GetReadyPvpInfoReq : global::ProtoBuf.IExtensible
  {
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _mode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mode
    {
      get { return _mode; }
      set { _mode = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Its field layout matches GetOnePvpWaitingInfoReq exactly: a uint at tag 1 and a ulong at tag
  /// 2. Equal values therefore produce identical bytes, and only the type the receiver deserializes
  /// into tells the two apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MakeBillOfPvpReq")]
  public class MakeBillOfPvpReq : global::ProtoBuf.IExtensible
  {
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private ulong _pvpId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pvpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong pvpId
    {
      get { return _pvpId; }
      set { _pvpId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// All six fields are required, so each is written on every serialization even when zero. udid is
  /// length-delimited and the other five are varints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StartGame2Req")]
  public class StartGame2Req : global::ProtoBuf.IExtensible
  {
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private byte[] _udid;
    /// <summary>
    /// udid is sent as raw bytes behind tag byte 0x12 (tag 2, wire type 2) and a varint length.
    /// This class never interprets the bytes, so any text encoding is left to the code that fills
    /// the array.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private uint _useEnergy;
    /// <summary>
    /// useEnergy, useTmpSword and useSpecialRice are plain uint varints. Nothing here limits their
    /// range, so any value from 0 to uint.MaxValue is accepted and takes 1 to 5 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"useEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint useEnergy
    {
      get { return _useEnergy; }
      set { _useEnergy = value; }
    }
    private uint _useTmpSword;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"useTmpSword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint useTmpSword
    {
      get { return _useTmpSword; }
      set { _useTmpSword = value; }
    }
    private uint _useSpecialRice;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"useSpecialRice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint useSpecialRice
    {
      get { return _useSpecialRice; }
      set { _useSpecialRice = value; }
    }
    private uint _mode;
    /// <summary>
    /// mode sits at tag 6 here but at tag 2 in GetReadyPvpInfoReq. Field numbers are scoped to each
    /// message, so a field moved between messages keeps each message's own tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mode
    {
      get { return _mode; }
      set { _mode = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Nested inside PvpMatchReq as playerData and inside PvpMatchAck as competitorData. Each time it
  /// is written as a length-prefixed block, and its own tags 1 to 7 stay inside that block.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Pvp_Player_Matching_Data")]
  public class Pvp_Player_Matching_Data : global::ProtoBuf.IExtensible
  {
    private uint _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private uint _ninjaIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ninjaIndex
    {
      get { return _ninjaIndex; }
      set { _ninjaIndex = value; }
    }
    private uint _title;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint title
    {
      get { return _title; }
      set { _title = value; }
    }
    private byte[] _roleName = default;
    /// <summary>
    /// roleName is the only length-delimited field in this message. With tag 4 and wire type 2 it
    /// is preceded by 0x22 and a byte count, so a 6-byte name becomes 0x22 0x06 followed by the 6
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private uint _costMode;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"costMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint costMode
    {
      get { return _costMode; }
      set { _costMode = value; }
    }
    private uint _pvpMode;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pvpMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpMode
    {
      get { return _pvpMode; }
      set { _pvpMode = value; }
    }
    private uint _godDresses;
    /// <summary>
    /// Tags 5 to 7 are consecutive varints. Every uint field in this message is required, so each
    /// serialized copy includes all of them even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"godDresses", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint godDresses
    {
      get { return _godDresses; }
      set { _godDresses = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Wraps one Pvp_Player_Matching_Data at tag 1 instead of placing its fields at the top level.
  /// This outer tag 1 does not clash with the inner roleId tag 1, because the inner one lives
  /// inside the length prefix.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpMatchReq")]
  public class PvpMatchReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The field starts null. A caller must assign an instance before serializing, because the
    /// required sub-message is this request's only content.
    /// </summary>
    private Pvp_Player_Matching_Data _playerData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Pvp_Player_Matching_Data playerData
    {
      get { return _playerData; }
      set { _playerData = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Only errCode is required. The other four fields are optional, so a reply carrying just an
  /// error code decodes with cost and totalValue at 0, competitorData null and matchId 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpMatchAck")]
  public class PvpMatchAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    /// <summary>
    /// errCode is a signed int encoded as a TwosComplement varint. A negative code such as -1 is
    /// sign-extended to 64 bits and takes 10 bytes, while 0 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private int _cost = default;
    /// <summary>
    /// DefaultValue(0) with IsRequired = false makes protobuf-net skip the field when it equals 0.
    /// A cost of 0 and a missing cost therefore decode the same, and the receiver cannot tell them
    /// apart.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cost
    {
      get { return _cost; }
      set { _cost = value; }
    }
    private int _totalValue = default;
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"totalValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalValue
    {
      get { return _totalValue; }
      set { _totalValue = value; }
    }
    private Pvp_Player_Matching_Data _competitorData = default;
    /// <summary>
    /// competitorData stays null whenever tag 4 is absent, so readers must check it for null before
    /// reading its fields.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"competitorData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Pvp_Player_Matching_Data competitorData
    {
      get { return _competitorData; }
      set { _competitorData = value; }
    }
    private ulong _matchId = default;
    /// <summary>
    /// matchId follows the same rule that 0 means absent. A reader that needs to know whether a
    /// match id was sent has only a nonzero value to go on.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"matchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong matchId
    {
      get { return _matchId; }
      set { _matchId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Unlike PvpMatchReq, this request lists roleId and pvpMode flat at tags 1 and 2 instead of
  /// nesting Pvp_Player_Matching_Data, and it adds cupCount as a uint at tag 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpMatchCancelReq")]
  public class PvpMatchCancelReq : global::ProtoBuf.IExtensible
  {
    private uint _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private uint _pvpMode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pvpMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpMode
    {
      get { return _pvpMode; }
      set { _pvpMode = value; }
    }
    private uint _cupCount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cupCount
    {
      get { return _cupCount; }
      set { _cupCount = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Carries only the required errCode. An errCode of 0 still serializes to the two bytes 0x08
  /// 0x00, because required fields are never omitted.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpMatchCancelAck")]
  public class PvpMatchCancelAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Its field numbers start at 3 and tags 1 and 2 are not mapped. If a stream carries those tags,
  /// protobuf-net stores them in the extension object instead of in any property.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpCompleteData")]
  public class PvpCompleteData : global::ProtoBuf.IExtensible
  {
    private uint _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private uint _pvpScore;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pvpScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpScore
    {
      get { return _pvpScore; }
      set { _pvpScore = value; }
    }
    private uint _pvpDistance;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pvpDistance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpDistance
    {
      get { return _pvpDistance; }
      set { _pvpDistance = value; }
    }
    private uint _pvpMode;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pvpMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpMode
    {
      get { return _pvpMode; }
      set { _pvpMode = value; }
    }
    private uint _Result;
    /// <summary>
    /// Result is capitalized unlike the other names. The Name string only matters for schema
    /// output, and reading matches tag 7.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Result
    {
      get { return _Result; }
      set { _Result = value; }
    }
    private uint _reward;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private int _cupCount;
    /// <summary>
    /// cupCount and score are signed here, while cupCount is a uint in PvpMatchCancelReq and
    /// PvpGetPvpDataAck. Copying between them needs a cast, and a negative value wraps: -1 becomes
    /// 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"cupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cupCount
    {
      get { return _cupCount; }
      set { _cupCount = value; }
    }
    private int _score;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    private uint _ninjaIndex;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ninjaIndex
    {
      get { return _ninjaIndex; }
      set { _ninjaIndex = value; }
    }
    private uint _title;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint title
    {
      get { return _title; }
      set { _title = value; }
    }
    private uint _costMode;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"costMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint costMode
    {
      get { return _costMode; }
      set { _costMode = value; }
    }
    private uint _godDresses;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"godDresses", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint godDresses
    {
      get { return _godDresses; }
      set { _godDresses = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Reuses PvpCompleteData twice, at tags 2 and 3. Both are optional, so either may be null after
  /// decoding if the sender left it out.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpCompleteAck")]
  public class PvpCompleteAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private PvpCompleteData _selfData = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData selfData
    {
      get { return _selfData; }
      set { _selfData = value; }
    }
    private PvpCompleteData _compititorData = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"compititorData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData compititorData
    {
      get { return _compititorData; }
      set { _compititorData = value; }
    }
    private byte[] _nickname = default;
    /// <summary>
    /// nickname is raw bytes rather than a string, so any text decoding happens in the code that
    /// reads it. It stays null when tag 4 is absent.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] nickname
    {
      get { return _nickname; }
      set { _nickname = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Unlike PvpCompleteAck, selfData and compititorData are required here and sit at tags 1 and 2.
  /// time, recordId and nickname are optional at tags 3 to 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpResultPair")]
  public class PvpResultPair : global::ProtoBuf.IExtensible
  {
    private PvpCompleteData _selfData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData selfData
    {
      get { return _selfData; }
      set { _selfData = value; }
    }
    private PvpCompleteData _compititorData;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"compititorData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData compititorData
    {
      get { return _compititorData; }
      set { _compititorData = value; }
    }
    private ulong _time = default;
    /// <summary>
    /// time is a ulong varint that is left out when 0. This class does not fix its unit or epoch.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong time
    {
      get { return _time; }
      set { _time = value; }
    }
    private ulong _recordId = default;
    /// <summary>
    /// recordId has the same ulong type as PvpForceCheckReq.recordid, so a value can pass between
    /// the two without conversion. It is omitted when 0.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"recordId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong recordId
    {
      get { return _recordId; }
      set { _recordId = value; }
    }
    private byte[] _nickname = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] nickname
    {
      get { return _nickname; }
      set { _nickname = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Spells the id property roleid in lower case, unlike roleId elsewhere. The binary format
  /// ignores the spelling, but code that binds by property name must use it as written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetResultListReq")]
  public class PvpGetResultListReq : global::ProtoBuf.IExtensible
  {
    private uint _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private uint _mode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mode
    {
      get { return _mode; }
      set { _mode = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetResultListAck")]
  public class PvpGetResultListAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private uint _mode = default;
    /// <summary>
    /// mode is optional here although the request requires it. A reply with mode 0 omits the field,
    /// and the reader sees 0 either way.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(uint))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mode
    {
      get { return _mode; }
      set { _mode = value; }
    }
    /// <summary>
    /// The list is created with the object, and the property has no setter. protobuf-net fills it
    /// by adding items while reading, so callers use datas.Add rather than assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PvpResultPair> _datas = new global::System.Collections.Generic.List<PvpResultPair>();
    /// <summary>
    /// This is a repeated field without packing, so each PvpResultPair is written as its own
    /// 0x1A-prefixed block and an empty list writes nothing. Merging a second stream into the same
    /// instance appends to the existing items.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PvpResultPair> datas
    {
      get { return _datas; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// All three fields are required. matchId has the same ulong type that PvpMatchAck returns at its
  /// tag 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetSpecialResultReq")]
  public class PvpGetSpecialResultReq : global::ProtoBuf.IExtensible
  {
    private uint _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private uint _compitorid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"compitorid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint compitorid
    {
      get { return _compitorid; }
      set { _compitorid = value; }
    }
    private ulong _matchId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"matchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong matchId
    {
      get { return _matchId; }
      set { _matchId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Has exactly the same tags and types as PvpCompleteAck: errCode, two PvpCompleteData blocks and
  /// nickname. The bytes of either message decode as the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetSpecialResultAck")]
  public class PvpGetSpecialResultAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private PvpCompleteData _selfData = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData selfData
    {
      get { return _selfData; }
      set { _selfData = value; }
    }
    private PvpCompleteData _compititorData = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"compititorData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PvpCompleteData compititorData
    {
      get { return _compititorData; }
      set { _compititorData = value; }
    }
    private byte[] _nickname = default;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] nickname
    {
      get { return _nickname; }
      set { _nickname = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Holds only roleid, which is always written. A roleid of 0 is still sent as 0x08 0x00.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetPvpDataReq")]
  public class PvpGetPvpDataReq : global::ProtoBuf.IExtensible
  {
    private uint _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Unlike the other Acks, every field here is required. A reply with a nonzero errCode still
  /// carries cupCount, pvpScore and curPvpCount on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpGetPvpDataAck")]
  public class PvpGetPvpDataAck : global::ProtoBuf.IExtensible
  {
    private int _errCode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errCode
    {
      get { return _errCode; }
      set { _errCode = value; }
    }
    private uint _cupCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cupCount
    {
      get { return _cupCount; }
      set { _cupCount = value; }
    }
    private uint _pvpScore;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pvpScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvpScore
    {
      get { return _pvpScore; }
      set { _pvpScore = value; }
    }
    private uint _curPvpCount;
    /// <summary>
    /// curPvpCount is a uint varint like its neighbours. Values up to 127 fit in one byte after the
    /// tag byte 0x20.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"curPvpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curPvpCount
    {
      get { return _curPvpCount; }
      set { _curPvpCount = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Pairs a uint roleid at tag 1 with a ulong recordid at tag 2, which is the same byte layout as
  /// GetOnePvpWaitingInfoReq and MakeBillOfPvpReq.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PvpForceCheckReq")]
  public class PvpForceCheckReq : global::ProtoBuf.IExtensible
  {
    private uint _roleid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint roleid
    {
      get { return _roleid; }
      set { _roleid = value; }
    }
    private ulong _recordid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recordid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong recordid
    {
      get { return _recordid; }
      set { _recordid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}

#pragma warning restore CS1591, CS0612, CS3021
