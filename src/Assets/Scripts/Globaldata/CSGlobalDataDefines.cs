// The CSGlobalData pieces' own missing names (app channel, activity reward state), written from their callers.
using System;

/// Channel id set in the inspector (CSGlobalData.theAppChannel), sent as a byte by GetAppChannel for the 360/Yixin/duandai channels.
public enum AppChannel
{
}

/// ActivityUnit.RewardStatus values (as the login reward): 3 = completed, reward ready to take.
public enum ActivityReward
{
	Reward_Completed = 3,
}
