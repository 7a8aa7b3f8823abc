using System;

namespace DataFormat
{
	/// <summary>
	/// 数据格式 Buffer 读写工具
	/// </summary>
	public class DataFormatter
    {
        /// <summary>
        /// Layout shared by reader and writer: byte 0 signal, bytes 1-2 function id, byte 3
        /// field-name flag, bytes 4-6 field count, bytes 7-9 record count, then strings each led by
        /// a 3-byte length.
        /// </summary>
        private byte[] mBuffer;
        private char[] mCharBuffer;
        private int mMaxLength;
        private int mCharSize;
        private int mIndex;
        private int mLength;
        private bool mHasFieldName;
        private DataSignal mSignal;
        private int mFuncId;
        private int mFieldCount;
        private int mRecordCount;
        private int mBlockCount;

		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="_buffer">Buffer 数组引用</param>
		/// <param name="_length">指定的最大长度</param>
        public DataFormatter(byte[] _buffer, int _length)
        {
            mBuffer = _buffer;
            mMaxLength = _length;
            mCharSize = 2;
            // Two bytes per char, so this holds any single string that fits in a buffer of _length
            // bytes.
            mCharBuffer = new char[_length / mCharSize];
        }

		/// <summary>
		/// 是否有字段名
		/// </summary>
		/// <value><c>true</c> if this instance has field name; otherwise, <c>false</c>.</value>
		public bool HasFieldName { get { return mHasFieldName; } }
		/// <summary>
		/// 读取缓冲区中数据的信号类型
		/// </summary>
		/// <value>The signal.</value>
		public DataSignal Signal { get { return mSignal; } }
		/// <summary>
		/// 读取缓冲区中数据的功能号
		/// </summary>
		/// <value>The func identifier.</value>
		public int FuncId { get { return mFuncId; } }
		/// <summary>
		/// 字段个数
		/// </summary>
		/// <value>The field count.</value>
		public int FieldCount { get { return mFieldCount; } }
		/// <summary>
		/// 记录个数
		/// </summary>
		/// <value>The record count.</value>
		public int RecordCount { get { return mRecordCount; } }

		/// <summary>
		/// 开始读取一个缓冲区的数据
		/// </summary>
		/// <returns><c>true</c>, if read was begined, <c>false</c> otherwise.</returns>
		/// <param name="_length">需要读取的数据长度</param>
        public bool BeginRead(int _length)	// 刚开始读的时候调用
        {
            // Anything shorter than the 10-byte header cannot be parsed; mLength then bounds every
            // later read.
            if (_length > mMaxLength || _length < 10)
            {
                return false;
            }
            mLength = _length;
            mSignal = (DataSignal)mBuffer[0];
            // Big-endian: bytes 0x01, 0x2C give 300.
            mFuncId = mBuffer[1] * 256 + mBuffer[2];
            mHasFieldName = mBuffer[3] == 0 ? false : true;
            mIndex = 4;
            if (!ReadAsInt(ref mFieldCount))
            {
                return false;
            }
            if (!ReadAsInt(ref mRecordCount))
            {
                return false;
            }
            if (mFieldCount < 0 || mRecordCount < 0)
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// 结束读取二进制缓冲区数据
		/// </summary>
		/// <returns>读取字节个数</returns>
        public int EndRead()	// 读取完了的时候调用
        {
            return mIndex;
        }

		/// <summary>
		/// 必须在 SkipFields 之后才可以 ReadBlock
		/// </summary>
		/// <returns><c>true</c>, if fields was skiped, <c>false</c> otherwise.</returns>
		public bool SkipFields()		// 如果要一块一块的读，必须先跳过字段名
        {
            // Both branches restart at the end of the 10-byte header, so this works wherever the
            // read position currently is.
            if (!mHasFieldName)
            {
                mIndex = 10;
            }
            else
            {
                mIndex = 10;
                int length = 0;
                // Each name is a 3-byte byte count followed by that many bytes; only the counts
                // are read, the text is skipped.
                for (int i = 0; i < mFieldCount; i++)
                {
                    if (ReadAsInt(ref length))
                    {
                        mIndex += length;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		/// <summary>
		/// 读取一个块
		/// </summary>
		/// <returns>The block.</returns>
		public string ReadBlock()		// 必须在 SkipFields 之后才可以 ReadBlock
        {
            // An empty block and a failed read both give string.Empty.
            return ReadAsString();
        }

        // 设置 Signal , FuncId , HasFieldName
		/// <summary>
		/// 开始写入，不需指定字段个数及记录个数
		/// </summary>
		/// <returns><c>true</c>, if write was begined, <c>false</c> otherwise.</returns>
		/// <param name="_signal">Signal.</param>
		/// <param name="_funcId">Func identifier.</param>
		/// <param name="_hasFieldName">If set to <c>true</c> has field name.</param>
        public bool BeginWrite(DataSignal _signal , int _funcId , bool _hasFieldName)
        {
            if (mMaxLength < 10)
            {
                return false;
            }
            // Only two bytes of the function id are kept, high byte first.
            mBuffer[0] = (byte)_signal;
            mBuffer[1] = (byte)(_funcId / 256);
            mBuffer[2] = (byte)(_funcId % 256);
            mBuffer[3] = (byte)(_hasFieldName ? 1 : 0);
            mHasFieldName = _hasFieldName;
            mIndex = 4;
            // Writes are bounded by the whole buffer until EndWrite records the real length.
            mLength = mMaxLength;
            // Zero placeholders at bytes 4-9; EndWrite overwrites them with the real counts.
            if (WriteAsInt(0))
			{
				mFieldCount = 0;
			}
            else
            {
                return false;
            }
			if (WriteAsInt(0))
			{
				mRecordCount = 0;
			}
            else
            {
                return false;
            }
            mBlockCount = 0;
            return true;
        }

		/// <summary>
		/// 结束写入，不足一条记录的块用空块补齐
		/// </summary>
		/// <returns>The write.</returns>
        public int EndWrite()
        {
            // Needs SetField or AddField first; with no fields nothing is finalized and 0 is
            // returned.
            if (mFieldCount <= 0)
            {
                return 0;
            }
            // Pads the last record with empty blocks: 3 fields and 7 blocks give remainder 1, two
            // empty blocks and 3 records.
            int remainder = mBlockCount % mFieldCount;
            if (remainder <= 0)
            {
                mRecordCount = mBlockCount / mFieldCount;
            }
            else
            {
                mRecordCount = mBlockCount / mFieldCount + 1;
                for (int i = 0; i < mFieldCount - remainder; i++)
                {
                    if (!WriteAsInt(0))
                    {
                        return 0;
                    }
                }
            }
            // Jumps back to patch the header counts, then restores the end position.
            mLength = mIndex;
            mIndex = 4;
            WriteAsInt(mFieldCount);
            WriteAsInt(mRecordCount);
            mIndex = mLength;
            return mLength;
        }

		/// <summary>
		/// 设置字段个数，仅在没有字段名时才可以设置
		/// </summary>
		/// <returns><c>true</c>, if field was set, <c>false</c> otherwise.</returns>
		/// <param name="_fieldCount">Field count.</param>
        public bool SetField(int _fieldCount)
        {
            // Only for output without names; with names the count grows through AddField.
            if (!mHasFieldName && _fieldCount > 0)
            {
				mFieldCount = _fieldCount;
                return true;
            }
            return false;
        }

		/// <summary>
		/// 添加一个字段
		/// </summary>
		/// <returns><c>true</c>, if using the enter key add field, <c>false</c> otherwise.</returns>
		/// <param name="_field">Field.</param>
        public bool AddField(string _field)
        {
            // Names sit right after the header, so they must all be added before any AddRecord.
            if (mHasFieldName && WriteAsString(_field))
            {
                mFieldCount++;
                return true;
            }
            return false;
        }

		/// <summary>
		/// 添加一个块
		/// </summary>
		/// <returns><c>true</c>, if using the enter key add record, <c>false</c> otherwise.</returns>
		/// <param name="_record">Record.</param>
        public bool AddRecord(string _record)
        {
            if (WriteAsString(_record))
            {
                mBlockCount++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 3-byte big-endian, 0 to 16777215 and never negative; 0x00 0x01 0x00 reads as 256.
        /// </summary>
        private bool ReadAsInt(ref int _length)
        {
            if (mIndex + 3 > mLength)
            {
                return false;
            }
            _length = mBuffer[mIndex] * 65536 + mBuffer[mIndex + 1] * 256 + mBuffer[mIndex + 2];
            mIndex += 3;
            return true;
        }

        private bool WriteAsInt(int _input)
        {
            if (mIndex + 3 > mLength)
            {
                return false;
            }
            // Advances first, then fills the three bytes from the lowest one backwards.
            mIndex += 3;
            mBuffer[mIndex - 1] = (byte)(_input % 256);
            _input /= 256;
            mBuffer[mIndex - 2] = (byte)(_input % 256);
            _input /= 256;
            mBuffer[mIndex - 3] = (byte)_input;
            return true;
        }

        private string ReadAsString()
        {
            int length = 0;
            if (!ReadAsInt(ref length) || mIndex + length > mLength)
            {
                return string.Empty;
            }
			if (length <= 0)
			{
				return string.Empty;
			}

            try
            {
                Buffer.BlockCopy(mBuffer, mIndex, mCharBuffer, 0, length);
            }
            catch
            {
                return string.Empty;
            }
            // Advances by the full byte count even when an odd last byte is not part of the
            // string.
            mIndex += length;
            return new string(mCharBuffer, 0, length / mCharSize);
        }

		private bool WriteAsString(string _str)
        {
            if (string.IsNullOrEmpty(_str))
            {
                return WriteAsInt(0);
            }
            // The prefix counts bytes, not chars: "abc" is stored as 6, taking 9 bytes with its
            // prefix.
            int length = _str.Length * mCharSize;
            // Prefix and text are checked together, so a string that does not fit writes nothing.
            if ((mIndex + length + 3 > mLength) || !WriteAsInt(length))
            {
                return false;
            }
            mIndex += length;
            try
            {
                Buffer.BlockCopy(_str.ToCharArray(), 0, mBuffer, mIndex - length, length);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
