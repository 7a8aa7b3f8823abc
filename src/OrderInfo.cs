/*
 * Holds one channel payment order as a mutable record: most fields are kept as strings behind
 * plain properties, and two read-only properties parse the ratio and price into numbers each time
 * they are read. A new order starts in the Trading_Preparing state, and unset fields read back as
 * their declared defaults.
 */
using System.Security.Cryptography;
using UnityEngine;
using SmoothMoves;

public class ChannelOrderInfo
{
    /// <summary>
    /// Sets the starting state here because a plain enum field would otherwise begin at the enum's
    /// zero value.
    /// </summary>
    public ChannelOrderInfo()
	{
	    mTradingState = TradingState.Trading_Preparing;
	}

    public string GoodsName
    {
        get { return mGoodsName; }
        set { mGoodsName = value; }
    }

    public string SerialID
    {
        get { return mSerialID; }
        set { mSerialID = value; }
    }

    public string OrderGUID
    {
        get { return mOrderGUID; }
        set { mOrderGUID = value; }
    }

    public string GoodsPrice
    {
        get { return mGoodsPrice; }
        set { mGoodsPrice = value; }
    }

    public string GoodsAmount
    {
        get { return mGoodsAmount; }
        set { mGoodsAmount = value; }
    }

    public TradingState TradingState
    {
        get { return mTradingState; }
        set { mTradingState = value; }
    }

    public string PayToolType
    {
        get { return mPayToolType; }
        set { mPayToolType = value; }
    }

    public string GoodsCount
    {
        get { return mGoodsCount; }
        set { mGoodsCount = value; }
    }

    public string GoodsDescrp
    {
        get { return mGoodsDescrp; }
        set { mGoodsDescrp = value; }
    }

    public long PayTime
    {
        get { return mPayTime; }
        set { mPayTime = value; }
    }

    public int RetryTime
    {
        get { return mRetryTime; }
        set { mRetryTime = value; }
    }

    public string Ratio
    {
        get { return mRatio; }
        set { mRatio = value; }
    }

    public string CurrentcyCode
    {
        get { return mCurrentcyCode; }
        set { mCurrentcyCode = value; }
    }

    public string OrderID
    {
        get { return mOrderID; }
        set { mOrderID = value; }
    }

    public int RatioValue
    {
        get 
		{ 
			// When mRatio is not a valid integer, int.TryParse writes 0 into ratio, so "" or "abc"
			// gives 0. The default "1" gives 1.
			int ratio = 1;
			int.TryParse(mRatio, out ratio);
			return ratio; 
		}
    }

    public float GoodsPriceValue
    {
        get
        {
            // float.TryParse uses the current culture and writes 0 on failure. So "" gives 0, and
            // "1.5" gives 0 where the decimal mark is a comma.
            float price = 1;
            float.TryParse(mGoodsPrice, out price);
            return price;
        }
    }

    /// <summary>
    /// String fields start as empty or fixed text, never null, so their getters return those values
    /// until they are set.
    /// </summary>
    private string mOrderID = string.Empty;
    private string mOrderGUID = string.Empty;
    private string mSerialID = string.Empty;
    private string mGoodsName = string.Empty;
    private string mGoodsPrice = string.Empty;
    private string mGoodsAmount = string.Empty;
    private TradingState mTradingState;
    private string mPayToolType = string.Empty;
    private string mGoodsDescrp = "0";
    private string mGoodsCount = "1";
    private string mRatio = "1";
    private string mCurrentcyCode = "CNY";
    private long mPayTime;
    private int mRetryTime;
}
