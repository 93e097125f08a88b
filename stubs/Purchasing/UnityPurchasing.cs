// Stand-in for Unity IAP's set-up and store (UnityEngine.Purchasing; no store here): products come with a price, and every purchase fails as unpaid unless a test turns on StandardPurchasingModule.TestPurchaseSucceeds.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		// Off: each purchase ends in OnPurchaseFailed(PaymentDeclined). Only a test sets it, to have purchases paid.
		public static bool TestPurchaseSucceeds;

		// The price every product is listed with.
		public const string PriceString = "$0.99";

		// The store whose identifiers are used (the game is the Google Play build).
		public const string StoreName = "GooglePlay";

		private static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance()
		{
			if (instance == null)
				instance = new StandardPurchasingModule();
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		private ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs == null ? id : storeIDs.ForStore(StandardPurchasingModule.StoreName, id);
			definitions.RemoveAll(d => d.id == id);
			definitions.Add(new ProductDefinition(id, storeId));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Answers at once: OnInitialized with every product added, or OnInitializeFailed when there are none.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.definitions.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			List<Product> products = new List<Product>();
			foreach (ProductDefinition d in builder.definitions)
				products.Add(new Product(d, new ProductMetadata(StandardPurchasingModule.PriceString)));
			Store store = new Store(listener, new ProductCollection(products));
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;

			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			// Answers at once: unpaid (PaymentDeclined), or paid through ProcessPurchase when a test allows it.
			public void InitiatePurchase(Product product)
			{
				if (StandardPurchasingModule.TestPurchaseSucceeds)
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>()
			{
				return this is T ? (T)(object)this : default(T);
			}

			// Nothing was ever paid, so there is nothing to restore.
			public void RestoreTransactions(System.Action<bool> callback)
			{
				if (callback != null)
					callback(true);
			}
		}
	}
}
