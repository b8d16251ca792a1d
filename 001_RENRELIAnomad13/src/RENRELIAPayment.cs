/*
 * Starts in-app purchases and product lookups by forwarding them to static Java methods through
 * RENRELIAAndroidManager.CallStatic. Purchase registers its callback and then returns the bool
 * that the Java call gives back at once, while the outcome arrives later through OnPurchase.
 * Product queries return nothing and reply only through their callbacks. Every method is static,
 * so the empty public constructor creates an instance that carries no state.
 */
using System.Collections.Generic;
using System;
using EVDANO.Renrelia;

public class RENRELIAPayment {

	//##################################################################################
	// Interfaces
	//##################################################################################

	public interface RENRELIAPurchaseCB {
		void OnPurchase(RENRELIAResult result);
	}
	
	public interface RENRELIAProductInfosCB {
		void onProductInfos(List<RENRELIAPaymentProductInfo> productInfos, RENRELIAResult result);
	}
	
	/// <summary>
	/// The Google lookup returns only a list, with no RENRELIAResult, so a failure cannot be told apart
	/// from an empty list here.
	/// </summary>
	public interface RENRELIAGoogleProductInfoCB {
		void onProductInfos(List<GoogleProductInfo> googleProductInfoList);
	}
	
	public interface RENRELIAStoreProductInfoCB {
		void onProductInfos(List<StoreProductInfo> storeProductInfoList);
	}
	
	//##################################################################################
	// Constructors
	//##################################################################################

    public RENRELIAPayment () {
	}
	
	//##################################################################################
	// Methods
	//##################################################################################
	
	public static bool Purchase (string productId, RENRELIAPayment.RENRELIAPurchaseCB callback) {
		// The bool comes straight from the Java call and is separate from the RENRELIAResult later
		// given to OnPurchase. The callback is registered before the call whatever that bool turns
		// out to be.
		RENRELIALog.Debug(String.Format("Purchase. Product ID : {0}", productId));

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		return renrelia_payment_purchase(productId, cbIndex);
	}
	
	/// <summary>
	/// Adding receiverMemberNo, a long, routes the purchase to a separately named Java method,
	/// renrelia_payment_purchase2.
	/// </summary>
	public static bool Purchase (string productId, long receiverMemberNo, RENRELIAPayment.RENRELIAPurchaseCB callback) {
		RENRELIALog.Debug(String.Format("Purchase. Product ID : {0}, Member no : {1}", productId, receiverMemberNo));

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		return renrelia_payment_purchase2(productId, receiverMemberNo, cbIndex);
	}	
	
	/// <summary>
	/// No callback is registered here; the only outcome is the bool returned by Java.
	/// </summary>
	public static bool ClosePaymentService () {
		RENRELIALog.Debug("Close payment service");
		return renrelia_payment_closePaymentService();
	}
	
	public static void requestProductInfos (RENRELIAPayment.RENRELIAProductInfosCB callback) {
		RENRELIALog.Debug("Request product infos");

		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_payment_requestProductInfos(cbIndex);
	}

	public static void requestGoogleIabProductInfos (List<string> productIdList, RENRELIAPayment.RENRELIAGoogleProductInfoCB callback) {
		RENRELIALog.Debug(String.Format("Request Google IAB product infos"));
		
		int cbIndex = RENRELIACallbackHandler.RegisterCallback(callback);
		
		// A null list throws NullReferenceException at productIdList.Count, after the callback is
		// already registered. The loop copies in enumeration order, so ["a","b"] becomes an array
		// with a at index 0 and b at 1, and an empty list still sends a zero-length array.
		string[] productIds = new string[productIdList.Count];
		
		int i = 0;
		foreach (string id in productIdList) {
			productIds [i] = id;
			i++;			
		}
		
		renrelia_payment_requestGoogleIabProductInfos (productIds, cbIndex);
	}
	
	//##################################################################################
	// JNI methods
	//##################################################################################

	public static bool renrelia_payment_purchase (string productId, int handlerNum) {
	   // CallStatic<bool> hands the Java method's boolean result back to Purchase.
	   return RENRELIAAndroidManager.CallStatic<bool>("renrelia_payment_purchase", productId, handlerNum);
	}
	
	public static bool renrelia_payment_purchase2 (string productId, long receiverMemberNo, int handlerNum) {
	   return RENRELIAAndroidManager.CallStatic<bool>("renrelia_payment_purchase2", productId, receiverMemberNo, handlerNum);
	}
	
	public static bool renrelia_payment_closePaymentService () {
	   // Passes nothing but the Java method name.
	   return RENRELIAAndroidManager.CallStatic<bool>("renrelia_payment_closePaymentService");
	}

	public static void renrelia_payment_requestProductInfos (int handlerNum) {
	  RENRELIAAndroidManager.CallStatic("renrelia_payment_requestProductInfos", handlerNum);
	}
	
	public static void renrelia_payment_requestGoogleIabProductInfos (string[] productIds, int handlerNum) {
      RENRELIAAndroidManager.CallStatic("renrelia_payment_requestGoogleIabProductInfos", productIds, handlerNum);
	}
}

/// <summary>
/// Plain field holder, the element type of the list passed to RENRELIAStoreProductInfoCB.
/// </summary>
public class StoreProductInfo
{
	public string mProductIdentifier;
    public string mPriceLocale;
    public string mPrice;
    public string mlocalizedDescription;
    public string mlocalizedTitle;
    public string mCurrencyCode;
    public string mCurrencyIsoCode;
}

/// <summary>
/// Plain field holder for one Google in-app product returned through RENRELIAGoogleProductInfoCB.
/// </summary>
public class GoogleProductInfo
{
	public string mProductId;
    public string mType;
    public string mPrice;
    public string mTitle;
    public string mDescription;
    public string mCurrencyCode;
}
