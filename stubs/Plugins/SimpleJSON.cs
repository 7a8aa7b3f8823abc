// Stand-in for the SimpleJSON plug-in: JSONNode over Newtonsoft.Json's JToken (parsing is Newtonsoft's).
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Wrap(JToken.Parse(aJSON));
		}
	}

	/// <summary>A value, object or array of a parsed text; a missing key gives a blank node that equals null (as SimpleJSON's lazy node does).</summary>
	public class JSONNode
	{
		protected readonly JToken mToken;

		protected JSONNode(JToken token)
		{
			mToken = token;
		}

		internal static JSONNode Wrap(JToken token)
		{
			if (token is JArray)
			{
				return new JSONArray((JArray)token);
			}
			return new JSONNode(token);
		}

		bool IsMissing
		{
			get { return mToken == null || mToken.Type == JTokenType.Null; }
		}

		/// <summary>
		/// This indexer is get-only in this stub, unlike SimpleJSON's, which can also be assigned
		/// to add or replace a child.
		/// </summary>
		public JSONNode this[string aKey]
		{
			get
			{
				JObject obj = mToken as JObject;
				return Wrap(obj == null ? null : obj[aKey]);
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				JArray array = mToken as JArray;
				return Wrap(array == null || aIndex < 0 || aIndex >= array.Count ? null : array[aIndex]);
			}
		}

		public string Value
		{
			get
			{
				if (IsMissing)
				{
					return "";
				}
				JValue value = mToken as JValue;
				if (value == null)
				{
					return mToken.ToString(Newtonsoft.Json.Formatting.None);
				}
				return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
			}
		}

		public int AsInt
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0;
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public int Count
		{
			get
			{
				JContainer container = mToken as JContainer;
				return container == null ? 0 : container.Count;
			}
		}

		public IEnumerable<JSONNode> Childs
		{
			get
			{
				if (mToken is JArray)
				{
					foreach (JToken item in (JArray)mToken)
					{
						yield return Wrap(item);
					}
				}
				else if (mToken is JObject)
				{
					foreach (KeyValuePair<string, JToken> pair in (JObject)mToken)
					{
						yield return Wrap(pair.Value);
					}
				}
			}
		}

		/// <summary>The node as JSON text (strings quoted).</summary>
		public override string ToString()
		{
			return IsMissing ? "" : mToken.ToString(Newtonsoft.Json.Formatting.None);
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONNode(new JValue(s));
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsMissing;
			if (b == null)
			{
				return aNull;
			}
			JSONNode other = b as JSONNode;
			if (other != null && !aNull)
			{
				return JToken.DeepEquals(a.mToken, other.mToken);
			}
			return !aNull && b is string && a.Value == (string)b;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return IsMissing ? 0 : mToken.GetHashCode();
		}
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray(JArray array) : base(array)
		{
		}
	}
}
