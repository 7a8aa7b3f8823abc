// Stand-in for UnityEngine.SystemInfo: the device's names; the unique id is stable per machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string mDeviceUniqueIdentifier;

		/// <summary>A 40-digit hex id made from the machine id (or the machine name), the same on every run.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (mDeviceUniqueIdentifier == null)
				{
					string seed = Environment.MachineName;
					try
					{
						if (File.Exists("/etc/machine-id"))
						{
							seed = File.ReadAllText("/etc/machine-id").Trim();
						}
					}
					catch (Exception)
					{
					}
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("UnityEngine.SystemInfo:" + seed));
					mDeviceUniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return mDeviceUniqueIdentifier;
			}
		}

		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string operatingSystem
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}
	}
}
