// Stand-in for the VoodooSauce ads, store and consent SDK: it shows nothing, prints what it was asked
// and answers unpaid. Only a test's own call to SetPaidForTest makes it paid; then a purchase
// completes through the VoodooPurchaseDelegate on the GameManager object.
using System;
using UnityEngine;

public class VoodooSauce
{
	static bool s_Paid;

	public static void SetPaidForTest(bool paid)
	{
		s_Paid = paid;
	}

	public static bool IsPremium()
	{
		return s_Paid;
	}

	public static void EnablePremium()
	{
	}

	public static void Purchase(string productId)
	{
		if (!s_Paid) {
			Console.WriteLine("VoodooSauce: the purchase of " + productId + " did not complete");
			return;
		}
		VoodooPurchaseDelegate.s_Instance.onPurchaseComplete(productId);
	}

	public static void RestorePurchases()
	{
		Console.WriteLine("VoodooSauce: no purchases to restore");
	}

	public static void RequestGdprApplicability(Action<bool> callback)
	{
		callback(true);
	}

	public static void ShowGDPRSettings(Action onClose)
	{
		Console.WriteLine("VoodooSauce: privacy settings shown");
	}

	public static void ShowCrossPromo(Action onShown)
	{
		Console.WriteLine("VoodooSauce: cross promo shown");
	}

	public static void HideCrossPromo()
	{
		Console.WriteLine("VoodooSauce: cross promo hidden");
	}

	public static void HideBanner()
	{
		Console.WriteLine("VoodooSauce: banner hidden");
	}
}

public class VoodooPurchaseDelegate : MonoBehaviour
{
	internal static VoodooPurchaseDelegate s_Instance;

	public Action<string> onPurchaseComplete;

	void Awake()
	{
		s_Instance = this;
	}
}
