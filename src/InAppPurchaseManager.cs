/*
 * Wraps the in-app purchasing library in one instance that survives scene loads. Purchase looks up
 * a product by its Id and hands the library its Name. The library's completed and failed events
 * are both wrapped in a PurchaseResult and passed through one handler. That handler logs them and
 * raises the static OnFinishedPurchase with the success flag and the product Id, which other
 * components listen to.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class InAppPurchaseManager : MonoBehaviour {

	public static InAppPurchaseManager instance;
	public delegate void EventHandlerResult(bool success, string id);
	/// <summary>
	/// A static field rather than an event, so any class can add handlers without an instance.
	/// </summary>
	public static EventHandlerResult OnFinishedPurchase;

	public static void NotifyFinishedPurchase( bool success, string id ) {
		if (OnFinishedPurchase != null)
			OnFinishedPurchase (success, id);
	}

	void OnEnable(){
		InAppPurchasing.PurchaseCompleted += OnPurchaseComplete;
		InAppPurchasing.PurchaseFailed += OnPurchaseFailed;
	}

	void OnDisable(){
		InAppPurchasing.PurchaseCompleted -= OnPurchaseComplete;
		InAppPurchasing.PurchaseFailed -= OnPurchaseFailed;
	}

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start(){
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Restore the previous purchases.
	/// </summary>
	public void RestorePurchases(){
		InAppPurchasing.RestorePurchases ();
	}

	/// <summary>
	/// Buy the product. 
	/// </summary>
	public void Purchase(string id ){
		// Does nothing until the library is initialized; no analytics event is sent in that case.
		if (!IsConnected())
			return;

		IAPProduct ia1 = GetProductById(id);

		InAppPurchasing.Purchase (ia1.Name);
		AnalyticsManager.instance.SendEvent("InAppPurchase", "Open Purchase", id, -1 );
	}

	public class PurchaseResult{
		public IAPProduct product;
		public bool isSuccess = false;

		public PurchaseResult(IAPProduct _product, bool _isSuccess ){
			product = _product;
			isSuccess = _isSuccess;
		}
	}

	/// <summary>
	/// Only successes are sent to analytics, but listeners hear about both outcomes.
	/// </summary>
	void OnPurchaseFlowFinishedAction( PurchaseResult result ){
		if (result.isSuccess) {
			Debug.Log ("Product " + result.product.Id + " purchase Success");
			AnalyticsManager.instance.SendEvent("InAppPurchase", "Purchased", result.product.Id, -1 );
		}else{
			Debug.Log ("Product " + result.product.Id + " purchase Failed");
		}

		NotifyFinishedPurchase (result.isSuccess, result.product.Id);
	}

	void OnPurchaseComplete (IAPProduct product){
		PurchaseResult currentPR = new PurchaseResult(product, true);
		OnPurchaseFlowFinishedAction (currentPR);
	}
	void OnPurchaseFailed (IAPProduct product){
		PurchaseResult currentPR = new PurchaseResult(product, false);
		OnPurchaseFlowFinishedAction (currentPR);
	}


	/// <summary>
	/// Determines whether this instance is connected.
	/// </summary>
	public bool IsConnected(){
		return InAppPurchasing.IsInitialized ();
	}

	public List<IAPProduct> GetInAppProducts(){
		IAPProduct[] products = InAppPurchasing.GetAllIAPProducts ();

		List<IAPProduct> productList = new List<IAPProduct> ();
		foreach (IAPProduct product in products) {
			productList.Add (product);
		}

		return productList;
	}

	/// <summary>
	/// Linear scan for the first exact Id match; returns null when no product has that Id.
	/// </summary>
	public IAPProduct GetProductById( string id ){
		IAPProduct pd = null;

		IAPProduct[] products = InAppPurchasing.GetAllIAPProducts ();

		foreach (IAPProduct product in products) {
			if (product.Id == id) {
				pd = product;
				break;
			}
		}

		return pd;
	}

}
