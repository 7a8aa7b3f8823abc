// Stand-in for the game server's logic: the reply rows per FuncId, read from a plain data file (replies.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace GameServer
{
	/// <summary>
	/// FuncId → reply. Data file (JSON, // comments allowed):
	/// <code>
	/// {
	///   "vars": { "id": "10001", "ver1": "0" },                 // values for {name} placeholders
	///   "default": { "columns": 16, "fill": "0", "rows": [ [] ] }, // reply of FuncIds not listed
	///   "80": { "name": "GetServerInfo", "rows": [ ["3", "{ver1}", "{ver2}", "{ver3}", "", "0"] ] },
	///   "2":  { "name": "InitSystem", "columns": 102, "fill": "0", "rows": [ { "0": "{now}", "1": "{nick}" } ] },
	///   "40": { "name": "CheckMaintenance", "columns": 1, "rows": [] },
	///   "12": { "name": "GetTutorialInfo", "noReply": true },
	///   "97": { "name": "TakeUpgradeBenifit", "rows": [ ["0"] ],
	///           "match": { "cell": 1, "cases": { "2": { "rows": [ ["1", "7", "{coins}", "0"] ] } } } }
	/// }
	/// </code>
	/// A row is an array of cells or an object "column index" → cell (keys starting with "_" are notes). "columns" fixes the width (rows are padded with "fill",
	/// default ""); without it the width is that of the widest row. "signal" (DataSignal number) defaults to 5 (Normal).
	/// "match" picks another entry by the value of one request cell (e.g. the type argument), or of a text with placeholders
	/// ("cell": "{last:90:4}"); a case ">N" takes a number above N; a case may be a text with placeholders too; a case may match
	/// again; the entry's own rows are the fallback.
	/// Fields starting with "_" are notes and ignored.
	/// Placeholders: {now} (yyyy-MM-dd HH:mm:ss), {unix} (seconds since 1970), {today} (unix time of today 00:00 local),
	/// {req:N} (cell N of the request), {last:F:N} (cell N of the last request with FuncId F, empty before one came),
	/// {name} (a var; its value may hold placeholders too). A cell "=a+b" is the sum of its parts, once filled.
	/// </summary>
	internal class ReplyBook
	{
		internal class Entry
		{
			public string Name;
			public int Signal = 5;
			public int Columns = -1;
			public string Fill = string.Empty;
			public List<string[]> Rows = new List<string[]>();
			public bool NoReply;
			public Func<string[], string[][]> Handler;
			public string MatchOn;
			public Dictionary<string, Entry> Cases;
		}

		private static readonly Regex mPlaceholder = new Regex(@"\{([A-Za-z_][A-Za-z0-9_]*)(?::(\d+))?(?::(\d+))?\}");
		private readonly object mSyncRoot = new object();
		private readonly Dictionary<int, Entry> mEntries = new Dictionary<int, Entry>();
		private readonly Dictionary<string, string> mVars = new Dictionary<string, string>();
		private readonly Dictionary<int, string[]> mLast = new Dictionary<int, string[]>();
		private Entry mDefault;

		public ReplyBook()
		{
			mDefault = new Entry();
			mDefault.Columns = 1;
			mDefault.Rows.Add(new string[] { "0" });
			mVars["ver1"] = "0";
			mVars["ver2"] = "0";
			mVars["ver3"] = "0";
		}

		public int Count
		{
			get
			{
				lock (mSyncRoot)
				{
					return mEntries.Count;
				}
			}
		}

		public string NameOf(int funcId)
		{
			lock (mSyncRoot)
			{
				Entry e;
				if (mEntries.TryGetValue(funcId, out e) && !string.IsNullOrEmpty(e.Name))
				{
					return e.Name;
				}
			}
			return FuncNames.Get(funcId);
		}

		public void SetVar(string name, string value)
		{
			lock (mSyncRoot)
			{
				mVars[name] = value ?? string.Empty;
			}
		}

		public string GetVar(string name)
		{
			lock (mSyncRoot)
			{
				string v;
				return mVars.TryGetValue(name, out v) ? v : null;
			}
		}

		public void Set(int funcId, string[][] rows, int signal, int columns)
		{
			Entry e = NewEntry(funcId);
			e.Signal = signal;
			e.Columns = columns;
			if (rows != null)
			{
				foreach (string[] r in rows)
				{
					e.Rows.Add(r ?? new string[0]);
				}
			}
			Put(funcId, e);
		}

		public void SetHandler(int funcId, Func<string[], string[][]> handler)
		{
			Entry e = NewEntry(funcId);
			e.Handler = handler;
			Put(funcId, e);
		}

		public void SetNoReply(int funcId)
		{
			Entry e = NewEntry(funcId);
			e.NoReply = true;
			Put(funcId, e);
		}

		public void Remove(int funcId)
		{
			lock (mSyncRoot)
			{
				mEntries.Remove(funcId);
			}
		}

		// keeps the name the data file gave the FuncId
		private Entry NewEntry(int funcId)
		{
			Entry e = new Entry();
			lock (mSyncRoot)
			{
				Entry old;
				if (mEntries.TryGetValue(funcId, out old))
				{
					e.Name = old.Name;
				}
			}
			return e;
		}

		private void Put(int funcId, Entry e)
		{
			lock (mSyncRoot)
			{
				mEntries[funcId] = e;
			}
		}

		/// <summary>The rows to send for a request (placeholders filled, each row as wide as the reply); null = send nothing.</summary>
		public string[][] Build(int funcId, string[] request, out int signal, out int columns)
		{
			Entry e;
			lock (mSyncRoot)
			{
				if (!mEntries.TryGetValue(funcId, out e))
				{
					e = mDefault;
				}
				mLast[funcId] = request;
			}
			return Build(e, request, out signal, out columns);
		}

		public string[][] BuildDefault(string[] request, out int signal, out int columns)
		{
			return Build(mDefault, request, out signal, out columns);
		}

		private string[][] Build(Entry e, string[] request, out int signal, out int columns)
		{
			Entry chosen;
			while (e.MatchOn != null && (chosen = Case(e, Fill(e.MatchOn, request), request)) != null)
			{
				e = chosen;
			}
			signal = e.Signal;
			columns = 0;
			if (e.NoReply)
			{
				return null;
			}
			IList<string[]> source = e.Rows;
			if (e.Handler != null)
			{
				string[][] made = e.Handler(request);
				if (made == null)
				{
					return null;
				}
				source = made;
			}
			columns = e.Columns;
			if (columns < 0)
			{
				columns = 1;
				foreach (string[] r in source)
				{
					columns = Math.Max(columns, r == null ? 0 : r.Length);
				}
			}
			string[][] rows = new string[source.Count][];
			for (int i = 0; i < source.Count; i++)
			{
				string[] row = new string[columns];
				for (int j = 0; j < columns; j++)
				{
					string[] from = source[i] ?? new string[0];
					string cell = (j < from.Length && from[j] != null) ? from[j] : e.Fill;
					row[j] = Fill(cell, request);
					if (cell.StartsWith("=", StringComparison.Ordinal))
					{
						long sum = 0;
						foreach (string part in row[j].Substring(1).Split('+'))
						{
							sum += long.Parse(part, CultureInfo.InvariantCulture);
						}
						row[j] = sum.ToString(CultureInfo.InvariantCulture);
					}
				}
				rows[i] = row;
			}
			return rows;
		}

		// the case of that value, else the first ">N" case whose N the value (a number) is above, or whose placeholders give it
		private Entry Case(Entry e, string value, string[] request)
		{
			Entry chosen;
			if (e.Cases.TryGetValue(value, out chosen))
			{
				return chosen;
			}
			long n, bound;
			foreach (KeyValuePair<string, Entry> c in e.Cases)
			{
				if (c.Key.IndexOf('{') >= 0 && Fill(c.Key, request) == value)
				{
					return c.Value;
				}
				if (c.Key.StartsWith(">", StringComparison.Ordinal) && long.TryParse(value, out n)
					&& long.TryParse(c.Key.Substring(1), out bound) && n > bound)
				{
					return c.Value;
				}
			}
			return null;
		}

		private string Fill(string cell, string[] request)
		{
			if (cell.IndexOf('{') < 0)
			{
				return cell;
			}
			return mPlaceholder.Replace(cell, m =>
			{
				string name = m.Groups[1].Value;
				DateTime now = DateTime.Now;
				switch (name)
				{
					case "now":
						return now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					case "unix":
						return DateTimeOffset.Now.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
					case "today":
						return new DateTimeOffset(now.Date).ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
					case "req":
						int idx = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
						return (request != null && idx < request.Length) ? request[idx] : string.Empty;
					case "last" when m.Groups[3].Success:
						string[] last;
						lock (mSyncRoot)
						{
							mLast.TryGetValue(int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), out last);
						}
						idx = int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
						return (last != null && idx < last.Length) ? last[idx] : string.Empty;
				}
				string v = GetVar(name);
				return v == null ? m.Value : Fill(v, request);
			});
		}

		#region data file
		public void Load(string path)
		{
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.CommentHandling = JsonCommentHandling.Skip;
			options.AllowTrailingCommas = true;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8), options))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					if (p.Name == "vars")
					{
						foreach (JsonProperty v in p.Value.EnumerateObject())
						{
							SetVar(v.Name, Text(v.Value));
						}
						continue;
					}
					if (p.Name == "default")
					{
						Entry d = ReadEntry(p.Value, path, p.Name);
						lock (mSyncRoot)
						{
							mDefault = d;
						}
						continue;
					}
					int funcId;
					if (!int.TryParse(p.Name, NumberStyles.Integer, CultureInfo.InvariantCulture, out funcId))
					{
						throw new FormatException(path + ": \"" + p.Name + "\" is neither a FuncId nor vars/default");
					}
					Put(funcId, ReadEntry(p.Value, path, p.Name));
				}
			}
		}

		private static Entry ReadEntry(JsonElement el, string path, string key)
		{
			Entry e = new Entry();
			foreach (JsonProperty p in el.EnumerateObject())
			{
				switch (p.Name)
				{
					case "name":
						e.Name = p.Value.GetString();
						break;
					case "signal":
						e.Signal = p.Value.GetInt32();
						break;
					case "columns":
						e.Columns = p.Value.GetInt32();
						break;
					case "fill":
						e.Fill = Text(p.Value);
						break;
					case "noReply":
						e.NoReply = p.Value.GetBoolean();
						break;
					case "rows":
						foreach (JsonElement row in p.Value.EnumerateArray())
						{
							e.Rows.Add(ReadRow(row, path, key));
						}
						break;
					case "match":
						e.Cases = new Dictionary<string, Entry>();
						foreach (JsonProperty m in p.Value.EnumerateObject())
						{
							if (m.Name == "cell")
							{
								e.MatchOn = m.Value.ValueKind == JsonValueKind.String ? m.Value.GetString() : "{req:" + m.Value.GetInt32() + "}";
							}
							else if (m.Name == "cases")
							{
								foreach (JsonProperty c in m.Value.EnumerateObject())
								{
									Entry sub = ReadEntry(c.Value, path, key + "/" + c.Name);
									sub.Name = e.Name;
									e.Cases[c.Name] = sub;
								}
							}
							else if (!m.Name.StartsWith("_", StringComparison.Ordinal))
							{
								throw new FormatException(path + ": " + key + ": match wants \"cell\" and \"cases\", not \"" + m.Name + "\"");
							}
						}
						break;
					default:
						if (!p.Name.StartsWith("_", StringComparison.Ordinal))
						{
							throw new FormatException(path + ": " + key + ": unknown field \"" + p.Name + "\"");
						}
						break;
				}
			}
			return e;
		}

		private static string[] ReadRow(JsonElement row, string path, string key)
		{
			if (row.ValueKind == JsonValueKind.Array)
			{
				List<string> cells = new List<string>();
				foreach (JsonElement c in row.EnumerateArray())
				{
					cells.Add(Text(c));
				}
				return cells.ToArray();
			}
			if (row.ValueKind == JsonValueKind.Object)
			{
				SortedDictionary<int, string> cells = new SortedDictionary<int, string>();
				int width = 0;
				foreach (JsonProperty c in row.EnumerateObject())
				{
					if (c.Name.StartsWith("_", StringComparison.Ordinal))
					{
						continue;
					}
					int idx;
					if (!int.TryParse(c.Name, NumberStyles.Integer, CultureInfo.InvariantCulture, out idx) || idx < 0)
					{
						throw new FormatException(path + ": " + key + ": \"" + c.Name + "\" is not a column index");
					}
					cells[idx] = Text(c.Value);
					width = Math.Max(width, idx + 1);
				}
				string[] result = new string[width];
				foreach (KeyValuePair<int, string> kv in cells)
				{
					result[kv.Key] = kv.Value;
				}
				return result;
			}
			throw new FormatException(path + ": " + key + ": a row must be an array or an object");
		}

		private static string Text(JsonElement v)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.String:
					return v.GetString();
				case JsonValueKind.Null:
					return null;
				default:
					return v.GetRawText();
			}
		}
		#endregion
	}
}
