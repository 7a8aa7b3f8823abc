// Stand-in for the phone SDKs behind the game's Android plug-in: Yixin sign-in and share, SMS and channel billing.
// They are not rebuilt: sign-in answers "not signed in" (unless the host's start or a test signed an account in), share
// "cancelled", every purchase "unpaid" (unless a test says otherwise).
using System.Collections.Generic;

namespace Sdk
{
	public static class ChannelSdk
	{
		private static readonly object mSyncRoot = new object();
		private static readonly List<string> mPaidProducts = new List<string>();
		private static string mSignedInAccount;

		// the SDK's app (Yixin) is there, so sign-in and share go to it
		public static bool IsAppInstalled()
		{
			return true;
		}

		// the SDK's sign-in: the account id, or null when not signed in
		public static string SignIn()
		{
			lock (mSyncRoot)
			{
				return mSignedInAccount;
			}
		}

		// The host's start (--signed-in) or a test: the SDK's app is signed in to this account (null: not signed in), and
		// every sign-in answers with it.
		public static void SetSignedIn(string accountId)
		{
			lock (mSyncRoot)
			{
				mSignedInAccount = accountId;
			}
		}

		// the SDK's share view: true when shared, false when the user cancelled (always here)
		public static bool Share(string target, string description)
		{
			return false;
		}

		// the SDK's invite message to a contact of the account: sent when signed in
		public static bool SendInvite(string targetId, string description)
		{
			return SignIn() != null;
		}

		// the SDK's pay/order check of one product: true when paid; unpaid unless a test set it paid
		public static bool CheckOrder(string productId)
		{
			lock (mSyncRoot)
			{
				return mPaidProducts.Remove(productId);
			}
		}

		// For tests only: the next order check of this product answers "paid" (once).
		public static void SetPaid(string productId)
		{
			lock (mSyncRoot)
			{
				mPaidProducts.Add(productId);
			}
		}
	}
}
