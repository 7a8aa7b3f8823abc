// Stand-in for UnityEngine.WWW: a real GET of an http(s) URL (or a read of a file:// one) in the background; a coroutine may yield it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient mClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

		readonly string mUrl;
		byte[] mBytes = new byte[0];
		string mError;
		volatile bool mIsDone;
		Texture2D mTexture;

		public WWW(string url)
		{
			mUrl = url;
			Task.Run(Fetch);
		}

		public string url
		{
			get { return mUrl; }
		}

		/// <summary>True once the answer (or the failure) is in.</summary>
		public bool isDone
		{
			get { return mIsDone; }
		}

		/// <summary>Null on success, else what went wrong.</summary>
		public string error
		{
			get { return mIsDone ? mError : null; }
		}

		public byte[] bytes
		{
			get { return mIsDone ? mBytes : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>A blank texture of the size that a PNG answer names (8x8 otherwise).</summary>
		public Texture2D texture
		{
			get
			{
				if (mTexture == null)
				{
					byte[] data = bytes;
					bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
					mTexture = png ? new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) : new Texture2D(8, 8);
				}
				return mTexture;
			}
		}

		static int BigEndian(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		async Task Fetch()
		{
			try
			{
				Uri uri = new Uri(mUrl);
				if (uri.IsFile)
				{
					mBytes = await File.ReadAllBytesAsync(uri.LocalPath);
				}
				else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
				{
					using (HttpResponseMessage response = await mClient.GetAsync(uri))
					{
						mBytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
						{
							mError = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				else
				{
					mError = "unsupported URL";
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mIsDone = true;
		}
	}
}
