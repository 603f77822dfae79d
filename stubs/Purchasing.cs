// Stand-in for the in-app purchasing service (UnityEngine.Purchasing; billing, not rebuilt). It
// answers unpaid: Initialize hands the listener a controller with the configured products,
// InitiatePurchase fails, RestoreTransactions hands ProcessPurchase only the products that a
// test's own call marked as owned, RefreshAppReceipt fails. A scene's store button (IAPButton) asks
// the same store: only a product that a test's own call marked completes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
		void RefreshAppReceipt(Action<string> successCallback, Action errorCallback);
	}
	public interface IMoolahExtension : IStoreExtension { }
	public interface ISamsungAppsExtensions : IStoreExtension { }
	public interface IMicrosoftExtensions : IStoreExtension { }

	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, string store) => ids[store] = id;
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		/// <summary>
		/// This is true for every product here; in Unity IAP it is true only when the store's
		/// product data offered the item for sale.
		/// </summary>
		public bool availableToPurchase => true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The storeIDs argument is ignored here, and the store-specific ID is the product ID
			// itself; Unity IAP uses the ID given for the store the app runs on.
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static readonly HashSet<string> owned = new HashSet<string>();

		/// <summary>Test-side only: the store will report this product as bought by this player.</summary>
		public static void MarkOwnedForTest(string productId) => owned.Add(productId);
		internal static void Reset() => owned.Clear();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products);
			// The listener hears OnInitialized before Initialize returns, with nothing fetched
			// from a store; in Unity IAP initialization finishes later, asynchronously.
			listener.OnInitialized(store, store);
		}

		sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

			public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);

			public void RestoreTransactions(Action<bool> callback)
			{
				foreach (Product p in products.all.Where(p => owned.Contains(p.definition.id)).ToList())
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
				callback(true);
			}

			public void RefreshAppReceipt(Action<string> successCallback, Action errorCallback) => errorCallback();
		}
	}

	/// <summary>The store button that codeless purchasing puts into a scene: a tap buys its product.</summary>
	public class IAPButton : MonoBehaviour
	{
		public string productId;
		/// <summary>
		/// These events pass no arguments here; Unity's IAPButton hands the Product to its
		/// listeners, and on failure the reason too.
		/// </summary>
		public Events.UnityEvent onPurchaseComplete = new Events.UnityEvent();
		public Events.UnityEvent onPurchaseFailed = new Events.UnityEvent();

		public void PurchaseProduct()
		{
			if (UnityPurchasing.owned.Contains(productId)) { onPurchaseComplete.Invoke(); return; }
			Debug.Log("Purchase failed: " + productId + ", " + PurchaseFailureReason.PurchasingUnavailable);
			onPurchaseFailed.Invoke();
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class CrossPlatformValidator { }
}
