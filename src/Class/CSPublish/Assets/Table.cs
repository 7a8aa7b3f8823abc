/*
 * Holds a two-dimensional table of strings with optional field names, plus a signal byte and a
 * function id, and converts it to and from bytes. InitTable or QuickSet sets the shape,
 * SetFieldName and AddRecord fill it, Pack serialises it and CreateTable parses bytes into a new
 * Table. Every name and cell is stored as a 3-byte big-endian byte count followed by its UTF-16
 * chars. Pack writes a 13-byte header that begins with a 3-byte length, while CreateTable reads a
 * 10-byte header without it, so Pack's first 3 bytes must be removed before CreateTable parses the
 * result.
 */
using System;
using System.Collections.Generic;

namespace DataFormat
{
	/// <summary>
	/// 数据埋点二进制表格类，可以表示一个没有表头或者有表头的二维表格.
	/// </summary>
	public class Table
	{
		/// <summary>
		/// Defaults to DataSignal.Normal until it is set through Signal or QuickSet.
		/// </summary>
		private DataSignal mSignal = DataSignal.Normal;
		private int mFuncId;
		private bool mHasFieldName;
		private int mFieldCount;
		/// <summary>
		/// Non-null only after InitTable with a header and a positive field count; SetFieldName
		/// checks mHasFieldName so it never indexes a null array.
		/// </summary>
		private string[] mField;
		/// <summary>
		/// AddRecord appends only arrays whose length equals mFieldCount, but the list is exposed
		/// through Value, so Pack checks each row again.
		/// </summary>
		private List<string[]> mValue;

		public Table()
		{
			mValue = new List<string[]>();
		}

		/// <summary>
		/// 信号类型
		/// </summary>
		/// <value>The signal.</value>
		public DataSignal Signal { get { return mSignal; } set { mSignal = value; } }
		/// <summary>
		/// 数据接口类型
		/// </summary>
		/// <value>The func identifier.</value>
		public int FuncId { get { return mFuncId; } set { mFuncId = value; } }
		/// <summary>
		/// 是否有字段名（表头）
		/// </summary>
		/// <value><c>true</c> if this instance has field name; otherwise, <c>false</c>.</value>
		public bool HasFieldName { get { return mHasFieldName; } }
		/// <summary>
		/// 字段个数
		/// </summary>
		/// <value>The field count.</value>
		public int FieldCount { get { return mFieldCount; } }
		/// <summary>
		/// 当前表格记录数
		/// </summary>
		/// <value>The record count.</value>
		public int RecordCount { get { return mValue.Count; } }
		/// <summary>
		/// 字段名
		/// </summary>
		/// <value>The field.</value>
		public string[] Field { get { return mField; } }
		/// <summary>
		/// 表格数据
		/// </summary>
		/// <value>The value.</value>
		public List<string[]> Value { get { return mValue; } }

		/// <summary>
		/// 快速设置 SIGNAL 和 FUNC_ID，字段个数设为 0，没字段名
		/// </summary>
		/// <returns>The set.</returns>
		/// <param name="_signal">Signal.</param>
		/// <param name="_funcId">Func identifier.</param>
		public Table QuickSet(DataSignal _signal , int _funcId)
		{
			mSignal = _signal;
			mFuncId = _funcId;
			// Unlike InitTable, this leaves mField and the existing records untouched.
			mHasFieldName = false;
			mFieldCount = 0;
			// Returns this so the call can be chained.
			return this;
		}

		/// <summary>
		/// 初始化表格对象.
		/// </summary>
		/// <returns><c>true</c>, if table was inited, <c>false</c> otherwise.</returns>
		/// <param name="_fieldCount">Field count.</param>
		/// <param name="_hasFieldName">If set to <c>true</c> has field name.</param>
		public bool InitTable(int _fieldCount , bool _hasFieldName)
        {
            // Negative counts are rejected before any state changes.
            if (_fieldCount < 0)
            {
                return false;
            }
            mFieldCount = _fieldCount;
			// A header needs at least one field, so a zero count always turns the header off.
			if (_fieldCount == 0)
			{
				_hasFieldName = false;
			}
            mHasFieldName = _hasFieldName;
            // Re-initialising discards all earlier records.
            mValue.Clear();
            if (_hasFieldName && _fieldCount > 0)
            {
                mField = new string[_fieldCount];
            }
            else
            {
                mField = null;
            }
            return true;
        }

        /// <summary>
        /// Builds one line per record as "index : cell cell ", for example "0 : a b \n", by
        /// repeated string concatenation.
        /// </summary>
        public override string ToString()
        {
            string res = string.Empty;
            if (mValue != null)
            {
                for (int i = 0; i < mValue.Count; i++)
                {
                    res += i.ToString() + " : ";
                    for (int j = 0; j < mFieldCount; j++)
                    {
                        res += mValue[i][j] + " ";
                    }
                    res += "\n";
                }
            }
            return res;
        }

        /// <summary>
        /// 设置字段名.
        /// </summary>
        /// <returns><c>true</c>, if field name was set, <c>false</c> otherwise.</returns>
        /// <param name="_idx">Index.</param>
        /// <param name="_fieldName">Field name.</param>
        public bool SetFieldName(int _idx , string _fieldName)
        {
            // Also fails when the table has no header, in which case mField may be null.
            if (mHasFieldName && _idx >= 0 && _idx < mFieldCount)
            {
                mField[_idx] = _fieldName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加一条记录.
        /// </summary>
        /// <returns><c>true</c>, if using the enter key add record, <c>false</c> otherwise.</returns>
        /// <param name="_record">record.</param>
        public bool AddRecord(params string[] _record)
        {
            // The array itself is stored rather than copied, so later changes the caller makes to
            // it show in the table.
            if (_record == null || _record.Length != mFieldCount)
            {
                return false;
            }
            mValue.Add(_record);
            return true;
        }

		/// <summary>
		/// 从二进制中恢复一个表格.
		/// </summary>
		/// <returns>The table.</returns>
		/// <param name="_bytes">Bytes.</param>
		public static Table CreateTable(byte[] _bytes)
        {
            // Input shorter than the 10-byte header yields null rather than an empty table.
            if (_bytes == null || _bytes.Length < 10)
            {
                return null;
            }
            // Counts are 24-bit big-endian, so the bytes 00 01 02 give 258.
            int fieldCount = _bytes[4] * 65536 + _bytes[5] * 256 + _bytes[6];
            bool hasFieldName = _bytes[3] == 0 ? false : true;
            int recordCount = _bytes[7] * 65536 + _bytes[8] * 256 + _bytes[9];
            // 每个字段名和每个单元格至少占 3 个字节的长度头
            if (fieldCount > 0 && (hasFieldName || recordCount > 0) && fieldCount > (_bytes.Length - 10) / 3)
            {
                return null;
            }
            Table tab = new Table();
            tab.Signal = (DataSignal)_bytes[0];
            // The function id is big-endian: bytes 01 02 give 258.
            tab.FuncId = _bytes[1] * 256 + _bytes[2];
            tab.InitTable(fieldCount, hasFieldName);
			// A zero field count returns an empty table even if the header claims records.
			if (tab.FieldCount <= 0)
			{
				return tab;
			}

            // sizeof(char) is 2, so string bytes are read as UTF-16 code units in the machine's
            // byte order.
            int charSize = sizeof(char);
            int index = 10;
            int length = 0;
            int byteLength = _bytes.Length;
            if (tab.HasFieldName)
            {
                for (int i = 0; i < tab.FieldCount; i++)
				{
					// From here on, truncated or malformed data stops parsing and returns the
					// table filled so far instead of null.
					if (index + 3 > byteLength)
					{
						return tab;
					}
					length = _bytes[index] * 65536 + _bytes[index + 1] * 256 + _bytes[index + 2];
					index += 3;
					// A length of 0 is an empty name; a length of 1 cannot hold a char and ends
					// parsing.
					if (length < charSize)
					{
						if (length == 0)
						{
							tab.SetFieldName(i , string.Empty);
						}
						else
						{
							return tab;
						}
					}
					else
					{
						// The byte count must fit in what remains after its own 3-byte prefix.
						if (length > byteLength - index)
						{
							return tab;
						}
	                    // An odd length such as 5 gives 2 chars: 4 bytes are copied, but index
	                    // still advances by all 5.
	                    char[] buff = new char[length / charSize];
	                    try
	                    {
	                        Buffer.BlockCopy(_bytes, index, buff, 0 , (length / charSize) * charSize);
	                    }
	                    catch
	                    {
	                        return tab;
	                    }
	                    index += length;
	                    tab.SetFieldName(i , new string(buff , 0 , length / charSize));
					}
                }
            }

            // The header's recordCount drives this loop, so RecordCount afterwards can be lower if
            // the data runs out.
            for (int i = 0; i < recordCount ; i++)
            {
                string[] item = new string[tab.FieldCount];

                for (int j = 0; j < tab.FieldCount; j++)
                {
					// A record cut short is dropped, since a row is added only after all its cells
					// are read.
					if (index + 3 > byteLength)
					{
						return tab;
					}
					length = _bytes[index] * 65536 + _bytes[index + 1] * 256 + _bytes[index + 2];
					index += 3;
					if (length < charSize)
					{
						if (length == 0)
						{
							item[j] = string.Empty;
						}
						else
						{
							return tab;
						}
					}
					else
					{
						if (length > byteLength - index)
						{
							return tab;
						}
	                    char[] buff = new char[length / charSize];
						try
						{
		                    Buffer.BlockCopy(_bytes, index, buff, 0 , (length / charSize) * charSize);
						}
						catch
	                    {
	                        return tab;
	                    }
	                    index += length;
	                    item[j] = new string(buff , 0 , length / charSize);
					}
                }
                // item always has FieldCount entries, so this add succeeds.
                tab.AddRecord(item);
            }
            return tab;
        }

		/// <summary>
		/// 打包表格为二进制.
		/// </summary>
		/// <returns>The pack.</returns>
		public byte[] Pack()
        {
            if (mFieldCount < 0)
            {
                return null;
            }
		
            // records counts only the rows actually written; index sums the bytes of every entry
            // after the header.
            int records = 0;
            int index = 0;
            int length = 0;
            int charSize = sizeof(char);
            byte[] buffer = null;
            List<byte[]> bufferList = new List<byte[]>();
            // With no fields, only the 13-byte header is produced and the record count is written
            // as 0.
            if (mFieldCount > 0)
            {
                if (mHasFieldName)
                {
                    for (int i = 0; i < mFieldCount; i++)
                    {
                        // Null and empty names both become three zero bytes, which CreateTable
                        // reads back as empty strings.
                        if (string.IsNullOrEmpty(Field[i]))
                        {
                            buffer = new byte[3];
                            index += 3;
                        }
                        else
                        {
                            // Each entry is a 3-byte big-endian byte count followed by the chars;
                            // "ab" becomes 00 00 04 and then 4 bytes.
                            length = Field[i].Length * charSize;
                            buffer = new byte[3 + length];
                            index += 3 + length;
                            try
                            {
                                Buffer.BlockCopy(Field[i].ToCharArray(), 0, buffer, 3, length);
                            }
                            catch
                            {
                                return null;
                            }
                            // Only the low 24 bits of the length are stored, so a length must stay
                            // below 16,777,216 to read back correctly.
                            buffer[2] = (byte)(length % 256);
                            length /= 256;
                            buffer[1] = (byte)(length % 256);
                            length /= 256;
                            buffer[0] = (byte)length;
                        }
                        bufferList.Add(buffer);
                    }
                }

                for (int i = 0; i < mValue.Count; i++)
                {
                    string[] record = mValue[i];
                    // Rows of the wrong length are skipped and left out of the written record
                    // count.
                    if (record == null || record.Length != mFieldCount)
                    {
                        continue;
                    }
                    records += 1;
                    for (int j = 0; j < mFieldCount; j++)
                    {
                        if (string.IsNullOrEmpty(record[j]))
                        {
                            buffer = new byte[3];
                            index += 3;
                        }
                        else
                        {
                            length = record[j].Length * charSize;
                            buffer = new byte[3 + length];
                            index += 3 + length;
                            try
                            {
                                Buffer.BlockCopy(record[j].ToCharArray(), 0, buffer, 3, length);
                            }
                            catch
                            {
                                return null;
                            }
                            buffer[2] = (byte)(length % 256);
                            length /= 256;
                            buffer[1] = (byte)(length % 256);
                            length /= 256;
                            buffer[0] = (byte)length;
                        }
                        bufferList.Add(buffer);
                    }
                }
            }
            // The buffer holds 13 header bytes followed by all entries, field names first and then
            // each record's cells in order.
            buffer = new byte[13 + index];
            int temp = 13;
            for (int i = 0; i < bufferList.Count; i++)
            {
                byte[] item = bufferList[i];
                if (item == null || item.Length + temp > 13 + index)
                {
                    continue;
                }
                try
                {
                    Buffer.BlockCopy(item , 0 , buffer , temp , item.Length);
                }
                catch
                {
                    return null;
                }
                temp += item.Length;
            }
            // The leading length counts every byte after its own 3: one field with no names and
            // one record "ab" give 7 entry bytes, a 20-byte buffer and a stored length of 17.
            index += 10;
            buffer[2] = (byte)(index % 256);
            index /= 256;
            buffer[1] = (byte)(index % 256);
            index /= 256;
            buffer[0] = (byte)index;
            // Bytes 3 to 12 follow the layout CreateTable expects at bytes 0 to 9.
            buffer[3] = (byte)mSignal;
            buffer[4] = (byte)(mFuncId / 256);
            buffer[5] = (byte)(mFuncId % 256);
            buffer[6] = (byte)(mHasFieldName ? 1 : 0);
            int fieldCount = mFieldCount;
            buffer[9] = (byte)(fieldCount % 256);
            fieldCount /= 256;
            buffer[8] = (byte)(fieldCount % 256);
            fieldCount /= 256;
            buffer[7] = (byte)fieldCount;
            // The stored record count is the number of rows written, which can differ from
            // mValue.Count.
            buffer[12] = (byte)(records % 256);
            records /= 256;
            buffer[11] = (byte)(records % 256);
            records /= 256;
            buffer[10] = (byte)records;
            return buffer;
        }
    }
}
