/*
 * Stands in for the in-app billing plug-in (not the plug-in itself): BuyProduct logs the request
 * and answers unpaid, so nothing is bought and no coins are credited.
 */
using UnityEngine;

public class RRInappBillingPluginKit {
	public static void BuyProduct(string product_id) {
		Debug.Log("BuyProduct " + product_id + ": unpaid");
	}
}
