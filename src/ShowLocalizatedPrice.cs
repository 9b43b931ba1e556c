/*
 * Shows the store's localized price for the product picked by code, wrapped in prefix and suffix,
 * refreshed on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class ShowLocalizatedPrice : MonoBehaviour {

	Text price;
	public PurchaseIds.codes code = PurchaseIds.codes.no_ads;
	IAPProduct inapp;
	[TextArea]
	public string prefix , suffix;

	// Use this for initialization
	void Awake () {
		price = GetComponent<Text> ();
	}
	
	void OnEnable () {
		inapp = InAppPurchaseManager.instance.GetProductById (PurchaseIds.GetProductByCode (code).id);
		// Left unchanged when the store has no such product or returns no metadata.
		if (inapp != null) {
			UnityEngine.Purchasing.ProductMetadata data = InAppPurchasing.GetProductLocalizedData (inapp.Name);
			if( data != null ){
				price.text = prefix + data.localizedPriceString + suffix;
			}
		}
	}
}
