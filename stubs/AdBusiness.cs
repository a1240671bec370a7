// Stand-in for the Android side's Java class com.csxluh.kuar.business.AdBusiness, reached through
// AndroidJavaObject: it prints the ads it is asked to show. A reward comes back as Android sends it,
// by UnitySendMessage("AndroidCustomAPI", "OnRewardCall", "reward") (the player's android command).
using System;

public class AdBusiness
{
	public static void showIAd()
	{
		Console.WriteLine("AdBusiness: interstitial ad shown");
	}

	public static void showBAd()
	{
		Console.WriteLine("AdBusiness: banner ad shown");
	}

	public static bool isVideoReady(string tag)
	{
		return true;
	}
}
