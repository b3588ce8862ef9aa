/*
 * Registers the configured products with Unity IAP and turns its store callbacks into overridable
 * hooks grouped by product type. InitPurchages builds the catalog and starts initialization.
 * OnInitialized stores the controller and extensions in static fields shared by all instances,
 * then calls OnInit. BuyProductID records the requested ID and index in static fields before
 * starting the purchase. ProcessPurchase compares the delivered product against them to pick the
 * hook and pass the index back. Receipt checks and buying both need initialization to have
 * finished.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.Purchasing.Extension;

namespace SyvaDor.Purchase
{
	public class YPurchaseListener : MonoBehaviour, IStoreListener 
	{
		[SerializeField]
		protected string[] mm_productIDConsumable;
		[SerializeField]
		protected string[] mm_productIDNonConsumable;
		[SerializeField]
		protected string[] mm_productIDSubscription;

		private static IStoreController    m_StoreController;
		private static IExtensionProvider  m_StoreExtensionProvider;

		private static string             m_product;
		private static int                m_idProductInt;

		//Protected methods

		protected void InitPurchages()
		{
			// Initialization runs only while no controller is stored, so a second instance reuses
			// the first store setup.
			if (m_StoreController == null) {

				if (IsInitialized()) { 
					return; 
				}
				ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

				for (int i = 0; i < mm_productIDConsumable.Length; i++) {
					builder.AddProduct(mm_productIDConsumable[i], ProductType.Consumable);
				}

				for (int i = 0; i < mm_productIDNonConsumable.Length; i++) {
					builder.AddProduct(mm_productIDNonConsumable[i], ProductType.NonConsumable);
				}

				for (int i = 0; i < mm_productIDSubscription.Length; i++) {
					// Every subscription gets the same store-specific ID overrides, keyed by store
					// name.
					IDs storeIds = new IDs();
					storeIds.Add("com.unity3d.subscription.new", new string[] { "AppleAppStore" });
					storeIds.Add("com.unity3d.subscription.original", new string[] { "GooglePlay" });
					builder.AddProduct(mm_productIDSubscription[i], ProductType.Subscription, storeIds);
				}

				// Completion arrives later through OnInitialized or OnInitializeFailed.
				UnityPurchasing.Initialize(this, builder);
			}
		}			

		public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)		
		{
			OnLogMessage("OnInitialized: PASS");

			// Retrieve a reference to IStoreController.
			m_StoreController         = _controller;
			// Retrieve a reference to IExtensionProvider if implementing more store specific.
			m_StoreExtensionProvider  = _extensions;

			OnInit(true, _controller);	
		}

		public void OnInitializeFailed(InitializationFailureReason error) 
		{
			OnLogMessage("OnInitializeFailed :" + error);

			// The controller passed on is null here, so OnInit overrides must check the flag
			// before using it.
			OnInit(false, null);	
		}
			
		private bool IsInitialized()
		{	
			return (m_StoreController != null && m_StoreExtensionProvider != null);
		}

		protected bool CheckStatusPurchases(string _id)
		{
			// Before a successful initialization m_StoreController is null, and this lookup
			// throws.
			Product p = m_StoreController.products.WithID(_id);

			if (p.hasReceipt) {
				return true;
			} else {
				return false;
			}
		}
			
		protected void BuyProductID(string _idProduct, int _idProductInt)
		{
			if (IsInitialized()) {

				Product product = m_StoreController.products.WithID(_idProduct);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase) {
					// The pending ID and index last only until the next ProcessPurchase, and a
					// newer request overwrites them, so only the latest buy can be matched.
					m_product = _idProduct;
					m_idProductInt = _idProductInt;

					m_StoreController.InitiatePurchase(product);
				}
				// Otherwise ...
				else {
					m_product = string.Empty;
					// An index of -1 marks that no valid buy request is pending.
					m_idProductInt = -1;

					OnLogMessage("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else {
				m_product = string.Empty;
				m_idProductInt = -1;

				OnLogMessage("BuyProductID FAIL. Not initialized.");
			}
		}
			
		public void RestorePurchases()
		{
			// If Purchasing has not yet been set up ...
			if (!IsInitialized()) {
				// ... stop restoring.
				return;
			}

			// If we are running on an Apple device ... 
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
				// ... begin restoring purchases
				OnLogMessage("RestorePurchases started ...");

				// Fetch the Apple store-specific subsystem.
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

				// Begin the asynchronous process 

				apple.RestoreTransactions((result) => {
					// The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
					OnLogMessage("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
			}
			// Otherwise ...
			else {
				// We are not running on an Apple device. No work is necessary to restore purchases.
				OnLogMessage("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
		{
			// A delivery is routed only when both its type and its ID match the pending request.
			// For example, BuyConsumable(1) with IDs moneysmall and moneybig stores moneybig and
			// 1; a consumable delivery for moneybig then reaches OnPurchaseConsumable with index
			// 1.
			if (_args.purchasedProduct.definition.type == ProductType.Consumable && String.Equals(_args.purchasedProduct.definition.id, m_product, StringComparison.Ordinal)) {
					
				OnPurchaseConsumable(_args, m_idProductInt);

			} else if (_args.purchasedProduct.definition.type == ProductType.NonConsumable && String.Equals(_args.purchasedProduct.definition.id, m_product, StringComparison.Ordinal)) {

				OnPurchaseNonConsumable(_args, m_idProductInt);

			} else if (_args.purchasedProduct.definition.type == ProductType.Subscription && String.Equals(_args.purchasedProduct.definition.id, m_product, StringComparison.Ordinal)) {

				OnPurchaseSubscription(_args, m_idProductInt);
			}
			 else {
				// Any other delivery, such as one with no matching buy request in this session, is
				// only logged.
				OnLogMessage(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", _args.purchasedProduct.definition.id));
			}
		
			// After every delivery, matched or not, the pending ID is replaced and the index is
			// reset to -1.
			m_product = "prostoLevoeZnacheni";
			m_idProductInt = -1;


			// Complete is returned for every delivery, including unrecognized ones, so the store
			// treats each one as finished.
			return PurchaseProcessingResult.Complete;
		}
			
		public void OnPurchaseFailed(Product _product, PurchaseFailureReason _failureReason)
		{	
			// Failures carry no index, and the pending ID and index stay set until the next
			// request or delivery.
			OnPurchaseError(_product, _failureReason);
		}

		//Virtual methods

		protected virtual void OnInit(bool _isInit, IStoreController _controller)
		{	
		}

		protected virtual void OnPurchaseConsumable(PurchaseEventArgs _args, int _idProductInt)
		{	
		}

		protected virtual void OnPurchaseNonConsumable(PurchaseEventArgs _args, int _idProductInt)
		{
		}

		protected virtual void OnPurchaseSubscription(PurchaseEventArgs _args, int _idProductInt)
		{
		}

		protected virtual void OnPurchaseError(Product _product, PurchaseFailureReason _failureReason)
		{
		}

		protected virtual void OnLogMessage(string _logMessage)
		{
		}
	}
}
