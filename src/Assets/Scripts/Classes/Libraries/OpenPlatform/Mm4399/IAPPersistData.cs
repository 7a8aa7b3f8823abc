/*
 * Persists at most one pending in-app purchase per player id in PlayerPrefs under the key IAPPD.
 * OrderTag carries the order id, receipt data, price and currency as strings. SaveOneTransaction
 * and RemoveOneTransaction change the in-memory map, then rewrite the whole store through
 * SerializeData, which builds JSON by hand with ToJsonStr and ToJsonListStr. DeserializeData
 * rebuilds the map from that store and must run first for earlier sessions' records to be seen;
 * RemainingOld reports whether a player still has one.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

public class OrderTag{
	
	//using to check
	public string mReceiptData = string.Empty;
	public string mOrderId = string.Empty;
	public string mPrice = string.Empty;
	public string mCurrency = string.Empty;
	
	public OrderTag(string orderID,string receiptData,string price,string currency)
	{
		mOrderId = orderID;
		mReceiptData = receiptData;
		mPrice = price;
		mCurrency = currency;
	}
	
	/// <summary>
	/// The properties wrap the public fields directly, so both read and write the same values.
	/// </summary>
	public string ReceiptData
	{
		get{ return mReceiptData;}
		set{ mReceiptData = value; }
	}
	
	public string OrderId
	{
		get{ return mOrderId; }
		
		set{ mOrderId = value;}
	}

	public string Price
	{
		get{ return mPrice; }
		
		set{ mPrice = value;}
	}

	public string Currency
	{
		get{ return mCurrency; }
		
		set{ mCurrency = value;}
	}

}


public class IAPPersistData {
	
	protected Dictionary<string, OrderTag> mIAPStoredHistory = new Dictionary<string, OrderTag>();
	
	public IAPPersistData()
	{
	}
	
	/// <summary>
	/// Always starts from an empty map; an empty stored string leaves it empty, and any exception
	/// while parsing discards entries read so far.
	/// </summary>
	public void DeserializeData()
	{
		mIAPStoredHistory = new Dictionary<string, OrderTag>();
		
		try{
			string serializedData = PlayerPrefs.GetString(PersistDataKey, string.Empty);
			if(serializedData == string.Empty)
				return;
			Debug.Log(serializedData);
			JSONNode sourceNode = JSON.Parse(serializedData);
			
			// Each list entry holds PlayerID and an IAP string that is parsed a second time as its
			// own JSON object.
			foreach( JSONNode oneNode in sourceNode["list"].Childs) 
			{ 
				// One leading '[' and one trailing ']' are removed from the entry's text, if
				// present, before it is parsed again.
				string scrJSONStr = oneNode.ToString();
				if(scrJSONStr.StartsWith("["))
				{ 
					scrJSONStr = scrJSONStr.Remove(0,1);
				}
				if(scrJSONStr.EndsWith("]"))
				{ 
					scrJSONStr = scrJSONStr.Remove(scrJSONStr.Length - 1,1);
				}
				JSONNode singleNode = JSON.Parse(scrJSONStr); 
				string playerId = singleNode["PlayerID"];
				string iap = singleNode["IAP"];
				JSONNode node = JSON.Parse(iap);
				string orderID = node["OrderID"];
				string receiptData = node["ReceiptData"];
				string price = node["Price"];
				// Records without a price or currency load as "6" and "CNY".
				if(string.IsNullOrEmpty(price)){price = "6";}

				string currency = node["Currency"];
				if(string.IsNullOrEmpty(currency)){currency = "CNY";}
				
				// A player id that appears twice keeps its later entry.
				mIAPStoredHistory[playerId] = new OrderTag(orderID,receiptData, price, currency);
			} 
			
		}
		catch(Exception e)
		{
			Debug.Log(e.ToString());
			mIAPStoredHistory = new Dictionary<string, OrderTag>();
		}		
	}
	
	/// <summary>
	/// Null records are skipped; each other record becomes a PlayerID/IAP pair whose IAP value is
	/// the record's four fields built by ToJsonStr, and all pairs go into one list.
	/// </summary>
	public void SerializeData()
	{
		List<string> collection = new List<string>();
		foreach(KeyValuePair<string,OrderTag> pair in mIAPStoredHistory)
		{
			if(pair.Value != null)
			{
				Dictionary<string,string> iapNode = new Dictionary<string, string>();
				iapNode["OrderID"] = pair.Value.OrderId;
				iapNode["ReceiptData"] = pair.Value.ReceiptData;
				iapNode["Price"] = pair.Value.Price;
				iapNode["Currency"] = pair.Value.Currency;

				string iapStr = ToJsonStr(iapNode);
				Dictionary<string,string> scrNode = new Dictionary<string, string>();
				scrNode["PlayerID"] = pair.Key;
				scrNode["IAP"] = iapStr;

				string singleStr = ToJsonStr(scrNode);
				collection.Add(singleStr);
			}
		}
		string sourceInOrderList = ToJsonListStr(collection);
		Debug.Log(sourceInOrderList);
		PlayerPrefs.SetString(PersistDataKey,sourceInOrderList);
	}
	
	/// <summary>
	/// Ignored unless all five arguments are non-empty; a valid call replaces any record for the
	/// player and writes the store at once.
	/// </summary>
	public void SaveOneTransaction(string playerID,string orderId,string receiptData,string price,string currency)
	{
		if(string.IsNullOrEmpty(playerID) || string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(receiptData)
		   || string.IsNullOrEmpty(price) || string.IsNullOrEmpty(currency))
		{
			return;
		}
		
		mIAPStoredHistory[playerID] = new OrderTag(orderId,receiptData, price, currency); 
		
		SerializeData();
	}
	
	/// <summary>
	/// Rewrites the store even when the player had no record.
	/// </summary>
	public void RemoveOneTransaction(string playerID)
	{
		if(mIAPStoredHistory.ContainsKey(playerID))
		{
			mIAPStoredHistory.Remove(playerID);
		}
		
		SerializeData();
	}
	
	/// <summary>
	/// True only when the player has a non-null record; a null record is removed from the map and
	/// false is returned.
	/// </summary>
	public bool RemainingOld(string playerID)
	{
		if(mIAPStoredHistory.ContainsKey(playerID))
		{
			if(mIAPStoredHistory[playerID] != null)
			{
				return true;
			}
			else
			{
				mIAPStoredHistory.Remove(playerID);
				return false;
			}
		}else
		{ 
			return false;
		}
	}	
	
	/// <summary>
	/// Puts a comma after every element but the last, each element copied in as given; an empty
	/// list gives a list with no elements.
	/// </summary>
	public static string ToJsonListStr(List<string> sourceData)
	{
		StringBuilder buildStr = new StringBuilder();
		buildStr.AppendLine("{");
		buildStr.AppendLine("\"list\":[");
		int i=0;
		foreach(string singleNode in sourceData)
		{
			if( i<sourceData.Count-1)
			{ 
				buildStr.AppendLine(singleNode + ","); 
			}else
			{ 
				buildStr.AppendLine(singleNode);
			} 
			++i;
		}
		buildStr.AppendLine("]");
		buildStr.AppendLine("}");
		return buildStr.ToString();
	}
	
	/// <summary>
	/// Writes each pair as "key": "value" on its own line, with a comma after all but the last; one
	/// pair OrderID=a gives {, "OrderID": "a", } on three lines.
	/// </summary>
	public static string ToJsonStr(Dictionary<string,string> sourceData)
	{
		StringBuilder buildStr = new StringBuilder();
		buildStr.AppendLine("{");
		int i=0;
		foreach(KeyValuePair<string,string> pair in sourceData)
		{
			if( i<sourceData.Values.Count-1)
			{ 
				buildStr.AppendLine("\"" + pair.Key + "\": \"" + pair.Value + "\",");
			}else
			{ 
				buildStr.AppendLine("\"" + pair.Key + "\": \"" + pair.Value + "\"");
			}
			++i;
		}
		buildStr.AppendLine("}");
		return buildStr.ToString();
	}
	
	public Dictionary<string, OrderTag> IAPStoredHistory
	{
		get { return mIAPStoredHistory; }
	}
	
	/// <summary>
	/// DeserializeData and SerializeData both use this PlayerPrefs key.
	/// </summary>
	public string PersistDataKey
	{
		get{ return "IAPPD"; }
	}
}
