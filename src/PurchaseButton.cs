/*
 * Binds a button to one product from the PurchaseIds table, chosen by code. Awake resolves the
 * store id, and Start wires the click to a purchase. Start also fills the price label with the
 * store's localized price, only if the store knows the product and returns metadata, and fills the
 * amount label with the product's coins.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class PurchaseButton : MonoBehaviour {

	public PurchaseIds.codes code = PurchaseIds.codes.no_ads;
	string productId;

	Button button;

	public Text amount;
	public Text price;

	void Awake(){
		productId = PurchaseIds.GetProductByCode (code).id;
	}

	void Start () {
		button = GetComponent<Button> ();
		if (button != null)
			button.onClick.AddListener (PurchaseProduct);

		if ( price != null && InAppPurchaseManager.instance.GetProductById(productId) != null ) {
			UnityEngine.Purchasing.ProductMetadata data = InAppPurchasing.GetProductLocalizedData (InAppPurchaseManager.instance.GetProductById(productId).Name);
			if( data != null ){
				price.text = data.localizedPriceString;
			}
		}

		if (amount != null)
			amount.text = PurchaseIds.GetProductByCode (code).coins.ToString();
	}

	/// <summary>
	/// Purchases the product.
	/// </summary>
	public void PurchaseProduct(){
		InAppPurchaseManager.instance.Purchase( productId );
	}
		
}
