/*
 * Composite dictionary keys of two or three comparable values, with equality comparers that
 * compare each component by Equals and combine the component hashes by XOR. The key classes do not
 * override Equals or GetHashCode themselves, so a dictionary holding them must be built with the
 * matching comparer to find entries by value.
 */
using System;
using System.Collections.Generic;

namespace MobileClient
{
	public class ComplexKey2<T1,T2> where T1 : IComparable where T2 : IComparable {
        	
		private T1 m_key1;	
		private T2 m_key2;
	
		public ComplexKey2(T1 param1, T2 param2) {

			m_key1 = param1;
			m_key2 = param2;
		}
	
		/// <summary>
		/// The setters change a key in place, and that changes its hash. If the key is already
		/// stored in a dictionary, lookups for it then miss.
		/// </summary>
		public T1 Key1 {
            get { return m_key1;}
            set { this.m_key1 = value;}
		}
	
		public T2 Key2 {
            get { return m_key2;}
            set { this.m_key2 = value;}
		}
	}

	public class ComplexKeyComparer2<TKey1, TKey2> : IEqualityComparer<ComplexKey2<TKey1, TKey2>> where TKey1 : IComparable where TKey2 : IComparable {

		public bool Equals(ComplexKey2<TKey1, TKey2> x, ComplexKey2<TKey1, TKey2> y) {
			return x.Key1.Equals(y.Key1) && x.Key2.Equals(y.Key2);
		}

		public int GetHashCode(ComplexKey2<TKey1, TKey2> obj) {
			// With XOR, swapped components collide: ints (3,5) and (5,3) both hash to 6. Equals
			// still tells them apart.
			return obj.Key1.GetHashCode() ^ obj.Key2.GetHashCode();
		}
	}

	public class ComplexKey3<T1,T2,T3> where T1 : IComparable where T2 : IComparable where T3 : IComparable{

		private T1 m_key1;	
		private T2 m_key2;
        private T3 m_key3;
	
		public ComplexKey3(T1 param1, T2 param2, T3 param3) {

			m_key1 = param1;
			m_key2 = param2;
			m_key3 = param3;
		}
	
		public T1 Key1 {
			get { return m_key1;}
			set { this.m_key1 = value;}
		}
	
		public T2 Key2 {
			get { return m_key2;}
			set { this.m_key2 = value;}
		}

		public T3 Key3 {
			get { return m_key3;}
			set { this.m_key3 = value;}
		}
	}

	public class ComplexKeyComparer3<TKey1, TKey2, TKey3> : IEqualityComparer<ComplexKey3<TKey1, TKey2, TKey3>> where TKey1 : IComparable where TKey2 : IComparable where TKey3 : IComparable {

		public bool Equals(ComplexKey3<TKey1, TKey2, TKey3> x, ComplexKey3<TKey1, TKey2, TKey3> y) {
			return x.Key1.Equals(y.Key1) && x.Key2.Equals(y.Key2) && x.Key3.Equals(y.Key3);
		}

		public int GetHashCode(ComplexKey3<TKey1, TKey2, TKey3> obj) {
			return obj.Key1.GetHashCode() ^ obj.Key2.GetHashCode() ^ obj.Key3.GetHashCode();
		}
	}
}
