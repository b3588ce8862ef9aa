/*
 * Turns three lists of product IDs into store registration, startup receipt checks and purchase
 * requests on top of YPurchaseListener. Init stores the consumable, non-consumable and
 * subscription ID arrays and then starts store setup. When the listener reports success, OnInit
 * walks each array and hands every index, with its receipt status, to an overridable check hook.
 * The buy methods either look up an ID by index or take it directly, then pass both ID and index
 * to BuyProductID, which remembers them so the later purchase callback can report the same index.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace SyvaDor.Purchase
{
	public class YPurchaseCore : YPurchaseListener
	{	
		//Protected methods

		protected void Init(string[] _idsConsumable, string[] _idsNonConsumable, string[] _idsSubscription)
		{
			// These arrays replace any values set in the Inspector, and they must be assigned
			// before InitPurchages, which reads them to register products.
			mm_productIDConsumable    = _idsConsumable;
			mm_productIDNonConsumable = _idsNonConsumable;
			mm_productIDSubscription  = _idsSubscription;

			InitPurchages();
		}
			
		protected override void OnInit(bool _isInit, IStoreController _controller)
		{
			OnLogMessage("YPurchase created... v_1.0.5");

			// On failure no product is checked, and the controller passed in is null.
			if (_isInit) {
				for (int i = 0; i < mm_productIDConsumable.Length; i++) {
					// Index i is the position in the array, so subclasses can map it back to their
					// own enums.
					OnCheckConsumable(i, CheckStatusPurchases(mm_productIDConsumable[i]) ? true : false, _controller);
				}

				for (int i = 0; i < mm_productIDNonConsumable.Length; i++) {
					OnCheckNonConsumable(i, CheckStatusPurchases(mm_productIDNonConsumable[i]) ? true : false, _controller);
				}

				for (int i = 0; i < mm_productIDSubscription.Length; i++) {
					OnCheckSubscription(i, CheckStatusPurchases(mm_productIDSubscription[i]) ? true : false, _controller);
				}
			}
		}

		protected virtual void OnCheckConsumable(int _index, bool _isOpen, IStoreController _controller)
		{		
		}
	
		protected virtual void OnCheckNonConsumable(int _index, bool _isOpen, IStoreController _controller)
		{
		}

		protected virtual void OnCheckSubscription(int _index, bool _isValidNow, IStoreController _controller)
		{
		}

		//Public methods

		//Restore button on which platform IsOSX()
		public void RestorePurchases()
		{
			base.RestorePurchases();
		}

		//Buy button - Consumable - event OnPurchaseConsumable
		public bool BuyConsumable(int _idProductConsumable)
		{
			// The index must lie within the consumable array, or the lookup throws. The result is
			// true whether or not the purchase starts, and a refused request only shows in the
			// log.
			BuyProductID(mm_productIDConsumable[_idProductConsumable].ToString(), _idProductConsumable);
			return true;
		}

		protected bool BuyConsumable(string _idProductConsumable, int _idProductConsumableInt)
		{
			BuyProductID(_idProductConsumable, _idProductConsumableInt);
			return true;
		}

		//Buy button - NonConsumable - event OnPurchaseNonConsumable
		public bool BuyNonConsumable(int _idProductNonConsumable)
		{
			BuyProductID(mm_productIDNonConsumable[_idProductNonConsumable].ToString(), _idProductNonConsumable);
			return true;
		}

		protected bool BuyNonConsumable(string _idProductNonConsumable, int _idProductNonConsumableInt)
		{
			BuyProductID(_idProductNonConsumable, _idProductNonConsumableInt);	
			return true;
		}

		//Buy button - Subscription - event OnPurchaseSubscription
		public bool BuySubscription(int _idProductSubscription)
		{
			BuyProductID(mm_productIDSubscription[_idProductSubscription].ToString(), _idProductSubscription);
			return true;
		}

		protected bool BuySubscription(string _idProductSubscription, int _idProductSubscriptionInt)
		{
			BuyProductID(_idProductSubscription, _idProductSubscriptionInt);
			return true;
		}
	}
}
