// Stand-in for the game server: the NetGate and router ports of ClientAssistant's wire protocol, answering each request from the reply book.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using DataFormat;

namespace GameServer
{
	/// <summary>
	/// One frame received from a client (and the rows sent back for it, if any).
	/// </summary>
	public class Request
	{
		public int FuncId { get; internal set; }
		/// <summary>The ClientAssistant method name of the FuncId, as the reply book names it.</summary>
		public string Name { get; internal set; }
		/// <summary>DataSignal as a number: 1 HeartBeat, 5 Normal (no reply), 6 NormalWithReturn.</summary>
		public int Signal { get; internal set; }
		/// <summary>The request's cells (method arguments in order).</summary>
		public string[] Cells { get; internal set; }
		/// <summary>The rows sent back; null when nothing (or a HeartAck) was sent.</summary>
		public string[][] Reply { get; internal set; }
		public DateTime Time { get; internal set; }

		public override string ToString()
		{
			return FuncId + " " + Name + " [" + string.Join("|", Cells ?? new string[0]) + "]";
		}
	}

	/// <summary>
	/// The game server stand-in. Start(gatePort) listens on loopback: the gate port hands out the router address,
	/// the router port runs the handshake and then answers every NormalWithReturn request with a frame of the same FuncId
	/// (rows from the reply book) and every heartbeat with a HeartAck.
	/// </summary>
	public class Server : IDisposable
	{
		// ClientAssistant's own handshake constants (src/ClientAssistant.cs: mStrKey, mStrIV, mSecretor, mQuestionIntLength, mAnswerBytesLength)
		private const string mStrKey = "PLACEHOLDER_KEY";
		private const string mStrIV = "PLACEHOLDER_IV";
		private const long mSecretor = 0;
		private const int mQuestionIntLength = 20;
		private const int mAnswerBytesLength = 25;
		private const int mMaxPackageLength = 1024 * 1024;

		public const int DefaultGatePort = 30000;

		private readonly byte[] mKey;
		private readonly byte[] mIV;
		private readonly ReplyBook mBook = new ReplyBook();
		private readonly object mSyncRoot = new object();
		private readonly List<Request> mRequests = new List<Request>();
		private readonly List<Connection> mConnections = new List<Connection>();
		private TcpListener mGate;
		private TcpListener mRouter;
		private volatile bool mRunning;
		private TextWriter mLog = Console.Out;

		/// <summary>Raised (on the connection's thread) after each received frame has been answered.</summary>
		public event Action<Request> RequestReceived;

		/// <summary>A server with the replies of the data file shipped beside it (replies.json), if it is there.</summary>
		public Server() : this(DefaultDataFile)
		{
		}

		/// <summary>A server with the replies of the given data file (null or a missing file: no replies, every request gets the default reply).</summary>
		public Server(string dataFile)
		{
			mKey = Encoding.ASCII.GetBytes(mStrKey.PadRight(8, '0').Substring(0, 8));
			mIV = Encoding.ASCII.GetBytes(mStrIV.PadRight(8, '9').Substring(0, 8));
			if (!string.IsNullOrEmpty(dataFile) && File.Exists(dataFile))
			{
				mBook.Load(dataFile);
			}
		}

		/// <summary>replies.json beside the GameServer assembly.</summary>
		public static string DefaultDataFile
		{
			get
			{
				string dir = Path.GetDirectoryName(typeof(Server).Assembly.Location);
				if (string.IsNullOrEmpty(dir))
				{
					dir = AppContext.BaseDirectory;
				}
				return Path.Combine(dir, "replies.json");
			}
		}

		public int GatePort { get; private set; }
		public int RouterPort { get; private set; }
		public bool IsRunning { get { return mRunning; } }

		/// <summary>Where request/reply lines go (Console.Out by default; null = silent).</summary>
		public TextWriter Log { get { return mLog; } set { mLog = value; } }

		/// <summary>Requests received so far (a copy).</summary>
		public IReadOnlyList<Request> Requests
		{
			get
			{
				lock (mSyncRoot)
				{
					return mRequests.ToArray();
				}
			}
		}

		public void ClearRequests()
		{
			lock (mSyncRoot)
			{
				mRequests.Clear();
			}
		}

		/// <summary>
		/// Listens on 127.0.0.1: gatePort (0 = any free port) and routerPort (-1 = gatePort + 1, or any free port when gatePort is 0).
		/// The bound ports are in GatePort and RouterPort.
		/// </summary>
		public void Start(int gatePort = DefaultGatePort, int routerPort = -1)
		{
			if (mRunning)
			{
				throw new InvalidOperationException("The server is already running.");
			}
			if (routerPort < 0)
			{
				routerPort = (gatePort == 0 ? 0 : gatePort + 1);
			}
			mRouter = new TcpListener(IPAddress.Loopback, routerPort);
			mRouter.Start();
			try
			{
				mGate = new TcpListener(IPAddress.Loopback, gatePort);
				mGate.Start();
			}
			catch
			{
				mRouter.Stop();
				mRouter = null;
				throw;
			}
			GatePort = ((IPEndPoint)mGate.LocalEndpoint).Port;
			RouterPort = ((IPEndPoint)mRouter.LocalEndpoint).Port;
			mRunning = true;
			StartThread("Gate", () => AcceptLoop(mGate, SendRouter));
			StartThread("Router", () => AcceptLoop(mRouter, Take));
			WriteLog("listening: gate 127.0.0.1:" + GatePort + ", router 127.0.0.1:" + RouterPort + ", " + mBook.Count + " replies");
		}

		/// <summary>Closes the ports and every client connection.</summary>
		public void Stop()
		{
			if (!mRunning)
			{
				return;
			}
			mRunning = false;
			try { mGate.Stop(); } catch { }
			try { mRouter.Stop(); } catch { }
			Connection[] conns;
			lock (mSyncRoot)
			{
				conns = mConnections.ToArray();
				mConnections.Clear();
			}
			foreach (Connection c in conns)
			{
				c.Close();
			}
			WriteLog("stopped");
		}

		public void Dispose()
		{
			Stop();
		}

		#region replies
		/// <summary>Sets the reply rows for a FuncId (signal Normal, width = the widest row). Cells may hold placeholders ({now}, {req:N}, {id}, ...).</summary>
		public void SetReply(int funcId, params string[][] rows)
		{
			mBook.Set(funcId, rows, (int)DataSignal.Normal, -1);
		}

		/// <summary>Sets the reply for a FuncId with an explicit signal (DataSignal as a number) and column count (-1 = the widest row).</summary>
		public void SetReply(int funcId, int signal, int columns, params string[][] rows)
		{
			mBook.Set(funcId, rows, signal, columns);
		}

		/// <summary>Computes the reply rows from the request's cells at each request.</summary>
		public void SetReplyHandler(int funcId, Func<string[], string[][]> handler)
		{
			mBook.SetHandler(funcId, handler);
		}

		/// <summary>Sends nothing back for this FuncId (the client's send queue then stalls, as with a dead server).</summary>
		public void SetNoReply(int funcId)
		{
			mBook.SetNoReply(funcId);
		}

		/// <summary>Forgets the reply of a FuncId (it then gets the default reply).</summary>
		public void RemoveReply(int funcId)
		{
			mBook.Remove(funcId);
		}

		/// <summary>Reads a data file; its entries replace those of the same FuncId.</summary>
		public void LoadReplies(string dataFile)
		{
			mBook.Load(dataFile);
		}

		/// <summary>Sets a variable used by {name} placeholders in the reply cells (id, nick, ver1, ver2, ver3, ...).</summary>
		public void SetVar(string name, string value)
		{
			mBook.SetVar(name, value);
		}

		public string GetVar(string name)
		{
			return mBook.GetVar(name);
		}

		/// <summary>The version the GetServerInfo/GetVersionInfo gates report ("a.b.c", the client's CSLoading FirstVer.SecondVer.ThirdVer).</summary>
		public void SetVersion(string version)
		{
			string[] parts = (version ?? string.Empty).Split('.');
			for (int i = 0; i < 3; i++)
			{
				mBook.SetVar("ver" + (i + 1), i < parts.Length && parts[i].Length > 0 ? parts[i].Trim() : "0");
			}
		}

		/// <summary>The reply rows the book gives now for a FuncId and request cells (null = no reply).</summary>
		public string[][] PeekReply(int funcId, params string[] requestCells)
		{
			int signal, columns;
			return mBook.Build(funcId, requestCells ?? new string[0], out signal, out columns);
		}

		/// <summary>Sends an unsolicited frame (signal Normal) to every connected client.</summary>
		public void Push(int funcId, params string[][] rows)
		{
			int columns = 0;
			foreach (string[] r in rows)
			{
				columns = Math.Max(columns, r == null ? 0 : r.Length);
			}
			byte[] frame = BuildFrame(funcId, (int)DataSignal.Normal, columns, rows);
			Connection[] conns;
			lock (mSyncRoot)
			{
				conns = mConnections.ToArray();
			}
			foreach (Connection c in conns)
			{
				if (c.Ready)
				{
					c.Send(frame);
				}
			}
			WriteLog("=> " + Describe(funcId, rows) + " (push to " + conns.Length + ")");
		}

		/// <summary>Waits until a request of this FuncId arrives (also one already received since the last ClearRequests); null on timeout.</summary>
		public Request WaitForRequest(int funcId, int timeoutMs = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (true)
			{
				lock (mSyncRoot)
				{
					Request found = mRequests.Find(r => r.FuncId == funcId);
					if (found != null)
					{
						return found;
					}
					int left = (int)(end - DateTime.Now).TotalMilliseconds;
					if (left <= 0)
					{
						return null;
					}
					Monitor.Wait(mSyncRoot, left);
				}
			}
		}
		#endregion

		#region gate
		// the gate's and the router's listeners: each socket taken as it comes, until the server stops
		private void AcceptLoop(TcpListener listener, Action<Socket> take)
		{
			while (mRunning)
			{
				Socket s;
				try
				{
					s = listener.AcceptSocket();
				}
				catch
				{
					break;
				}
				take(s);
			}
		}

		private void SendRouter(Socket s)
		{
			try
			{
				// 8 bytes: the router's IPv4 octets, then its port as a little-endian int32, xor ClientAssistant's mSecretor
				IPEndPoint local = (IPEndPoint)s.LocalEndPoint;
				byte[] ip = local.Address.MapToIPv4().GetAddressBytes();
				byte[] info = new byte[8];
				Buffer.BlockCopy(ip, 0, info, 0, 4);
				Buffer.BlockCopy(BitConverter.GetBytes(RouterPort), 0, info, 4, 4);
				info = BitConverter.GetBytes(BitConverter.ToInt64(info, 0) ^ mSecretor);
				s.Send(info);
				s.Shutdown(SocketShutdown.Send);
				WriteLog("gate: sent router " + local.Address.MapToIPv4() + ":" + RouterPort + " to " + s.RemoteEndPoint);
			}
			catch (Exception e)
			{
				WriteLog("gate: " + e.Message);
			}
			finally
			{
				// the client closes its side as soon as it has the 8 bytes; a timer closes ours later (a sleeping pool thread
				// would hold up the thread pool, where the client's socket completions run)
				System.Threading.Tasks.Task.Delay(1000).ContinueWith(_ =>
				{
					try { s.Close(); } catch { }
				});
			}
		}
		#endregion

		#region router
		private void Take(Socket s)
		{
			Connection c = new Connection(s);
			lock (mSyncRoot)
			{
				mConnections.Add(c);
			}
			StartThread("Client " + s.RemoteEndPoint, () => Serve(c));
		}

		private void Serve(Connection c)
		{
			try
			{
				if (!Handshake(c))
				{
					return;
				}
				c.Ready = true;
				byte[] head = new byte[3];
				while (mRunning)
				{
					if (!c.ReadExact(head, 3))
					{
						break;
					}
					int length = head[0] * 65536 + head[1] * 256 + head[2];
					if (length <= 0 || length > mMaxPackageLength)
					{
						WriteLog("client " + c.Name + ": bad frame length " + length + ", closing");
						break;
					}
					byte[] body = new byte[length];
					if (!c.ReadExact(body, length))
					{
						break;
					}
					Table tab = Table.CreateTable(body);
					if (tab == null)
					{
						WriteLog("client " + c.Name + ": unreadable frame of " + length + " bytes");
						continue;
					}
					Answer(c, tab);
				}
			}
			catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionReset || e.SocketErrorCode == SocketError.ConnectionAborted)
			{
				// the client closed its socket (ClientAssistant.Disable) with data still on the way
			}
			catch (Exception e)
			{
				if (mRunning)
				{
					WriteLog("client " + c.Name + ": " + e.Message);
				}
			}
			finally
			{
				c.Close();
				lock (mSyncRoot)
				{
					mConnections.Remove(c);
				}
				WriteLog("client " + c.Name + " disconnected");
			}
		}

		/// <summary>
		/// Sends the 102-byte question (byte 0 = Ask, byte 1 picks the filler positions, 100 bytes = 80 question bytes + 20 filler)
		/// and checks the 26-byte answer: Ans, then the first 25 bytes of DES-CBC(key, IV) over the 80 question bytes.
		/// </summary>
		private bool Handshake(Connection c)
		{
			byte[] question = new byte[mQuestionIntLength * 5 + 2];
			RandomNumberGenerator.Fill(question);
			question[0] = (byte)DataSignal.Ask;
			int offset = question[1] % 5;
			byte[] real = new byte[mQuestionIntLength * 4];
			int realOffset = 0;
			for (int i = 0; i < mQuestionIntLength * 5; i++)
			{
				if (i % 5 == offset)
				{
					continue;
				}
				real[realOffset] = question[i + 2];
				realOffset++;
			}
			byte[] expected = Encrypt(real);

			c.Send(question);
			byte[] answer = new byte[1 + mAnswerBytesLength];
			if (!c.ReadExact(answer, answer.Length))
			{
				WriteLog("client " + c.Name + ": closed during the handshake");
				return false;
			}
			bool ok = answer[0] == (byte)DataSignal.Ans;
			for (int i = 0; ok && i < mAnswerBytesLength; i++)
			{
				ok = answer[i + 1] == expected[i];
			}
			if (!ok)
			{
				WriteLog("client " + c.Name + ": wrong handshake answer, closing");
				return false;
			}
			WriteLog("client " + c.Name + " connected (handshake ok)");
			return true;
		}

		// the client's computation (ClientAssistant.ProcessRecvValidity): DES encryptor over a CryptoStream, first 25 bytes
		private byte[] Encrypt(byte[] real)
		{
			byte[] result = new byte[mAnswerBytesLength];
			using (DES des = DES.Create())
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(mKey, mIV), CryptoStreamMode.Write))
					{
						cs.Write(real, 0, real.Length);
						Buffer.BlockCopy(ms.GetBuffer(), 0, result, 0, (int)Math.Min(ms.Length, mAnswerBytesLength));
					}
				}
			}
			return result;
		}

		private void Answer(Connection c, Table tab)
		{
			string[] cells = tab.RecordCount > 0 ? tab.Value[0] : new string[0];
			Request req = new Request();
			req.FuncId = tab.FuncId;
			req.Signal = (int)tab.Signal;
			req.Cells = cells;
			req.Time = DateTime.Now;
			req.Name = (tab.Signal == DataSignal.HeartBeat ? "HeartBeat" : mBook.NameOf(tab.FuncId));

			if (tab.Signal == DataSignal.HeartBeat)
			{
				c.Send(new Table().QuickSet(DataSignal.HeartAck, 0).Pack());
				WriteLog("<- heartbeat, -> HeartAck");
			}
			else if (tab.Signal == DataSignal.NormalWithReturn)
			{
				WriteLog("<- " + Describe(tab.FuncId, new string[][] { cells }));
				int signal, columns;
				string[][] rows = null;
				try
				{
					rows = mBook.Build(tab.FuncId, cells, out signal, out columns);
				}
				catch (Exception e)
				{
					WriteLog("   reply for " + tab.FuncId + " failed: " + e.Message + "; sending the default");
					rows = mBook.BuildDefault(cells, out signal, out columns);
				}
				if (rows == null)
				{
					WriteLog("-> (no reply for " + tab.FuncId + ")");
				}
				else
				{
					c.Send(BuildFrame(tab.FuncId, signal, columns, rows));
					req.Reply = rows;
					WriteLog("-> " + Describe(tab.FuncId, rows));
				}
			}
			else
			{
				WriteLog("<- " + Describe(tab.FuncId, new string[][] { cells }) + " (signal " + tab.Signal + ", no reply expected)");
			}

			lock (mSyncRoot)
			{
				mRequests.Add(req);
				Monitor.PulseAll(mSyncRoot);
			}
			Action<Request> handler = RequestReceived;
			if (handler != null)
			{
				try
				{
					handler(req);
				}
				catch (Exception e)
				{
					WriteLog("RequestReceived handler: " + e.Message);
				}
			}
		}

		private static byte[] BuildFrame(int funcId, int signal, int columns, string[][] rows)
		{
			Table reply = new Table();
			reply.InitTable(columns, false);
			reply.FuncId = funcId;
			reply.Signal = (DataSignal)signal;
			foreach (string[] row in rows)
			{
				string[] record = new string[columns];
				for (int i = 0; i < columns; i++)
				{
					record[i] = (row != null && i < row.Length && row[i] != null) ? row[i] : string.Empty;
				}
				reply.AddRecord(record);
			}
			return reply.Pack();
		}
		#endregion

		#region helpers
		private string Describe(int funcId, string[][] rows)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(funcId).Append(' ').Append(mBook.NameOf(funcId));
			if (rows.Length != 1)
			{
				sb.Append(" (").Append(rows.Length).Append(" rows)");
			}
			foreach (string[] row in rows)
			{
				sb.Append(" [").Append(string.Join("|", row ?? new string[0])).Append(']');
				if (sb.Length > 600)
				{
					sb.Length = 600;
					sb.Append("...");
					break;
				}
			}
			return sb.ToString();
		}

		private void WriteLog(string line)
		{
			TextWriter log = mLog;
			if (log == null)
			{
				return;
			}
			lock (log)
			{
				try
				{
					log.WriteLine("[server] " + line);
					log.Flush();
				}
				catch
				{
				}
			}
		}

		private static void StartThread(string name, ThreadStart body)
		{
			Thread t = new Thread(body);
			t.IsBackground = true;
			t.Name = name;
			t.Start();
		}

		private class Connection
		{
			private readonly Socket mSocket;
			private readonly object mSendLock = new object();
			public readonly string Name;
			public volatile bool Ready;

			public Connection(Socket s)
			{
				mSocket = s;
				mSocket.NoDelay = true;
				Name = s.RemoteEndPoint.ToString();
			}

			public bool ReadExact(byte[] buffer, int count)
			{
				int got = 0;
				while (got < count)
				{
					int n = mSocket.Receive(buffer, got, count - got, SocketFlags.None);
					if (n <= 0)
					{
						return false;
					}
					got += n;
				}
				return true;
			}

			public void Send(byte[] data)
			{
				lock (mSendLock)
				{
					int sent = 0;
					while (sent < data.Length)
					{
						sent += mSocket.Send(data, sent, data.Length - sent, SocketFlags.None);
					}
				}
			}

			public void Close()
			{
				try { mSocket.Shutdown(SocketShutdown.Both); } catch { }
				try { mSocket.Close(); } catch { }
			}
		}
		#endregion
	}
}
