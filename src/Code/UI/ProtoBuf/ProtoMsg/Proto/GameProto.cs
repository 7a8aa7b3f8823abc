/*
 * Declares four protobuf-net message contracts in one namespace: one wide record of ninety-one
 * numbered integer and byte fields, and three short messages that each start with a uint id at tag
 * 1. Each class pairs a private backing field with a public property whose ProtoMember attribute
 * fixes the tag, the encoding, and that the value is always written. The serializer works from
 * those attributes, not from the member names. The properties only store and return values, so
 * everything about the bytes follows from the attribute settings. Each class also keeps an
 * extension object, through which protobuf-net holds fields it reads but the class does not
 * declare.
 */
namespace GameProto
{
  using System;
  using ProtoBuf;
  
	/// <summary>
	/// protobuf-net matches each field only by its tag number, so changing a number in any
	/// ProtoMember stops bytes written before the change from reading back correctly, while
	/// renaming a property leaves the bytes unchanged. Because every member is IsRequired, zero
	/// values are written too. With an empty udid array, a default instance encodes to 258 bytes:
	/// 14 tags below 16 at two bytes each, 76 tags from 16 up at three bytes each, and two bytes
	/// for the empty array.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FinishGame2Req")]
  public class FinishGame2Req : IExtensible
  {
  
    /// <summary>
    /// Backing fields start at zero, and since the property is required that zero is still sent, so
    /// a reader cannot tell an unset value from a real zero.
    /// </summary>
    private uint _id;
    /// <summary>
    /// Tag 1 with the varint wire type gives the key byte 0x08. TwosComplement on a uint is a plain
    /// varint, so 300 is sent as 0xAC 0x02 and the maximum 4294967295 takes five bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    private byte[] _udid;
    /// <summary>
    /// Written as length-delimited bytes under tag 2 with key 0x12. A 16-byte array goes out as
    /// 0x12, 0x10 and then the 16 bytes, 18 bytes in all.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"udid", DataFormat = DataFormat.Default)]
    public byte[] udid
    {
      // The getter and setter pass the same array reference with no copy, so changing the array's
      // contents after assignment changes what gets serialized.
      get { return _udid; }
      set { _udid = value; }
    }

    private uint _gameToken;
    /// <summary>
    /// Like id, this is a uint at a tag below 16, so with its one-byte key it costs two to six
    /// bytes in total, depending on the value's size.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"gameToken", DataFormat = DataFormat.TwosComplement)]
    public uint gameToken
    {
      get { return _gameToken; }
      set { _gameToken = value; }
    }

    private uint _taskAmount;
    [ProtoMember(4, IsRequired = true, Name=@"taskAmount", DataFormat = DataFormat.TwosComplement)]
    public uint taskAmount
    {
      get { return _taskAmount; }
      set { _taskAmount = value; }
    }

    private uint _score;
    [ProtoMember(5, IsRequired = true, Name=@"score", DataFormat = DataFormat.TwosComplement)]
    public uint score
    {
      get { return _score; }
      set { _score = value; }
    }

    private uint _coin;
    [ProtoMember(6, IsRequired = true, Name=@"coin", DataFormat = DataFormat.TwosComplement)]
    public uint coin
    {
      get { return _coin; }
      set { _coin = value; }
    }

    private uint _distance;
    [ProtoMember(7, IsRequired = true, Name=@"distance", DataFormat = DataFormat.TwosComplement)]
    public uint distance
    {
      get { return _distance; }
      set { _distance = value; }
    }

    private uint _timeUsed;
    [ProtoMember(8, IsRequired = true, Name=@"timeUsed", DataFormat = DataFormat.TwosComplement)]
    public uint timeUsed
    {
      get { return _timeUsed; }
      set { _timeUsed = value; }
    }

    private uint _perfomance;
    [ProtoMember(9, IsRequired = true, Name=@"perfomance", DataFormat = DataFormat.TwosComplement)]
    public uint perfomance
    {
      get { return _perfomance; }
      set { _perfomance = value; }
    }

    private uint _riceType;
    [ProtoMember(10, IsRequired = true, Name=@"riceType", DataFormat = DataFormat.TwosComplement)]
    public uint riceType
    {
      get { return _riceType; }
      set { _riceType = value; }
    }

    private uint _spcialSword;
    [ProtoMember(11, IsRequired = true, Name=@"spcialSword", DataFormat = DataFormat.TwosComplement)]
    public uint spcialSword
    {
      get { return _spcialSword; }
      set { _spcialSword = value; }
    }

    private uint _paperCount;
    [ProtoMember(12, IsRequired = true, Name=@"paperCount", DataFormat = DataFormat.TwosComplement)]
    public uint paperCount
    {
      get { return _paperCount; }
      set { _paperCount = value; }
    }

    private uint _openRushCount;
    [ProtoMember(13, IsRequired = true, Name=@"openRushCount", DataFormat = DataFormat.TwosComplement)]
    public uint openRushCount
    {
      get { return _openRushCount; }
      set { _openRushCount = value; }
    }

    /// <summary>
    /// This field and every ...Time member from tag 14 to tag 44 is a signed int. Under
    /// TwosComplement a negative value is sign-extended to 64 bits, so -1 costs ten bytes on the
    /// wire, while a small non-negative value still takes one byte.
    /// </summary>
    private int _openRushTime;
    [ProtoMember(14, IsRequired = true, Name=@"openRushTime", DataFormat = DataFormat.TwosComplement)]
    public int openRushTime
    {
      get { return _openRushTime; }
      set { _openRushTime = value; }
    }

    private uint _windCount;
    [ProtoMember(15, IsRequired = true, Name=@"windCount", DataFormat = DataFormat.TwosComplement)]
    public uint windCount
    {
      get { return _windCount; }
      set { _windCount = value; }
    }

    private int _windTime;
    /// <summary>
    /// From tag 16 on, the key (16 &lt;&lt; 3 = 128) no longer fits in one varint byte and is
    /// written as 0x80 0x01. Every member from here to the end of the class therefore costs one
    /// more byte than those above.
    /// </summary>
    [ProtoMember(16, IsRequired = true, Name=@"windTime", DataFormat = DataFormat.TwosComplement)]
    public int windTime
    {
      get { return _windTime; }
      set { _windTime = value; }
    }

    private uint _fileCount;
    [ProtoMember(17, IsRequired = true, Name=@"fileCount", DataFormat = DataFormat.TwosComplement)]
    public uint fileCount
    {
      get { return _fileCount; }
      set { _fileCount = value; }
    }

    private int _fileTime;
    [ProtoMember(18, IsRequired = true, Name=@"fileTime", DataFormat = DataFormat.TwosComplement)]
    public int fileTime
    {
      get { return _fileTime; }
      set { _fileTime = value; }
    }

    private uint _thunderCount;
    [ProtoMember(19, IsRequired = true, Name=@"thunderCount", DataFormat = DataFormat.TwosComplement)]
    public uint thunderCount
    {
      get { return _thunderCount; }
      set { _thunderCount = value; }
    }

    private int _thunderTime;
    [ProtoMember(20, IsRequired = true, Name=@"thunderTime", DataFormat = DataFormat.TwosComplement)]
    public int thunderTime
    {
      get { return _thunderTime; }
      set { _thunderTime = value; }
    }

    private uint _magnetCount;
    [ProtoMember(21, IsRequired = true, Name=@"magnetCount", DataFormat = DataFormat.TwosComplement)]
    public uint magnetCount
    {
      get { return _magnetCount; }
      set { _magnetCount = value; }
    }

    private int _magnetTime;
    [ProtoMember(22, IsRequired = true, Name=@"magnetTime", DataFormat = DataFormat.TwosComplement)]
    public int magnetTime
    {
      get { return _magnetTime; }
      set { _magnetTime = value; }
    }

    /// <summary>
    /// Tags 23 to 44 repeat one pattern for sw0 through sw10: the count sits at an odd tag as a
    /// uint and the time at the next even tag as an int. So swN occupies tags 23 + 2N and 24 + 2N,
    /// and sw10 lands on 43 and 44.
    /// </summary>
    private uint _sw0Count;
    [ProtoMember(23, IsRequired = true, Name=@"sw0Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw0Count
    {
      get { return _sw0Count; }
      set { _sw0Count = value; }
    }

    private int _sw0Time;
    [ProtoMember(24, IsRequired = true, Name=@"sw0Time", DataFormat = DataFormat.TwosComplement)]
    public int sw0Time
    {
      get { return _sw0Time; }
      set { _sw0Time = value; }
    }

    private uint _sw1Count;
    [ProtoMember(25, IsRequired = true, Name=@"sw1Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw1Count
    {
      get { return _sw1Count; }
      set { _sw1Count = value; }
    }

    private int _sw1Time;
    [ProtoMember(26, IsRequired = true, Name=@"sw1Time", DataFormat = DataFormat.TwosComplement)]
    public int sw1Time
    {
      get { return _sw1Time; }
      set { _sw1Time = value; }
    }

    private uint _sw2Count;
    [ProtoMember(27, IsRequired = true, Name=@"sw2Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw2Count
    {
      get { return _sw2Count; }
      set { _sw2Count = value; }
    }

    private int _sw2Time;
    [ProtoMember(28, IsRequired = true, Name=@"sw2Time", DataFormat = DataFormat.TwosComplement)]
    public int sw2Time
    {
      get { return _sw2Time; }
      set { _sw2Time = value; }
    }

    private uint _sw3Count;
    [ProtoMember(29, IsRequired = true, Name=@"sw3Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw3Count
    {
      get { return _sw3Count; }
      set { _sw3Count = value; }
    }

    private int _sw3Time;
    [ProtoMember(30, IsRequired = true, Name=@"sw3Time", DataFormat = DataFormat.TwosComplement)]
    public int sw3Time
    {
      get { return _sw3Time; }
      set { _sw3Time = value; }
    }

    private uint _sw4Count;
    [ProtoMember(31, IsRequired = true, Name=@"sw4Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw4Count
    {
      get { return _sw4Count; }
      set { _sw4Count = value; }
    }

    private int _sw4Time;
    [ProtoMember(32, IsRequired = true, Name=@"sw4Time", DataFormat = DataFormat.TwosComplement)]
    public int sw4Time
    {
      get { return _sw4Time; }
      set { _sw4Time = value; }
    }

    private uint _sw5Count;
    [ProtoMember(33, IsRequired = true, Name=@"sw5Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw5Count
    {
      get { return _sw5Count; }
      set { _sw5Count = value; }
    }

    private int _sw5Time;
    [ProtoMember(34, IsRequired = true, Name=@"sw5Time", DataFormat = DataFormat.TwosComplement)]
    public int sw5Time
    {
      get { return _sw5Time; }
      set { _sw5Time = value; }
    }

    private uint _sw6Count;
    [ProtoMember(35, IsRequired = true, Name=@"sw6Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw6Count
    {
      get { return _sw6Count; }
      set { _sw6Count = value; }
    }

    private int _sw6Time;
    [ProtoMember(36, IsRequired = true, Name=@"sw6Time", DataFormat = DataFormat.TwosComplement)]
    public int sw6Time
    {
      get { return _sw6Time; }
      set { _sw6Time = value; }
    }

    private uint _sw7Count;
    [ProtoMember(37, IsRequired = true, Name=@"sw7Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw7Count
    {
      get { return _sw7Count; }
      set { _sw7Count = value; }
    }

    private int _sw7Time;
    [ProtoMember(38, IsRequired = true, Name=@"sw7Time", DataFormat = DataFormat.TwosComplement)]
    public int sw7Time
    {
      get { return _sw7Time; }
      set { _sw7Time = value; }
    }

    private uint _sw8Count;
    [ProtoMember(39, IsRequired = true, Name=@"sw8Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw8Count
    {
      get { return _sw8Count; }
      set { _sw8Count = value; }
    }

    private int _sw8Time;
    [ProtoMember(40, IsRequired = true, Name=@"sw8Time", DataFormat = DataFormat.TwosComplement)]
    public int sw8Time
    {
      get { return _sw8Time; }
      set { _sw8Time = value; }
    }

    private uint _sw9Count;
    [ProtoMember(41, IsRequired = true, Name=@"sw9Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw9Count
    {
      get { return _sw9Count; }
      set { _sw9Count = value; }
    }

    private int _sw9Time;
    [ProtoMember(42, IsRequired = true, Name=@"sw9Time", DataFormat = DataFormat.TwosComplement)]
    public int sw9Time
    {
      get { return _sw9Time; }
      set { _sw9Time = value; }
    }

    private uint _sw10Count;
    [ProtoMember(43, IsRequired = true, Name=@"sw10Count", DataFormat = DataFormat.TwosComplement)]
    public uint sw10Count
    {
      get { return _sw10Count; }
      set { _sw10Count = value; }
    }

    private int _sw10Time;
    [ProtoMember(44, IsRequired = true, Name=@"sw10Time", DataFormat = DataFormat.TwosComplement)]
    public int sw10Time
    {
      get { return _sw10Time; }
      set { _sw10Time = value; }
    }

    private uint _uPaper;
    /// <summary>
    /// Tags 45 to 49 hold five uint values with no paired time field, unlike the count and time
    /// pairs above.
    /// </summary>
    [ProtoMember(45, IsRequired = true, Name=@"uPaper", DataFormat = DataFormat.TwosComplement)]
    public uint uPaper
    {
      get { return _uPaper; }
      set { _uPaper = value; }
    }

    private uint _uOpenRush;
    [ProtoMember(46, IsRequired = true, Name=@"uOpenRush", DataFormat = DataFormat.TwosComplement)]
    public uint uOpenRush
    {
      get { return _uOpenRush; }
      set { _uOpenRush = value; }
    }

    private uint _uWind;
    [ProtoMember(47, IsRequired = true, Name=@"uWind", DataFormat = DataFormat.TwosComplement)]
    public uint uWind
    {
      get { return _uWind; }
      set { _uWind = value; }
    }

    private uint _uFire;
    [ProtoMember(48, IsRequired = true, Name=@"uFire", DataFormat = DataFormat.TwosComplement)]
    public uint uFire
    {
      get { return _uFire; }
      set { _uFire = value; }
    }

    private uint _uThunder;
    [ProtoMember(49, IsRequired = true, Name=@"uThunder", DataFormat = DataFormat.TwosComplement)]
    public uint uThunder
    {
      get { return _uThunder; }
      set { _uThunder = value; }
    }

    private uint _gPaper;
    /// <summary>
    /// gPaper takes tag 50 and gWind takes tag 52, so no member uses 51. A field 51 found in
    /// incoming bytes binds to no property and is kept in the extension object instead.
    /// </summary>
    [ProtoMember(50, IsRequired = true, Name=@"gPaper", DataFormat = DataFormat.TwosComplement)]
    public uint gPaper
    {
      get { return _gPaper; }
      set { _gPaper = value; }
    }

    private uint _gWind;
    [ProtoMember(52, IsRequired = true, Name=@"gWind", DataFormat = DataFormat.TwosComplement)]
    public uint gWind
    {
      get { return _gWind; }
      set { _gWind = value; }
    }

    private uint _gFire;
    [ProtoMember(53, IsRequired = true, Name=@"gFire", DataFormat = DataFormat.TwosComplement)]
    public uint gFire
    {
      get { return _gFire; }
      set { _gFire = value; }
    }

    private uint _gThunder;
    [ProtoMember(54, IsRequired = true, Name=@"gThunder", DataFormat = DataFormat.TwosComplement)]
    public uint gThunder
    {
      get { return _gThunder; }
      set { _gThunder = value; }
    }

    private uint _gMagnet;
    [ProtoMember(55, IsRequired = true, Name=@"gMagnet", DataFormat = DataFormat.TwosComplement)]
    public uint gMagnet
    {
      get { return _gMagnet; }
      set { _gMagnet = value; }
    }

    private uint _gFeather;
    [ProtoMember(56, IsRequired = true, Name=@"gFeather", DataFormat = DataFormat.TwosComplement)]
    public uint gFeather
    {
      get { return _gFeather; }
      set { _gFeather = value; }
    }

    private uint _gHammer;
    [ProtoMember(57, IsRequired = true, Name=@"gHammer", DataFormat = DataFormat.TwosComplement)]
    public uint gHammer
    {
      get { return _gHammer; }
      set { _gHammer = value; }
    }

    private uint _pauseCount;
    [ProtoMember(58, IsRequired = true, Name=@"pauseCount", DataFormat = DataFormat.TwosComplement)]
    public uint pauseCount
    {
      get { return _pauseCount; }
      set { _pauseCount = value; }
    }

    private uint _pauseTime;
    /// <summary>
    /// pauseTime is a uint, unlike the int ...Time fields earlier, so it cannot hold a negative
    /// value; flyTime at tag 63 has the same uint type.
    /// </summary>
    [ProtoMember(59, IsRequired = true, Name=@"pauseTime", DataFormat = DataFormat.TwosComplement)]
    public uint pauseTime
    {
      get { return _pauseTime; }
      set { _pauseTime = value; }
    }

    private uint _jumpUp;
    [ProtoMember(60, IsRequired = true, Name=@"jumpUp", DataFormat = DataFormat.TwosComplement)]
    public uint jumpUp
    {
      get { return _jumpUp; }
      set { _jumpUp = value; }
    }

    private uint _jumpDown;
    [ProtoMember(61, IsRequired = true, Name=@"jumpDown", DataFormat = DataFormat.TwosComplement)]
    public uint jumpDown
    {
      get { return _jumpDown; }
      set { _jumpDown = value; }
    }

    private uint _flyCount;
    [ProtoMember(62, IsRequired = true, Name=@"flyCount", DataFormat = DataFormat.TwosComplement)]
    public uint flyCount
    {
      get { return _flyCount; }
      set { _flyCount = value; }
    }

    private uint _flyTime;
    [ProtoMember(63, IsRequired = true, Name=@"flyTime", DataFormat = DataFormat.TwosComplement)]
    public uint flyTime
    {
      get { return _flyTime; }
      set { _flyTime = value; }
    }

    private uint _countinueType;
    /// <summary>
    /// countinueType and every member through thirdDistance (tags 64 to 81) are uint. These fields
    /// are matched on the wire by tag number, not by the spelling of their names.
    /// </summary>
    [ProtoMember(64, IsRequired = true, Name=@"countinueType", DataFormat = DataFormat.TwosComplement)]
    public uint countinueType
    {
      get { return _countinueType; }
      set { _countinueType = value; }
    }

    private uint _zeroCtnId;
    [ProtoMember(65, IsRequired = true, Name=@"zeroCtnId", DataFormat = DataFormat.TwosComplement)]
    public uint zeroCtnId
    {
      get { return _zeroCtnId; }
      set { _zeroCtnId = value; }
    }

    private uint _zeroDistance;
    [ProtoMember(66, IsRequired = true, Name=@"zeroDistance", DataFormat = DataFormat.TwosComplement)]
    public uint zeroDistance
    {
      get { return _zeroDistance; }
      set { _zeroDistance = value; }
    }

    private uint _firstCtnNjId;
    /// <summary>
    /// Tags 67 to 81 form three groups of five with the same shape (first, second and third), each
    /// holding NjId, NjLv, SwId, SwLv and Distance in that order. Group k starts at 67 + 5k, so the
    /// second group begins at 72 and the third at 77.
    /// </summary>
    [ProtoMember(67, IsRequired = true, Name=@"firstCtnNjId", DataFormat = DataFormat.TwosComplement)]
    public uint firstCtnNjId
    {
      get { return _firstCtnNjId; }
      set { _firstCtnNjId = value; }
    }

    private uint _firstCtnNjLv;
    [ProtoMember(68, IsRequired = true, Name=@"firstCtnNjLv", DataFormat = DataFormat.TwosComplement)]
    public uint firstCtnNjLv
    {
      get { return _firstCtnNjLv; }
      set { _firstCtnNjLv = value; }
    }

    private uint _firstCtnSwId;
    [ProtoMember(69, IsRequired = true, Name=@"firstCtnSwId", DataFormat = DataFormat.TwosComplement)]
    public uint firstCtnSwId
    {
      get { return _firstCtnSwId; }
      set { _firstCtnSwId = value; }
    }

    private uint _firstCtnSwLv;
    [ProtoMember(70, IsRequired = true, Name=@"firstCtnSwLv", DataFormat = DataFormat.TwosComplement)]
    public uint firstCtnSwLv
    {
      get { return _firstCtnSwLv; }
      set { _firstCtnSwLv = value; }
    }

    private uint _firstDistance;
    [ProtoMember(71, IsRequired = true, Name=@"firstDistance", DataFormat = DataFormat.TwosComplement)]
    public uint firstDistance
    {
      get { return _firstDistance; }
      set { _firstDistance = value; }
    }

    private uint _secondCtnNjId;
    [ProtoMember(72, IsRequired = true, Name=@"secondCtnNjId", DataFormat = DataFormat.TwosComplement)]
    public uint secondCtnNjId
    {
      get { return _secondCtnNjId; }
      set { _secondCtnNjId = value; }
    }

    private uint _secondCtnNjLv;
    [ProtoMember(73, IsRequired = true, Name=@"secondCtnNjLv", DataFormat = DataFormat.TwosComplement)]
    public uint secondCtnNjLv
    {
      get { return _secondCtnNjLv; }
      set { _secondCtnNjLv = value; }
    }

    private uint _secondCtnSwId;
    [ProtoMember(74, IsRequired = true, Name=@"secondCtnSwId", DataFormat = DataFormat.TwosComplement)]
    public uint secondCtnSwId
    {
      get { return _secondCtnSwId; }
      set { _secondCtnSwId = value; }
    }

    private uint _secondCtnSwLv;
    [ProtoMember(75, IsRequired = true, Name=@"secondCtnSwLv", DataFormat = DataFormat.TwosComplement)]
    public uint secondCtnSwLv
    {
      get { return _secondCtnSwLv; }
      set { _secondCtnSwLv = value; }
    }

    private uint _secondDistance;
    [ProtoMember(76, IsRequired = true, Name=@"secondDistance", DataFormat = DataFormat.TwosComplement)]
    public uint secondDistance
    {
      get { return _secondDistance; }
      set { _secondDistance = value; }
    }

    private uint _thirdCtnNjId;
    [ProtoMember(77, IsRequired = true, Name=@"thirdCtnNjId", DataFormat = DataFormat.TwosComplement)]
    public uint thirdCtnNjId
    {
      get { return _thirdCtnNjId; }
      set { _thirdCtnNjId = value; }
    }

    private uint _thirdCtnNjLv;
    [ProtoMember(78, IsRequired = true, Name=@"thirdCtnNjLv", DataFormat = DataFormat.TwosComplement)]
    public uint thirdCtnNjLv
    {
      get { return _thirdCtnNjLv; }
      set { _thirdCtnNjLv = value; }
    }

    private uint _thirdCtnSwId;
    [ProtoMember(79, IsRequired = true, Name=@"thirdCtnSwId", DataFormat = DataFormat.TwosComplement)]
    public uint thirdCtnSwId
    {
      get { return _thirdCtnSwId; }
      set { _thirdCtnSwId = value; }
    }

    private uint _thirdCtnSwLv;
    [ProtoMember(80, IsRequired = true, Name=@"thirdCtnSwLv", DataFormat = DataFormat.TwosComplement)]
    public uint thirdCtnSwLv
    {
      get { return _thirdCtnSwLv; }
      set { _thirdCtnSwLv = value; }
    }

    private uint _thirdDistance;
    [ProtoMember(81, IsRequired = true, Name=@"thirdDistance", DataFormat = DataFormat.TwosComplement)]
    public uint thirdDistance
    {
      get { return _thirdDistance; }
      set { _thirdDistance = value; }
    }

    private uint _lvType;
    [ProtoMember(82, IsRequired = true, Name=@"lvType", DataFormat = DataFormat.TwosComplement)]
    public uint lvType
    {
      get { return _lvType; }
      set { _lvType = value; }
    }

    private uint _scoreBare;
    /// <summary>
    /// scoreBare through coinAll (tags 83 to 92) are the last members. Any new member needs a tag
    /// not already taken here, meaning 51 or 93 and up, or it will collide with an existing field.
    /// </summary>
    [ProtoMember(83, IsRequired = true, Name=@"scoreBare", DataFormat = DataFormat.TwosComplement)]
    public uint scoreBare
    {
      get { return _scoreBare; }
      set { _scoreBare = value; }
    }

    private uint _moneyBare;
    [ProtoMember(84, IsRequired = true, Name=@"moneyBare", DataFormat = DataFormat.TwosComplement)]
    public uint moneyBare
    {
      get { return _moneyBare; }
      set { _moneyBare = value; }
    }

    private uint _killNinja;
    [ProtoMember(85, IsRequired = true, Name=@"killNinja", DataFormat = DataFormat.TwosComplement)]
    public uint killNinja
    {
      get { return _killNinja; }
      set { _killNinja = value; }
    }

    private uint _monsterCount;
    [ProtoMember(86, IsRequired = true, Name=@"monsterCount", DataFormat = DataFormat.TwosComplement)]
    public uint monsterCount
    {
      get { return _monsterCount; }
      set { _monsterCount = value; }
    }

    private uint _monsterScore;
    [ProtoMember(87, IsRequired = true, Name=@"monsterScore", DataFormat = DataFormat.TwosComplement)]
    public uint monsterScore
    {
      get { return _monsterScore; }
      set { _monsterScore = value; }
    }

    private uint _obstacleCount;
    [ProtoMember(88, IsRequired = true, Name=@"obstacleCount", DataFormat = DataFormat.TwosComplement)]
    public uint obstacleCount
    {
      get { return _obstacleCount; }
      set { _obstacleCount = value; }
    }

    private uint _obstacleScore;
    [ProtoMember(89, IsRequired = true, Name=@"obstacleScore", DataFormat = DataFormat.TwosComplement)]
    public uint obstacleScore
    {
      get { return _obstacleScore; }
      set { _obstacleScore = value; }
    }

    private uint _coinScore;
    [ProtoMember(90, IsRequired = true, Name=@"coinScore", DataFormat = DataFormat.TwosComplement)]
    public uint coinScore
    {
      get { return _coinScore; }
      set { _coinScore = value; }
    }

    private uint _coinCount;
    [ProtoMember(91, IsRequired = true, Name=@"coinCount", DataFormat = DataFormat.TwosComplement)]
    public uint coinCount
    {
      get { return _coinCount; }
      set { _coinCount = value; }
    }

    private uint _coinAll;
    /// <summary>
    /// coinAll has the highest tag, 92, whose key 92 &lt;&lt; 3 = 736 is written as the two bytes
    /// 0xE0 0x05.
    /// </summary>
    [ProtoMember(92, IsRequired = true, Name=@"coinAll", DataFormat = DataFormat.TwosComplement)]
    public uint coinAll
    {
      get { return _coinAll; }
      set { _coinAll = value; }
    }

    /// <summary>
    /// Starts null. protobuf-net fills it when it meets fields that no property declares, and those
    /// fields are written back out when this instance is serialized again.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through an IExtensible
    /// reference. Extensible.GetExtensionObject creates the object in the ref field when
    /// createIfMissing is true and the field is still null. Otherwise it returns whatever is
    /// stored, which may be null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
	/// <summary>
	/// A two-field request. With both values at zero it encodes to four bytes: 0x08 0x00 for tag 1,
	/// then 0x10 0x00 for tag 2.
	/// </summary>
	[Serializable, ProtoContract(Name=@"ReadSystemAcitivityReq")]
  public class ReadSystemAcitivityReq : IExtensible
  {
  
    private uint _id;
    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    private uint _mode;
    /// <summary>
    /// The property accepts any value from 0 to 4294967295 with no range check, and a value of zero
    /// is still written because the member is required.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"mode", DataFormat = DataFormat.TwosComplement)]
    public uint mode
    {
      get { return _mode; }
      set { _mode = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
	/// <summary>
	/// Same layout as ReadSystemAcitivityReq: id at tag 1 and activityId at tag 2, both required
	/// uints. Because the bytes carry no message name, the two encodings look alike, and only the
	/// type the reader chooses tells them apart.
	/// </summary>
	[Serializable, ProtoContract(Name=@"TakeSystemActivityRewardReq")]
  public class TakeSystemActivityRewardReq : IExtensible
  {
  
    private uint _id;
    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    private uint _activityId;
    /// <summary>
    /// activityId uses key 0x10. An id of 5 and an activityId of 300 encode as 0x08 0x05 0x10 0xAC
    /// 0x02.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"activityId", DataFormat = DataFormat.TwosComplement)]
    public uint activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
	/// <summary>
	/// Carries only id at tag 1, so a default instance encodes to the two bytes 0x08 0x00.
	/// </summary>
	[Serializable, ProtoContract(Name=@"GetDragonFeedInfoReq")]
  public class GetDragonFeedInfoReq : IExtensible
  {
  
    private uint _id;
    [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// When an instance is read from bytes that carry more than tag 1, the extra fields are stored
    /// here and written back when the instance is serialized.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
