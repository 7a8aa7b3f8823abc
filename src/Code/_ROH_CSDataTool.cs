/*
 * Wraps PlayerPrefs and text files with optional DES encoding under an 8-byte key and an IV taken
 * from the device. The constructor fixes the key and IV and registers itself as Instance. The
 * typed setters and getters convert values to strings and go through SetString or GetString, which
 * call Encode before storing or Decode after reading. Text files get one line per save and are
 * loaded line by line, so an encoded file decodes each line on its own.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.IO;

public class CSDataTool
{
	/// <summary>
	/// Set once by the constructor and used by both Encode and Decode, so the same Key and device
	/// are needed to read back what was written.
	/// </summary>
	private byte[] theKey = null;
	private byte[] theIV = null;
	
	public CSDataTool(string Key)
	{
		// Each construction replaces the shared instance, and Instance stays null until the first
		// one.
		mInstance = this;

		// Pads the key and then cuts it to exactly 8 characters, the DES key size: "abc" becomes
		// "abc00000", and "abcdefghij" becomes "abcdefgh".
		Key = (Key + "00000000").Substring(0, 8);
		theKey = System.Text.Encoding.ASCII.GetBytes(Key);
		// The IV is built from the device identifier in the same way, so encoded values read back
		// only where that identifier is the same.
		string sIV = (SystemInfo.deviceUniqueIdentifier + "11111111").Substring(0, 8);
		theIV = System.Text.Encoding.ASCII.GetBytes(sIV);
	}

	private static CSDataTool mInstance = null;
	public static CSDataTool Instance
	{
		get
		{
			return mInstance;
		}
	}

	#region PlayerPrefs
	
	public void SetInt(string Key, int Value, bool isCryptography = true)
	{
		this.SetString(Key, Value.ToString(), isCryptography);
	}
	
	public int GetInt(string Key, int defaultValue, bool isCryptography = true)
	{
		string sValue = GetString(Key, defaultValue.ToString(), isCryptography);
		int iResult = defaultValue;

		try
		{
			// A stored value that decodes but is not a number also yields defaultValue.
			iResult = int.Parse(sValue);
		}
		catch
		{
			iResult = defaultValue;
		}

		return iResult;
	}

	public void SetFloat(string Key, float Value, bool isCryptography = true)
	{
		this.SetString(Key, Value.ToString(), isCryptography);
	}

	public float GetFloat(string Key, float defaultValue, bool isCryptography = true)
	{
		string sValue = GetString(Key, defaultValue.ToString(), isCryptography);
		float flResult = defaultValue;

		try
		{
			flResult = float.Parse(sValue);
		}
		catch
		{
			flResult = defaultValue;
		}
		
		return flResult;
	}
	
	public void SetString(string Key, string Value, bool isCryptography = true)
	{
		if (isCryptography == true)
		{
			Value = this.Encode (Value);
		}
		
		// Encode returns null on failure, and then nothing is written and any earlier value stays.
		if ((Key != null) && (Value != null))
		{
			PlayerPrefs.SetString(Key, Value);
		}
	}

	public string GetString(string Key, string defaultValue, bool isCryptography = true)
	{
		if ((Key == null) || (PlayerPrefs.HasKey(Key) == false))
		{
			return defaultValue;
		}

		string sValue = PlayerPrefs.GetString(Key, null);

		if (isCryptography == true)
		{
			// Decode yields null for text that is not base64 or fails to decrypt, and the check
			// below then returns defaultValue.
			sValue = this.Decode(sValue);
		}

		if (sValue == null)
		{
			sValue = defaultValue;
		}

		return sValue;
	}

	public bool HasKey(string Key)
	{
		if (Key == null)
		{
			return false;
		}
		
		return PlayerPrefs.HasKey(Key);
	}

	public void DeleteKey(string Key)
	{
		PlayerPrefs.DeleteKey(Key);
	}

	public void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	#endregion

	#region Txt File

	public void SaveText(string sFilename, string sText, bool isCryptography = false, string sPath = null)
	{
		if (isCryptography == true)
		{
			sText = Encode(sText);
		}

		if (sPath == null)
		{
			sPath = Application.dataPath;
		}

		StreamWriter oWrite;
		// A missing file is created, while an existing one keeps its lines and gets sText added at
		// the end.
		FileInfo fInfo = new FileInfo(sPath + "//" + sFilename);
		if(!fInfo.Exists)
		{
			//文件不存在则创建文件,用写入StreamWriter 就可以了
			oWrite = fInfo.CreateText();
		}
		else
		{
			oWrite = fInfo.AppendText();
		}

		oWrite.WriteLine (sText);
		oWrite.Close();
		oWrite.Dispose();
	}

	public ArrayList LoadText(string sFilename, bool isCryptography = false, string sPath = null)
	{
		if (sPath == null)
		{
			sPath = Application.dataPath;
		}

		StreamReader sr = null;
		try
		{
			sr = File.OpenText (sPath + "//" + sFilename);
		}
		catch
		{
			// A file that cannot be opened gives null rather than an empty list.
			return null;
		}

		string sLine;
		ArrayList aryResult = new ArrayList();

		while((sLine = sr.ReadLine()) != null)
		{
			if (isCryptography == true)
			{
				// A line that fails to decode is added as null, so line positions are kept.
				sLine = Decode(sLine);
			}

			aryResult.Add(sLine);
		}
		
		sr.Close ();
		sr.Dispose ();
		
		return aryResult;
	}

	public void RemoveText(string sFilename, string sPath = null)
	{
		if (sPath == null)
		{
			sPath = Application.dataPath;
		}

		FileInfo fInfo = new FileInfo (sPath + "//" + sFilename);
		if(!fInfo.Exists)
		{
			return;
		}
		
		fInfo.Delete ();
	}

	#endregion
	
	
	
	// Encode
	private string Encode(string data)
	{
		if (data == null)
		{
			return null;
		}

		string cryptedString = null;
		try
		{
			DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
			MemoryStream ms = new MemoryStream();
			CryptoStream encStream = new CryptoStream(ms, cryptic.CreateEncryptor(theKey, theIV), CryptoStreamMode.Write);
			StreamWriter sw = new StreamWriter(encStream);
			sw.Write(data);
			sw.Flush();
			// Writes the final padded block, so that ms holds the complete ciphertext before it is
			// read.
			encStream.FlushFinalBlock();
			sw.Flush();
			// GetBuffer can be longer than the data written, so only ms.Length bytes are encoded.
			cryptedString = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
		}
		catch(Exception exc)
		{
			Debug.LogError("Encode Failed : [" + exc.ToString() + "]");
			cryptedString = null;
		}
		return cryptedString;
	}

	
	// Decode
	private string Decode(string data)
	{
		if (data == null)
		{
			return null;
		}

		byte[] buff;
		try
		{
			buff = Convert.FromBase64String(data);
		}
		catch
		{
			return null;
		}

		string plainString = null;
		try
		{
			DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
			MemoryStream ms = new MemoryStream(buff);
			CryptoStream decStream = new CryptoStream(ms, cryptic.CreateDecryptor(theKey, theIV), CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(decStream);
			plainString = sr.ReadToEnd();
		}
		catch(Exception exc)
		{
			Debug.LogError("Decode Failed : [" + exc.ToString () + "]");
			plainString = null;
		}

		return plainString;
	}
}
