// Stands in for Unity IAP (UnityEngine.Purchasing): a billing stand-in with no store behind it.
// Initialization succeeds at once with the products the builder registers. Every purchase answers
// unpaid (OnPurchaseFailed with PaymentDeclined); only a test's own call to
// UnityPurchasing.PayNextPurchase (stand-in only) lets one purchase of that product through to
// ProcessPurchase. Its receipt is never valid (see Security.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	/// <summary>Store-specific ids of one product: id to store names.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> store_to_id_ = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores)
			{
				store_to_id_[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return store_to_id_.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		/// <summary>No store gives prices here: empty.</summary>
		public string localizedPriceString { get; internal set; } = string.Empty;
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; } = new ProductMetadata();
		/// <summary>
		/// Always true in this stub, unlike Unity IAP, which sets it from what the store returns
		/// for the product.
		/// </summary>
		public bool availableToPurchase { get; internal set; } = true;
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		private readonly List<Product> products_ = new List<Product>();

		internal ProductCollection(IEnumerable<Product> products)
		{
			products_.AddRange(products);
		}

		public Product WithID(string id)
		{
			return products_.Find((p) => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static StandardPurchasingModule instance_;

		public static StandardPurchasingModule Instance()
		{
			if (null == instance_)
			{
				instance_ = new StandardPurchasingModule();
			}
			return instance_;
		}
	}

	public class ConfigurationBuilder
	{
		private readonly List<ProductDefinition> products_ = new List<ProductDefinition>();
		private readonly GooglePlayConfiguration google_play_ = new GooglePlayConfiguration();

		private ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			// The modules are ignored in this stub; in Unity IAP the module decides which store
			// the products are bought from.
			return new ConfigurationBuilder();
		}

		internal IEnumerable<ProductDefinition> products { get { return products_; } }

		public T Configure<T>() where T : IStoreConfiguration
		{
			if (google_play_ is T)
			{
				return (T)(object)google_play_;
			}
			throw new ArgumentException("no such store configuration: " + typeof(T).Name);
		}

		/// <summary>Registers a product; its store-specific id is the first one given, else id.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string store_id = id;
			if (null != storeIDs)
			{
				foreach (var pair in storeIDs)
				{
					store_id = pair.Value;
					break;
				}
			}
			products_.RemoveAll((p) => p.id == id);
			products_.Add(new ProductDefinition(id, store_id, type));
			return this;
		}

		private class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			public string publicKey { get; private set; }

			public void SetPublicKey(string key) { publicKey = key; }
		}
	}

	public static class UnityPurchasing
	{
		// Product ids the test has paid for, one purchase each.
		private static readonly List<string> paid_ = new List<string>();

		/// <summary>Initializes at once: the listener gets OnInitialized with the builder's products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var products = new List<Product>();
			foreach (var definition in builder.products)
			{
				products.Add(new Product(definition));
			}
			// Calls OnInitialized before returning and never calls OnInitializeFailed, unlike
			// Unity IAP, which answers later, once the store has returned its products.
			listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
		}

		/// <summary>Stand-in only, for tests: the next purchase of this product is paid.</summary>
		public static void PayNextPurchase(string productId)
		{
			paid_.Add(productId);
		}

		/// <summary>Stand-in only, for tests: forgets every payment not yet used.</summary>
		public static void ClearPayments()
		{
			paid_.Clear();
		}

		private class StoreController : IStoreController
		{
			private readonly IStoreListener listener_;

			public StoreController(IStoreListener listener, ProductCollection products)
			{
				listener_ = listener;
				this.products = products;
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				if (null == product || null == products.WithID(product.definition.id))
				{
					listener_.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
					return;
				}
				if (!paid_.Remove(product.definition.id))
				{
					listener_.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.transactionID = Guid.NewGuid().ToString("N");
				// Unity IAP's receipt keys, plus the product ids, which the game's receipt reader also reads.
				product.receipt = string.Format("{{\"Store\":\"StandIn\",\"TransactionID\":\"{0}\",\"Payload\":\"\",\"product_id\":\"{1}\",\"store_product_id\":\"{2}\"}}",
					product.transactionID, Escape(product.definition.id), Escape(product.definition.storeSpecificId));
				// What ProcessPurchase returns is ignored in this stub; in Unity IAP, Pending
				// keeps the purchase open until the game confirms it, and the purchase is
				// delivered again on the next initialization.
				listener_.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}

		private static string Escape(string text)
		{
			return (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		private class ExtensionProvider : IExtensionProvider
		{
			private readonly AppleExtensions apple_ = new AppleExtensions();

			public T GetExtension<T>() where T : IStoreExtension
			{
				if (apple_ is T)
				{
					return (T)(object)apple_;
				}
				return default(T);
			}
		}

		/// <summary>No Apple store here: a restore restores nothing and answers false.</summary>
		private class AppleExtensions : IAppleExtensions
		{
			public void RestoreTransactions(Action<bool> callback)
			{
				if (null != callback)
				{
					callback(false);
				}
			}

			/// <summary>
			/// The callback is never kept or called in this stub, unlike Unity IAP, which calls it
			/// when Apple defers a purchase that is waiting for approval.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback)
			{
			}
		}
	}
}

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}

	public interface IStoreExtension
	{
	}

	public interface IStoreConfiguration
	{
	}
}
