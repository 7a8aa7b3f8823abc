// Stand-in for the channel's pay server (the pay address of the server list, PublishChannelHandler.PayServerUrl): HTTP on
// loopback, answering each path from a plain data file (pay.json). It lists the goods and opens trades; paying is the SDK's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class PayServer : IDisposable
	{
		private readonly object mSyncRoot = new object();
		private readonly Dictionary<string, string> mReplies = new Dictionary<string, string>();
		private readonly List<string> mRequests = new List<string>();
		private HttpListener mListener;
		private int mTrades;

		/// <summary>A pay server with the replies of pay.json beside it.</summary>
		public PayServer() : this(Path.Combine(Path.GetDirectoryName(typeof(PayServer).Assembly.Location) ?? AppContext.BaseDirectory, "pay.json"))
		{
		}

		/// <summary>A pay server with the replies of a data file: path (without the leading "/") → JSON reply ({n} = the trade's number).</summary>
		public PayServer(string dataFile)
		{
			JsonDocumentOptions options = new JsonDocumentOptions();
			options.CommentHandling = JsonCommentHandling.Skip;
			options.AllowTrailingCommas = true;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(dataFile, Encoding.UTF8), options))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					mReplies[p.Name] = p.Value.GetRawText();
				}
			}
		}

		public int Port { get; private set; }

		/// <summary>The requests received so far, each as its path and query ("/tradeRequest?accessToken=...").</summary>
		public string[] Requests
		{
			get
			{
				lock (mSyncRoot)
				{
					return mRequests.ToArray();
				}
			}
		}

		/// <summary>Sets the JSON reply of a path ("tradeRequest").</summary>
		public void SetReply(string path, string json)
		{
			lock (mSyncRoot)
			{
				mReplies[path] = json;
			}
		}

		/// <summary>Listens on 127.0.0.1:port (0 = a free port, in Port).</summary>
		public void Start(int port)
		{
			if (port == 0)
			{
				System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			mListener = new HttpListener();
			mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			mListener.Start();
			Port = port;
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Name = "Pay";
			thread.Start();
		}

		public void Stop()
		{
			if (mListener != null)
			{
				try { mListener.Close(); } catch { }
				mListener = null;
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private void Serve()
		{
			HttpListener listener = mListener;
			while (listener != null && listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch
				{
					return;
				}
				string reply;
				lock (mSyncRoot)
				{
					mRequests.Add(context.Request.Url.PathAndQuery);
					mReplies.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out reply);
					if (reply != null && reply.Contains("{n}"))
					{
						reply = reply.Replace("{n}", (++mTrades).ToString());
					}
				}
				context.Response.StatusCode = reply == null ? 404 : 200;
				byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}
