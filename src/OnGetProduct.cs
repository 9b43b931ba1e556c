/*
 * On a successful purchase of a listed product, adds its coins and, for no_ads or when
 * anyPurchaseRemoveAds is set, saves true under "topsecret".
 */
using UnityEngine;
using EasyMobile;

public class OnGetProduct : MonoBehaviour {

	public bool anyPurchaseRemoveAds = false;

	void OnEnable(){
		InAppPurchaseManager.OnFinishedPurchase += GetProduct;
	}

	void OnDisable(){
		InAppPurchaseManager.OnFinishedPurchase -= GetProduct;
	}

	void GetProduct( bool success, string id ){
		if (!success || !PurchaseIds.CheckIfIdExists (id))
			return;

		PurchaseIds.ProductInfo prod = PurchaseIds.GetProductById (id);

		GuiManager.coins += prod.coins;


		if (anyPurchaseRemoveAds || prod.code == PurchaseIds.codes.no_ads)
			SerializationManager.SaveFile ("topsecret", true);
	}
	
}
