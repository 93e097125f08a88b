// Stand-in for Unity IAP's product types (UnityEngine.Purchasing; the package is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Offers only ProductType.Consumable, where Unity IAP also has NonConsumable and Subscription,
	/// and marks every product available to purchase, not only those the store returned.
	/// </summary>
	public enum ProductType
	{
		Consumable
	}

	// Store-specific identifiers of one product: Add(id, store, ...) names the id a store knows it by.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				idByStore[store] = id;
		}

		internal string ForStore(string store, string fallback)
		{
			string id;
			return idByStore.TryGetValue(store, out id) ? id : fallback;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return idByStore.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }

		public ProductMetadata(string priceString)
		{
			localizedPriceString = priceString;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		private readonly List<Product> products;

		internal ProductCollection(List<Product> products) { this.products = products; }

		// The product with this general identifier, or null.
		public Product WithID(string id)
		{
			return products.Find(p => p.definition.id == id);
		}
	}
}
