/*
 * Defines the protobuf-net contract for one large reply that carries a player's starting state in
 * a single object. It holds server time and nickname as raw bytes, along with scores, selected
 * indexes and per-slot levels for several fixed-size groups. It also holds item and currency
 * counts, progress byte blobs, mission values and assorted flags. The class has no logic: every
 * property is a plain wrapper over one field, tied to a wire tag between 1 and 73. Unknown tags
 * sent by the peer are kept in the extension object rather than dropped.
 */
using scg = global::System.Collections.Generic;
using System.Xml.Serialization;
namespace GameProto
{
    /// <summary>
    /// The binary encoding identifies each field only by tag number; the Name values in these
    /// attributes are not written to the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitSystemAck")]
    public class InitSystemAck : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each private field backs exactly one property, and no setter validates its value, so
        /// whatever the peer sends is stored as is.
        /// </summary>
        private byte[] _serverTime;
	
		private byte[] _nickName;
		
		/// <summary>
		/// findFirend is a signed int, unlike most counters here. With TwosComplement a negative
		/// value becomes a ten-byte varint, so -1 costs ten bytes while 1 costs one.
		/// </summary>
		private int _findFirend;
		
		private uint _fame;
        
        private uint _totalHighScore;
        
        private uint _lastRoundScore;
        
        private uint _curRoundScore;
        
		/// <summary>
		/// ninjaIndex and dragonIndex are plain uints that nothing here checks against the numbered
		/// level fields below, so any bounds check has to happen where they are used.
		/// </summary>
		private uint _ninjaIndex;
		
		private uint _dragonIndex ;
		
		/// <summary>
		/// Per-slot levels are flattened into numbered properties rather than a repeated list.
		/// There are ninja slots 0 to 4 here plus slot 5 at tags 67 and 68, eleven sword slots 0 to
		/// 10, and four dragon slots 0 to 3. Adding a slot means a new property with a new tag, not
		/// a longer list.
		/// </summary>
		private uint _ninja0Level;
		
		private uint _ninja1Level;
		
		private uint _ninja2Level;
		
		private uint _ninja3Level;
		
		private uint _ninja4Level;
		
		private uint _ninja0Sword;
		
		private uint _ninja1Sword;
		
		private uint _ninja2Sword;
		
		private uint _ninja3Sword;
		
		private uint _ninja4Sword;
		
		private uint _sword0Level;
				
		private uint _sword1Level;

		private uint _sword2Level;
		
		private uint _sword3Level;
		
		private uint _sword4Level;
		
		private uint _sword5Level;
		
		private uint _sword6Level;
		
		private uint _sword7Level;
		
		private uint _sword8Level;
		
		private uint _sword9Level;
		
		private uint _sword10Level;
		
		private uint _dragon0Level;
		
		private uint _dragon1Level;
		
		private uint _dragon2Level;
		
		private uint _dragon3Level;
		
		private uint _harmmer;
		
		private uint _openRush;
		
		private uint _toiletPaper;
		
		private uint _thunder;
		
		private uint _fire;
		
		private uint _wind;
		
		private uint _feather;
		
		private uint _coin;
		
		private uint _jade;
		
		private uint _energyAmount;
		
		private uint _deltaTimeSinceLast;
		
		/// <summary>
		/// passed and unlocked are length-delimited byte arrays passed through without parsing;
		/// their layout is defined by the code that packs and unpacks them.
		/// </summary>
		private byte[] _passed;
		
		private byte[] _unlocked;
		
		private uint _virtualRankIndex;
		
		private uint _virtualRankScore;
		
		private uint _hintEnergyFull;

        private uint _level;
		
		private uint _title;
		
		/// <summary>
		/// Mission1 to Mission4, taskType and hammerLimit are signed ints, so like findFirend, any
		/// negative value takes ten bytes on the wire.
		/// </summary>
		private int _Mission1;
		
		private int _Mission2;
		
		private int _Mission3;
		
		private int _Mission4;
		
		private uint _hasOpenedMiracleEgg;
		
		private uint _hasTmpSword;
		
		private uint _hasSpecialRice;
		
		private int _taskType;
		
		private int _hammerLimit;
		
		private uint _hasChangedCoin1;
		
		private uint _hasChangedCoin2;
		
		private uint _cardDayLeft;
		
		private uint _jadeLeft;
		
		private uint _ninja5Level;
		
		private uint _ninja5Sword;
		
		private uint _featherLimit;
		
		private uint _nameChanged;
		
		private uint _flag4;
		
		private uint _flag5;
		
		private uint _rejectOthers;

		/// <summary>
		/// Starts null and is created by Extensible.GetExtensionObject only when an extension is
		/// actually needed.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;		

		/// <summary>
		/// Every property in this class is marked required, so protobuf-net writes all 72 declared
		/// fields on each encode, even those holding 0 or default values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"serverTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] serverTime
        {
            get { return _serverTime; }
            set { _serverTime = value; }
        }

		/// <summary>
		/// nickName, like serverTime, is raw bytes rather than a string, so the reader chooses the
		/// text encoding and this class never decodes it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] nickName
		{
			get { return  _nickName; }
			set { _nickName = value; }
		} 
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"findFirend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int findFirend
		{
			get { return  _findFirend; }
			set { _findFirend = value; }
		} 
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fame
		{
			get { return  _fame; }
			set { _fame = value; }
		} 
		
        /// <summary>
        /// Scores are unsigned varints: a totalHighScore of 300 encodes as the two bytes 0xAC 0x02,
        /// and the largest uint takes five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"totalHighScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint totalHighScore
        {
			get { return _totalHighScore; }
			set { _totalHighScore = value; }
        }
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"lastRoundScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint lastRoundScore
		{
			get {return _lastRoundScore;}
			set{ _lastRoundScore = value; }
		}
		
		/// <summary>
		/// lastRoundScore and curRoundScore are independent fields, and nothing in this class
		/// derives one from the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"curRoundScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curRoundScore
		{
			get {return _curRoundScore;}
			set{ _curRoundScore = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ninjaIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninjaIndex
		{
			get { return  _ninjaIndex; }
			set { _ninjaIndex = value; }
		}
				
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"dragonIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dragonIndex
		{
			get { return  _dragonIndex; }
			set { _dragonIndex = value; }
		}
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ninja0Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja0Level
		{
			get { return  _ninja0Level; }
			set { _ninja0Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"ninja1Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja1Level
		{
			get { return  _ninja1Level; }
			set { _ninja1Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"ninja2Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja2Level
		{
			get { return  _ninja2Level; }
			set { _ninja2Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"ninja3Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja3Level
		{
			get { return  _ninja3Level; }
			set { _ninja3Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"ninja4Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja4Level
		{
			get { return  _ninja4Level; }
			set { _ninja4Level = value; }
		}
		
		/// <summary>
		/// The ninjaNSword fields sit beside the ninjaNLevel fields with matching slot numbers. The
		/// class does not link them, so callers pair them by slot.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"ninja0Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja0Sword
		{
			get { return  _ninja0Sword; }
			set { _ninja0Sword = value; }
		}
		
		/// <summary>
		/// From tag 16 onward, each field key takes two bytes instead of one. The key is tag × 8
		/// plus the wire type, so tag 15 gives 120, which fits one varint byte, while tag 16 gives
		/// 128, which needs a second byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"ninja1Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja1Sword
		{
			get { return  _ninja1Sword; }
			set { _ninja1Sword = value; }
		}
		
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"ninja2Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja2Sword
		{
			get { return  _ninja2Sword; }
			set { _ninja2Sword = value; }
		}
		
		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"ninja3Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja3Sword
		{
			get { return  _ninja3Sword; }
			set { _ninja3Sword = value; }
		}
		
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"ninja4Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja4Sword
		{
			get { return  _ninja4Sword; }
			set { _ninja4Sword = value; }
		}
		
		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"sword0Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword0Level
		{
			get { return  _sword0Level; }
			set { _sword0Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"sword1Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword1Level
		{
			get { return  _sword1Level; }
			set { _sword1Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"sword2Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword2Level
		{
			get { return  _sword2Level; }
			set { _sword2Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"sword3Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword3Level
		{
			get { return  _sword3Level; }
			set { _sword3Level = value; }
		}	
		
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"sword4Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword4Level
		{
			get { return  _sword4Level; }
			set { _sword4Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"sword5Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword5Level
		{
			get { return  _sword5Level; }
			set { _sword5Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"sword6Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword6Level
		{
			get { return  _sword6Level; }
			set { _sword6Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"sword7Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword7Level
		{
			get { return  _sword7Level; }
			set { _sword7Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"sword8Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword8Level
		{
			get { return  _sword8Level; }
			set { _sword8Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"sword9Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword9Level
		{
			get { return  _sword9Level; }
			set { _sword9Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"sword10Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sword10Level
		{
			get { return  _sword10Level; }
			set { _sword10Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"dragon0Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dragon0Level
		{
			get { return  _dragon0Level; }
			set { _dragon0Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"dragon1Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dragon1Level
		{
			get { return  _dragon1Level; }
			set { _dragon1Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"dragon2Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dragon2Level
		{
			get { return  _dragon2Level; }
			set { _dragon2Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"dragon3Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint dragon3Level
		{
			get { return  _dragon3Level; }
			set { _dragon3Level = value; }
		}
		
		/// <summary>
		/// harmmer is the count at tag 35, separate from the signed hammerLimit at tag 61, and the
		/// two are not tied together here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(35, IsRequired = true, Name=@"harmmer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint harmmer
		{
			get { return  _harmmer; }
			set { _harmmer = value; }
		}
		
		[global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"openRush", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint openRush
		{
			get { return  _openRush; }
			set { _openRush = value; }
		}
		
		[global::ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"toiletPaper", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint toiletPaper
		{
			get { return  _toiletPaper; }
			set { _toiletPaper = value; }
		}
		
		[global::ProtoBuf.ProtoMember(38, IsRequired = true, Name=@"thunder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint thunder
		{
			get { return  _thunder; }
			set { _thunder = value; }
		}
		
		[global::ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"fire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fire
		{
			get { return  _fire; }
			set { _fire = value; }
		}
		
		[global::ProtoBuf.ProtoMember(40, IsRequired = true, Name=@"wind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint wind
		{
			get { return  _wind; }
			set { _wind = value; }
		}
		
		[global::ProtoBuf.ProtoMember(41, IsRequired = true, Name=@"feather", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint feather
		{
			get { return  _feather; }
			set { _feather = value; }
		}	

		[global::ProtoBuf.ProtoMember(42, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coin
		{
			get { return  _coin; }
			set { _coin = value; }
		}
		
		[global::ProtoBuf.ProtoMember(43, IsRequired = true, Name=@"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint jade
		{
			get { return  _jade; }
			set { _jade = value; }
		}	
		
		/// <summary>
		/// energyAmount and deltaTimeSinceLast arrive as separate unsigned values; any calculation
		/// combining them happens outside this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(44, IsRequired = true, Name=@"energyAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint energyAmount
		{
			get { return  _energyAmount; }
			set { _energyAmount = value; }
		}
		
		
		[global::ProtoBuf.ProtoMember(45, IsRequired = true, Name=@"deltaTimeSinceLast", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint deltaTimeSinceLast
		{
			get { return  _deltaTimeSinceLast; }
			set { _deltaTimeSinceLast = value; }
		}
		
		
		[global::ProtoBuf.ProtoMember(46, IsRequired = true, Name=@"passed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] passed
		{
			get { return  _passed; }
			set { _passed = value; }
		}
		
		[global::ProtoBuf.ProtoMember(47, IsRequired = true, Name=@"unlocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] unlocked
		{
			get { return  _unlocked; }
			set { _unlocked = value; }
		}
				
		/// <summary>
		/// virtualRankIndex and virtualRankScore are stored side by side with no relation enforced
		/// between them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(48, IsRequired = true, Name=@"virtualRankIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint virtualRankIndex
		{
			get { return  _virtualRankIndex; }
			set { _virtualRankIndex = value; }
		}
		
		[global::ProtoBuf.ProtoMember(49, IsRequired = true, Name=@"virtualRankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint virtualRankScore
		{
			get { return  _virtualRankScore; }
			set { _virtualRankScore = value; }
		}
		
		[global::ProtoBuf.ProtoMember(50, IsRequired = true, Name=@"hintEnergyFull", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hintEnergyFull
		{
			get { return _hintEnergyFull; }
			set { _hintEnergyFull = value; }
		}

        [global::ProtoBuf.ProtoMember(51, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		[global::ProtoBuf.ProtoMember(52, IsRequired = true, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		[global::ProtoBuf.ProtoMember(53, IsRequired = true, Name = @"Mission1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Mission1
		{
			get { return _Mission1; }
			set { _Mission1 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(54, IsRequired = true, Name = @"Mission2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Mission2
		{
			get { return _Mission2; }
			set { _Mission2 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(55, IsRequired = true, Name = @"Mission3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Mission3
		{
			get { return _Mission3; }
			set { _Mission3 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(56, IsRequired = true, Name = @"Mission4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Mission4
		{
			get { return _Mission4; }
			set { _Mission4 = value; }
		}
		
		/// <summary>
		/// hasOpenedMiracleEgg, hasTmpSword, hasSpecialRice, hasChangedCoin1, hasChangedCoin2,
		/// nameChanged, flag4, flag5 and rejectOthers are uints rather than bools. The wire
		/// therefore carries any unsigned value, and readers decide what counts as set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(57, IsRequired = true, Name = @"hasOpenedMiracleEgg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hasOpenedMiracleEgg
		{
			get { return _hasOpenedMiracleEgg; }
			set { _hasOpenedMiracleEgg = value; }
		}
		
		[global::ProtoBuf.ProtoMember(58, IsRequired = true, Name = @"hasTmpSword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hasTmpSword
		{
			get { return _hasTmpSword; }
			set { _hasTmpSword = value; }
		}
		
		[global::ProtoBuf.ProtoMember(59, IsRequired = true, Name = @"hasSpecialRice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hasSpecialRice
		{
			get { return _hasSpecialRice; }
			set { _hasSpecialRice = value; }
		}
		
		[global::ProtoBuf.ProtoMember(60, IsRequired = true, Name = @"taskType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int taskType
		{
			get { return _taskType; }
			set { _taskType = value; }
		}
		
		[global::ProtoBuf.ProtoMember(61, IsRequired = true, Name = @"hammerLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hammerLimit
		{
			get { return _hammerLimit; }
			set { _hammerLimit = value; }
		}
		
		/// <summary>
		/// No property here declares tag 62, so a field arriving with tag 62 lands in the extension
		/// object instead of a property. A new property must take a number not already assigned in
		/// this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(63, IsRequired = true, Name=@"hasChangedCoin1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hasChangedCoin1
		{
			get { return  _hasChangedCoin1; }
			set { _hasChangedCoin1 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(64, IsRequired = true, Name=@"hasChangedCoin2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hasChangedCoin2
		{
			get { return  _hasChangedCoin2; }
			set { _hasChangedCoin2 = value; }
		}
		
		/// <summary>
		/// cardDayLeft and jadeLeft are unsigned, so a caller that subtracts past zero in unchecked
		/// C# arithmetic wraps 0 - 1 around to 4294967295 rather than going negative.
		/// </summary>
		[global::ProtoBuf.ProtoMember(65, IsRequired = true, Name=@"cardDayLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint cardDayLeft
		{
			get { return  _cardDayLeft; }
			set { _cardDayLeft = value; }
		}
		
		[global::ProtoBuf.ProtoMember(66, IsRequired = true, Name=@"jadeLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint jadeLeft
		{
			get { return  _jadeLeft; }
			set { _jadeLeft = value; }
		}

        /// <summary>
        /// Slot 5 lives at tags 67 and 68, far from slots 0 to 4 at tags 10 to 19. Code that walks
        /// the ninja slots by property must handle slot 5 separately.
        /// </summary>
        [global::ProtoBuf.ProtoMember(67, IsRequired = true, Name = @"ninja5Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ninja5Level
		{
			get { return _ninja5Level; }
			set { _ninja5Level = value; }
		}
		
		[global::ProtoBuf.ProtoMember(68, IsRequired = true, Name = @"ninja5Sword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ninja5Sword
		{
			get { return _ninja5Sword; }
			set { _ninja5Sword = value; }
		}
		
		/// <summary>
		/// featherLimit is a separate field from feather at tag 41, and this class does not cap
		/// feather by it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(69, IsRequired = true, Name = @"featherLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint featherLimit
		{
			get { return _featherLimit; }
			set { _featherLimit = value; }
		}
		
		/// <summary>
		/// 是否已经修改名字
		/// </summary>
		[global::ProtoBuf.ProtoMember(70, IsRequired = true, Name = @"nameChanged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint nameChanged
		{
			get { return _nameChanged; }
			set { _nameChanged = value; }
		}
		
		[global::ProtoBuf.ProtoMember(71, IsRequired = true, Name = @"flag4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint flag4
		{
			get { return _flag4; }
			set { _flag4 = value; }
		}
		
		[global::ProtoBuf.ProtoMember(72, IsRequired = true, Name = @"flag5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint flag5
		{
			get { return _flag5; }
			set { _flag5 = value; }
		}
		
		/// <summary>
		/// rejectOthers holds tag 73, the highest number used here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(73, IsRequired = true, Name = @"rejectOthers", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rejectOthers
		{
			get { return _rejectOthers; }
			set { _rejectOthers = value; }
		}

        #region IExtensible
        /// <summary>
        /// protobuf-net calls this explicit IExtensible member while decoding. Passing the field by
        /// ref lets Extensible create the extension only when createIfMissing is true and store it
        /// back, so later calls reuse the same object.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
