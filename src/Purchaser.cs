/*
 * Wraps Unity IAP. InitializePurchasing registers every ProductID as a non-consumable on Google
 * Play and the Apple App Store, and this component receives the IStoreListener callbacks.
 * OnInitialized keeps the controller and extension provider in static fields, so later calls skip
 * initialization, and asks the Apple extension to restore transactions and refresh the receipt.
 * ProcessPurchase turns each known product id into a PlayerPrefs unlock flag, while the button
 * handlers write the same keys directly and also select a character.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Product ids registered at initialization, each used as the same id on both stores; an empty
	/// array registers no products.
	/// </summary>
	public string[] ProductID;
	
	/// <summary>
	/// Static, so the initialized state outlives scene reloads and is shared by every Purchaser;
	/// IsInitialized reads these two.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	private IStoreController m_Controller;
	private IAppleExtensions m_AppleExtensions;
	private IMoolahExtension m_MoolahExtensions;
	private ISamsungAppsExtensions m_SamsungExtensions;
	private IMicrosoftExtensions m_MicrosoftExtensions;
	private bool m_IsGooglePlayStoreSelected;
	private bool m_IsSamsungAppsStoreSelected;
	private bool m_IsCloudMoolahStoreSelected;
	private string m_LastTransationID;
	private string m_LastReceipt;
	private string m_CloudMoolahUserName;
	private bool m_IsLoggedIn;
	private bool m_PurchaseInProgress;
	private UnityEngine.UI.Selectable m_InteractableSelectable;
	private int m_SelectedItemIndex = -1;
	
	
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original";


	UnityEngine.Purchasing.Security.CrossPlatformValidator validator;
	IAppleExtensions extensions;
	IStoreController controller;

	/// <summary>
	/// Starts initialization only when no controller has been stored yet; BuyNonConsumable and
	/// RestorePurchases both come through here.
	/// </summary>
	void InitBruV () {

		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}
			
	public void InitializePurchasing() 
	{
		// Both references are stored together in OnInitialized, so a call after success returns
		// here.
		if (IsInitialized())
		{
			return;
		}
		
		// The standard module chooses the store for the running platform.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		for (int i =0; i < ProductID.Length; i++){
			// For example, ProductID {"a","b"} adds two non-consumables, each mapped to its own id
			// on both stores.
			builder.AddProduct(ProductID[i], ProductType.NonConsumable, new IDs(){{ ProductID[i], GooglePlay.Name }, {ProductID[i], AppleAppStore.Name} });
		}


		// Asynchronous: the result comes back later through OnInitialized or OnInitializeFailed on
		// this component.
		UnityPurchasing.Initialize (this, builder);
	}
	
	
	/// <summary>
	/// True only after OnInitialized has stored both references.
	/// </summary>
	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Only makes sure purchasing is initialized; it starts no purchase itself.
	/// </summary>
	public void BuyNonConsumable()
	{
		
		InitBruV ();
	}

	/// <summary>
	/// Does nothing, without logging, when purchasing is not initialized or the id is unknown or
	/// unavailable.
	/// </summary>
	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);
			
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
		}
	}
	
	
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP.
	public void RestorePurchases()
	{
		// Like BuyNonConsumable, this only triggers initialization; the Apple restore call is made
		// in OnInitialized.
		InitBruV ();
	}
	
	
	//  
	// --- IStoreListener
	//
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Restored purchases are delivered through ProcessPurchase, so they set their unlock flags
		// the same way as new ones.
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) => {
			
			// The first phase of restoration. If no more responses are received on ProcessPurchase then 
			// no purchases are available to be restored.
			
		});
		
		
		// Asks for a fresh app receipt; the success callback only logs it and the failure callback
		// is empty.
		extensions.GetExtension<IAppleExtensions>().RefreshAppReceipt((receipt) => {
			
			Debug.Log(receipt);
			// This is the Apple success callback
			
		}, () => {
			
			// This is the Apple failure callback
			
		});
	}
	
	
	/// <summary>
	/// The static references stay null, so the next InitBruV call tries to initialize again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	
	
	/// <summary>
	/// Compares the purchased id with each known id using an exact, case-sensitive ordinal match
	/// and sets the matching PlayerPrefs key to 1. An unknown id sets nothing.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		

		// Sets NoAds, the same key that TurnOffAds writes.
		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.noads", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("NoAds", 1);
			
		}
		
		//This is the items to purchase
		
		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char2", StringComparison.Ordinal ) )
		{
			// Each key follows the product's numeric suffix: char5 sets Character5Unlocked. The
			// ids run from char2 to char20.
			PlayerPrefs.SetInt("Character2Unlocked", 1);
			
		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char3", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character3Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char4", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character4Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char5", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character5Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char6", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character6Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char7", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character7Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char8", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character8Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char9", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character9Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char10", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character10Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char11", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character11Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char12", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character12Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char13", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character13Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char14", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character14Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char15", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character15Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char16", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character16Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char17", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character17Unlocked", 1);

		}

		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char18", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character18Unlocked", 1);

		}
		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char19", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character19Unlocked", 1);

		}
		if( String.Equals( e.purchasedProduct.definition.id, "com.galrelia.colorattack.char20", StringComparison.Ordinal ) )
		{
			PlayerPrefs.SetInt("Character20Unlocked", 1);

		}


		
		// Complete is returned for every purchase, known id or not, which finishes the transaction
		// with the store.
		return PurchaseProcessingResult.Complete;
	}
	
	
	
	/// <summary>
	/// Only logs the failure, so every flag keeps its earlier value.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	//Button Manager
	
	public void TurnOffAds(){
		// Writes the flag directly, without a store transaction.
		PlayerPrefs.SetInt("NoAds", 1);
	}



	/// <summary>
	/// Each BuyCharN sets CharacterNUnlocked and also makes N the selected character through
	/// WhichCharacter, without a store transaction. ProcessPurchase sets only the unlock flag.
	/// </summary>
	public void BuyChar2(){
		PlayerPrefs.SetInt("Character2Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 2);
		
	}
	public void BuyChar3(){
		PlayerPrefs.SetInt("Character3Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 3);
		
	}
	public void BuyChar4(){
		PlayerPrefs.SetInt("Character4Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 4);
		
	}
	public void BuyChar5(){
		PlayerPrefs.SetInt("Character5Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 5);
		
	}
	public void BuyChar6(){
		PlayerPrefs.SetInt("Character6Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 6);
		
	}
	public void BuyChar7(){
		PlayerPrefs.SetInt("Character7Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 7);
		
	}
	public void BuyChar8(){
		PlayerPrefs.SetInt("Character8Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 8);
		
	}
	public void BuyChar9(){
		PlayerPrefs.SetInt("Character9Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 9);
		
	}
	public void BuyChar10(){
		PlayerPrefs.SetInt("Character10Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 10);
		
	}
	public void BuyChar11(){
		PlayerPrefs.SetInt("Character11Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 11);
		
	}
	public void BuyChar12(){
		PlayerPrefs.SetInt("Character12Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 12);
		
	}
	public void BuyChar13(){
		PlayerPrefs.SetInt("Character13Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 13);
		
	}
	public void BuyChar14(){
		PlayerPrefs.SetInt("Character14Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 14);
		
	}
	public void BuyChar15(){
		PlayerPrefs.SetInt("Character15Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 15);
		
	}
	public void BuyChar16(){
		PlayerPrefs.SetInt("Character16Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 16);
		
	}
	public void BuyChar17(){
		PlayerPrefs.SetInt("Character17Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 17);
		
	}
	public void BuyChar18(){
		PlayerPrefs.SetInt("Character18Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 18);
		
	}
	public void BuyChar19(){
		PlayerPrefs.SetInt("Character19Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 19);
		
	}
	/// <summary>
	/// The last handler; the character numbers 2 to 20 match the product suffixes checked in
	/// ProcessPurchase.
	/// </summary>
	public void BuyChar20(){
		PlayerPrefs.SetInt("Character20Unlocked", 1);
		PlayerPrefs.SetInt("WhichCharacter", 20);
		
	}



	
}
