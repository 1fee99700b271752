// Stand-in for the in-app purchase service on the "_var" object. It answers unpaid: no purchase
// goes through here, and it never reports one.
using UnityEngine;

public class purchaseService : MonoBehaviour
{
	void BuyNonConsumable(string productId) { Engine.Out.WriteLine("purchase " + productId + ": not paid"); }
}
