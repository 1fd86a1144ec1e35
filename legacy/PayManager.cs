/*
 * Handles Unity IAP store callbacks and passes paid purchases on to the game as a 1-based product
 * number. PRODUCTS, PRODUCTS2 and PRICES are parallel seven-entry arrays. A store purchase is
 * matched by its position in PRODUCTS, while PurchaseProduct buys through SDKManager.OnPay using
 * PRODUCTS2 and PRICES at the same index.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class PayManager : Singleton<PayManager>,IStoreListener {

	private IStoreController controller;
	private IExtensionProvider extensions;

	public static string[] PRODUCTS = {"50_yuan","200_yuan","500_yuan"
		,"60_yuan","240_yuan","600_yuan","300_yuan.cookie"};

	public static string[] PRODUCTS2 = {"TOOL1","TOOL4","TOOL5",
		"TOOL6","TOOL7","TOOL8","TOOL9"};

	public static int[] PRICES = {6 , 30 , 68
		,6 ,30 ,68 ,36};

	void Awake()
	{
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.LogFormat("OnInitialized {0}, {1}", controller, extensions);
		// Kept for later store calls; both stay null until initialization succeeds.
		this.controller = controller;
		this.extensions = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed");
		switch (error) {
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:

			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:

			Debug.Log("No products available for purchase!");
			break;
		}
	}

	private bool m_PurchaseInProgress;

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		Debug.Log("Purchase success: " + e.purchasedProduct.definition.id);
		m_PurchaseInProgress = false;

		string pid = e.purchasedProduct.definition.id;
		// Reports the position plus one, so "200_yuan" at index 1 sends 2. An id that is not
		// listed sends nothing, but the purchase is still returned as Complete.
		for(int i=0;i<PRODUCTS.Length;i++)
		{
			if(pid == PRODUCTS[i])
			{
				Utils.CallMethod("sdk_manager","payfinished",new object[]{i+1});
				break;
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product item, PurchaseFailureReason r)
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(r);
		Utils.CallMethod("sdk_manager","payfailed",new object[]{});
		m_PurchaseInProgress = false;
	}

	/// <summary>
	/// Index 2 passes "TOOL5" with price 68, and an index outside 0 to 6 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void PurchaseProduct(int index)
	{
		Singleton<SDKManager>.Instance.OnPay(PRODUCTS2[index],PRICES[index]);
	}
}
