// Stand-in for the device's app store (in-app billing), which can't be reached here: it answers every purchase
// unpaid. Only a test's own call to PayNextPurchase lets the next purchase be paid.
using System;
using System.Collections.Generic;

public static class AppStore
{
	public static List<string> products = new List<string>();
	private static bool payNext;
	
	public static void RequestProducts(string[] productIds)
	{
		products.AddRange(productIds);
	}
	
	public static void PayNextPurchase()
	{
		payNext = true;
	}
	
	public static void Purchase(string productId, Action<string> paid, Action<string> failed)
	{
		if(!products.Contains(productId))
		{
			failed("unknown product " + productId);
		}
		else if(payNext)
		{
			payNext = false;
			paid(productId);
		}
		else
		{
			failed("payment not made for " + productId);
		}
	}
}
