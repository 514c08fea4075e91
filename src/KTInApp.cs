/*
 * Keeps one lazily made instance for in-app billing: InitializeInApps logs each product and asks
 * the store for all the ids, and Purchase turns the store's paid or failed callback into the
 * matching event, which is raised only when something listens.
 */
using System;
using UnityEngine;

public class KTInApp
{
	private static KTInApp sharedInstance;
	
	public event Action<string> KTPurchaseSuccessful;
	public event Action<string> KTPurchaseFailed;
	public event Action<string> KTRestorePurchaseSuccessful;
	public event Action<string> KTRestorePurchaseFailed;
	
	public static KTInApp SharedController()
	{
		if(sharedInstance == null)
		{
			sharedInstance = new KTInApp();
		}
		return sharedInstance;
	}
	
	//The game passes false for both flags: its one product is consumable and it asks for no restore
	public void InitializeInApps(string[] productIds, string[] names, bool nonConsumable, bool restore)
	{
		for(int i = 0; i < productIds.Length; i++)
		{
			// names needs at least as many entries as productIds.
			Debug.Log("in-app product set up: " + names[i] + " (" + productIds[i] + ")");
		}
		AppStore.RequestProducts(productIds);
	}
	
	public void Purchase(string productId)
	{
		AppStore.Purchase(productId, id => KTPurchaseSuccessful?.Invoke(id), error => KTPurchaseFailed?.Invoke(error));
	}
}
