// Stand-in for the game server: the console start (ports, data file and version from the command line).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		private const string Usage =
			"GameServer: a loopback stand-in for the game's server (no game rules).\n" +
			"usage: GameServer [--gate PORT] [--router PORT] [--data FILE] [--version A.B.C] [--var NAME=VALUE]... [--pay PORT] [--quiet]\n" +
			"  --gate PORT       NetGate port the client's Enable(ip, port) connects to (default 30000)\n" +
			"  --router PORT     router port written into the gate's 8 bytes (default gate + 1)\n" +
			"  --data FILE       reply data file (default replies.json beside the program)\n" +
			"  --version A.B.C   version the GetServerInfo/GetVersionInfo gates answer (default: the file's vars, 0.0.0 =\n" +
			"                    CSLoading's FirstVer/SecondVer/ThirdVer without scene data)\n" +
			"  --var NAME=VALUE  sets a {NAME} placeholder of the data file (id, nick, coins, jades, ...)\n" +
			"  --pay PORT        also the channel's pay server (pay.json) on http://127.0.0.1:PORT, the pay address a server list names\n" +
			"  --quiet           no request/reply lines\n" +
			"Stop with Ctrl+C (or SIGTERM).";

		public static int Main(string[] args)
		{
			int gate = Server.DefaultGatePort;
			int router = -1;
			string data = Server.DefaultDataFile;
			string version = null;
			bool quiet = false;
			int pay = -1;
			Server server;
			System.Collections.Generic.List<string> vars = new System.Collections.Generic.List<string>();
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--gate":
							gate = int.Parse(Next(args, ref i), CultureInfo.InvariantCulture);
							break;
						case "--router":
							router = int.Parse(Next(args, ref i), CultureInfo.InvariantCulture);
							break;
						case "--data":
							data = Next(args, ref i);
							break;
						case "--version":
							version = Next(args, ref i);
							break;
						case "--var":
							vars.Add(Next(args, ref i));
							break;
						case "--pay":
							pay = int.Parse(Next(args, ref i), CultureInfo.InvariantCulture);
							break;
						case "--quiet":
							quiet = true;
							break;
						case "-h":
						case "--help":
							Console.WriteLine(Usage);
							return 0;
						default:
							throw new ArgumentException("unknown option " + args[i]);
					}
				}
				if (!File.Exists(data))
				{
					throw new FileNotFoundException("no data file " + data);
				}
				server = new Server(data);
				foreach (string v in vars)
				{
					int eq = v.IndexOf('=');
					if (eq <= 0)
					{
						throw new ArgumentException("--var wants NAME=VALUE, not " + v);
					}
					server.SetVar(v.Substring(0, eq), v.Substring(eq + 1));
				}
				if (version != null)
				{
					server.SetVersion(version);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}

			if (quiet)
			{
				server.Log = null;
			}
			try
			{
				server.Start(gate, router);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("cannot listen: " + e.Message);
				return 1;
			}
			PayServer payServer = null;
			if (pay >= 0)
			{
				payServer = new PayServer();
				payServer.Start(pay);
				Console.WriteLine("[server] pay server on http://127.0.0.1:" + payServer.Port);
			}
			Console.WriteLine("[server] data " + data + ", version " + server.GetVar("ver1") + "." + server.GetVar("ver2") + "." + server.GetVar("ver3") + "; Ctrl+C stops");

			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				done.Set();
			};
			using (PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
			{
				context.Cancel = true;
				done.Set();
			}))
			{
				done.WaitOne();
			}
			server.Stop();
			if (payServer != null)
			{
				payServer.Stop();
			}
			return 0;
		}

		private static string Next(string[] args, ref int i)
		{
			if (i + 1 >= args.Length)
			{
				throw new ArgumentException(args[i] + " needs a value");
			}
			i++;
			return args[i];
		}
	}
}
