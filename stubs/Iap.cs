// Stand-in for the store's in-app billing: there is no store here, so every purchase answers
// unpaid and nothing is granted.
using System;
using UnityEngine;

public class Iap : MonoBehaviour
{
	// The last sku asked for.
	public string lastSku;

	public void Launch(string sku)
	{
		lastSku = sku;
		Console.WriteLine("Purchase of " + sku + ": not paid");
	}
}
