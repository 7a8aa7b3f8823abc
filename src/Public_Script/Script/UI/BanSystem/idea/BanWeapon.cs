/*
 * Holds one weapon's display and stat data for the weapon screens. Most numeric fields are stored
 * XOR-ed with the global myintSecretor (ints) or with myfloatSecretor subtracted (floats). Each
 * property reverses this on get and applies it on set, so callers must read and write plain values
 * through the properties only. Owned count comes from the treasure bank for material items and
 * from mOwner otherwise. flagState records the icon's selection role, and the Select methods
 * mirror it onto the icon.
 */
using UnityEngine;

public class BanWeapon
{
	/// <summary>
	/// The key is read when the object is built, so a getter returns the intended value only while
	/// myintSecretor matches what it was at set time. An initializer of 0 ^ key reads back as 0.
	/// </summary>
	private int mWeaponID = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	public ulong weaponInstID;
	
	public string name;
	
	private int mMaxLevel = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	public string weaponPictureID;
	
	public string namePictureID;
	
	private int mTargetWeaponID = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	/// <summary>
	/// The stored float is value minus key, and the getter adds the key back, so 0f - key reads as
	/// 0.
	/// </summary>
	private float mLastTime = 0f - PublicHolder.Instance.GlobalData.myfloatSecretor;

	private float mCount = 0f - PublicHolder.Instance.GlobalData.myfloatSecretor;
	
	public PropertyName property;
	public int star;
	
	private int mSkillType = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	private int mSkillLevel = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	private int mSkillBseEnergy = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	public string skillName;
	public string skillInfo;
	
	private int mCurLevel = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	/// <summary>
	/// The raw field is public but holds the stored form. Read the plain value through scoreAdd.
	/// </summary>
	public float mScoreAdd = 0f - PublicHolder.Instance.GlobalData.myfloatSecretor;
	
	private float mCritOdds = 0f - PublicHolder.Instance.GlobalData.myfloatSecretor;
	
	/// <summary>
	/// These read back as 500, 3000 and 200 through eatExp, upgradeExp and curExp until they are
	/// set.
	/// </summary>
	private int mEatExp = 500 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	private int mUpgradeExp = 3000 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	private int mCurExp = 200 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	public string countInfo;
	
	public string weaponInfo;
	
	private int mMaterialID = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	private int mMaterialCount = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	private int mEvolutionCoin = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	/// <summary>
	/// Stored plain and used only for non-material items. Material counts live in the treasure
	/// bank.
	/// </summary>
	private int mOwner=0;
	
	private int mIndex = 0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	public BanWeaponIcon banWeaponIcon;
	
	public BanWeaponTemp banWeaponTemp;
	//0,not
	//1,isCurrent
	//2,isMaterial
	//3,isShield
	public int flagState=0;
	
	private int mEvoluteInfo=0 ^ PublicHolder.Instance.GlobalData.myintSecretor;
	
	#region properity
	
	public int weaponID
	{
		get
		{
			return mWeaponID ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mWeaponID = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	/// <summary>
	/// None maps to -1, Wind to 0, Thunder to 1, Fire to 2 and Water to 3. Any other value logs and
	/// returns -2.
	/// </summary>
	public int protertyIndex
	{
		get
		{
			if(property==PropertyName.None)
			{
				return -1;
			}
			else if(property==PropertyName.Wind)
			{
				return 0;
			}
			else if(property==PropertyName.Thunder)
			{
				return 1;
			}
			else if(property==PropertyName.Fire)
			{
				return 2;
			}
			else if(property==PropertyName.Water)
			{
				return 3;
			}
			else
			{
				PublicHolder.Instance.GlobalData.Logger("can not come here",true);
			return -2;
			}
		}

	}

	/// <summary>
	/// Casts temp minus 1 without a range check, so input 1 gives underlying value 0. Out-of-range
	/// input yields an unnamed enum value, which protertyIndex reports as -2.
	/// </summary>
	public void SetProperty(int temp)
	{
		/// <summary>
		/// //属性（1-金、2-木、3-水、4-火、5-土）
		/// </summary>
		property=(PropertyName)(temp-1);
	}
	
	public int maxLevel
	{
		get
		{
			return mMaxLevel ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mMaxLevel = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int targetWeaponID
	{
		get
		{
			return mTargetWeaponID ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mTargetWeaponID = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public float lastTime
	{
		get
		{
			return mLastTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		set
		{
			mLastTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
	}
	
	public float count
	{
		get
		{
			return mCount + PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		set
		{
			mCount = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		
	}
	
	public int skillType
	{
		get
		{
			return mSkillType ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mSkillType = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int SkillLevel
	{
		get
		{
			return mSkillLevel ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mSkillLevel = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int skillBaseEnergy
	{
		get
		{
			return mSkillBseEnergy ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mSkillBseEnergy = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	
	
	public int curLevel
	{
		get
		{
			return mCurLevel ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mCurLevel = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public float scoreAdd
	{
		get
		{
			return mScoreAdd +  PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		set
		{
			mScoreAdd = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
	}
	
	public float critOdds
	{
		get
		{
			return mCritOdds +  PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		set
		{
			mCritOdds = value -  PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
	}
	
	public int eatExp
	{
		get
		{
			return mEatExp ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mEatExp = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int upgradeExp
	{
		get
		{
			return mUpgradeExp ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mUpgradeExp = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int curExp
	{
		get
		{
			return mCurExp ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mCurExp = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int materialID
	{
		get
		{
			return mMaterialID ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mMaterialID = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int materialCount
	{
		get
		{
			return mMaterialCount ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mMaterialCount = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int evolutionCoin
	{
		get
		{
			return mEvolutionCoin ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mEvolutionCoin = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int owner
	{
		get
		{
			// For materials, weaponID doubles as the TreasureName. The getter reads the bank
			// amount, and the setter writes the new amount to the bank as a string.
			if(BanTools.IsMaterial(weaponID))
			{
				return PublicHolder.Instance.GlobalData.Treasure.TreasureAmount((TreasureName)weaponID);
			}
			else
			{
				return mOwner;
			}
			
		}
		set
		{
			if(BanTools.IsMaterial(weaponID))
			{
				PublicHolder.Instance.GlobalData.Treasure.Reset((TreasureName)weaponID,value.ToString());
			}
			else
			{
				mOwner = value;
			}
		}
	}
	
	public int index
	{
		get
		{
			return mIndex ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mIndex = value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	public int evoluteInfo
	{
		get
		{
			return mEvoluteInfo ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
		set
		{
			mEvoluteInfo= value ^ PublicHolder.Instance.GlobalData.myintSecretor;
		}
	}
	
	
	
		
	#endregion	
	
	#region opration
	//destory icon
	public void DestroyIcon()
	{
		// Also clears the reference so a second call only logs.
		if(banWeaponIcon!=null)
		{
			GameObject.Destroy(banWeaponIcon.gameObject);
			banWeaponIcon=null;
		}
		else
		{
			PublicHolder.Instance.GlobalData.Logger("banWeaponIcon is aready null",true);
		}
		
	}
	
	//===============
	public void SelectWeapon(bool b)
	{
		// SelectWeapon, SelectMaterial and SelectShield set flagState to 1, 2 or 3. Clearing with
		// false resets it to 0 whichever state was set.
		if(b)
		{
			flagState=1;
		}
		else
		{
			flagState=0;
		}
		
		if(banWeaponIcon!=null)
		{
			banWeaponIcon.ShowCurSelectAndShield(b,false);
		}
	}
	
	public void SelectMaterial(bool b)
	{
		
		PublicHolder.Instance.GlobalData.Logger(" select material count "+b.ToString(),false);
		
		if(b)
		{
			flagState=2;
		}
		else
		{
			flagState=0;
		}
		
		if(banWeaponIcon!=null)
		{
			banWeaponIcon.ShowCurSelectAndShield(b,false);
		}
	}
	
	public void SelectShield(bool b)
	{
		if(b)
		{
			flagState=3;
		}
		else
		{
			flagState=0;
		}
		
		if(banWeaponIcon!=null)
		{
			// The shield variant passes its flag as the icon's second argument, while both select
			// variants pass it as the first.
			banWeaponIcon.ShowCurSelectAndShield(false,b);
		}
	}
	
	//===============
	
	public void MaterialCountChange(int change)
	{
		if(BanTools.IsMaterial(weaponID))
		{
			
			// A change that would make the count negative is dropped entirely. With owner 1,
			// change -2 does nothing, while change -1 sets 0 and shows "x0" in the not-enough
			// color.
			if(owner+change>=0)
			{
				owner+=change;
				if(banWeaponIcon!=null)
				{
					banWeaponIcon.text_Info.gameObject.SetActive(true);
					
					banWeaponIcon.text_Info.Text="x"+owner;
					
					if(owner<=0)
					{
						banWeaponIcon.text_Info.FontColor=banWeaponIcon.color_MaterialNotEnough;
					}
					else
					{
						banWeaponIcon.text_Info.FontColor=banWeaponIcon.color_MaterialCount;
					}
				}
			}
			
		}
		else
		{
			// Non-material items have no count to change, so only a log line is written.
			PublicHolder.Instance.GlobalData.Logger("can not come here",true);
		}
	}
	
	#endregion
}
