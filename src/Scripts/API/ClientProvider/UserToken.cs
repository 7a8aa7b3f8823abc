/*
 * Tracks a byte offset, a length and two flags; the offset can only be advanced through
 * OffsetBytes or zeroed, while Reset restores the starting state.
 */
using UnityEngine;

namespace ClientProvider{
	public class UserToken{
		private int mOffset;
		private int mLength;
		private bool mIsReturnRequired;
		private bool mIsHead = true;

		public UserToken(){
			
		}

		public bool IsHead{
			get{ return this.mIsHead;}
			set{ this.mIsHead = value;}
		}

		public int Offset{
			get{ return this.mOffset;}
		}

		public int Length{
			get{ return this.mLength;}
			set{ this.mLength = value;}
		}

		public bool IsReturnRequired{
			get{ return this.mIsReturnRequired;}
			set{ this.mIsReturnRequired = value;}
		}

		/// <summary>
		/// Leaves IsReturnRequired as it was.
		/// </summary>
		public void Reset(){
			this.mIsHead = true;
			this.mOffset = 0;
			this.mLength = 0;
		}

		public void ResetOffset(){
			this.mOffset = 0;
		}

		/// <summary>
		/// Adds the count as given, so a negative count moves the offset back.
		/// </summary>
		public void OffsetBytes(int _count){
			this.mOffset += _count;
		}
	}
}
