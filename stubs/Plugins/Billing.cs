// Stand-in for the billing plugin (GoogleIAB, namespace Prime31) and the game's in-app purchase list.
// Billing keeps each purchase request and answers unpaid: nothing here grants a purchase.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static readonly List<string> Requests = new List<string>();
	static GoogleIAB() { EngineHost.OnReset += Requests.Clear; }

	public static void purchaseProduct(string sku)
	{
		Requests.Add(sku);
		Debug.Log("Billing: " + sku + " not paid");
	}
}

namespace Prime31
{
	// The scripts import this namespace but call nothing in it.
	static class Namespace { }
}

public class OBMENOInApps : MonoBehaviour
{
	public string[] allSkus;

	public static OBMENOInApps Instance { get { return FindObjectOfType<OBMENOInApps>(); } }
}
