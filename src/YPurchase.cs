/*
 * Declares the game's product catalog as enums and wires purchase results to the shop and to the
 * ad state. The static constructor creates a persistent _YPurchase object once, before the type is
 * first used. Init turns each enum name into a product ID in declaration order, so enum values
 * double as array indices. Startup receipt checks and completed purchases are logged and mapped
 * back to enum members. Coin packs then go to Shop_Panel and the ads product goes to YSupport.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using SyvaDor.Purchase;

public partial class YPurchase : YPurchaseCore
{
	public enum  Consumable
	{
		moneysmall,
		moneybig
	}

	public enum NonConsumable
	{
		disableads
	}

	[SerializeField]
	private bool m_isLog;

	private static YPurchase mc_this;

	/// <summary>
	/// Touching any static member, such as getInstance, runs this once and builds the single
	/// instance.
	/// </summary>
	static YPurchase()
	{
		GameObject objMy = new GameObject("_YPurchase");
		DontDestroyOnLoad(objMy);

		mc_this = objMy.AddComponent<YPurchase>();
		mc_this.Init();
	}

	public static YPurchase getInstance{ get { return mc_this; } }

	//Public methods

	public void Create()
	{
	}

	private void Init()
	{
		string[] idsConsumable     = new string[System.Enum.GetNames(typeof(Consumable)).Length];
		string[] idsNonConsumable  = new string[System.Enum.GetNames(typeof(NonConsumable)).Length];
		string[] idsSubscription   = new string[System.Enum.GetNames(typeof(Subscription)).Length];

		for (int i = 0; i < idsConsumable.Length; i++) {
			// Index i holds the name of the member whose value is i, so 1 gives moneybig. This
			// needs members numbered 0, 1, 2 and so on, in order.
			idsConsumable[i] = ((Consumable)i).ToString();
		}

		for (int i = 0; i < idsNonConsumable.Length; i++) {
			idsNonConsumable[i] = ((NonConsumable)i).ToString();
		}

		for (int i = 0; i < idsSubscription.Length; i++) {
			idsSubscription[i] = ((Subscription)i).ToString();
		}

		Init(idsConsumable, idsNonConsumable, idsSubscription);
	}

	protected override void OnCheckConsumable(int _index, bool _isOpen, IStoreController _controller)
	{
		OnLogMessage("Purchase type Consumable with product ID <" + mm_productIDConsumable[_index] + "> status = " + (_isOpen ? "Open" : "Closed"));
	}

	protected override void OnCheckNonConsumable(int _index, bool _isOpen, IStoreController _controller)
	{
		OnLogMessage("Purchase type NonConsumable with product ID <" + mm_productIDNonConsumable[_index] + "> status = " + (_isOpen ? "Open" : "Closed"));

		// A receipt for disableads found at startup hides ads again on every launch.
		if ((int)NonConsumable.disableads == _index) {
			YSupport.AdsHide(_isOpen);
		}
	}

	protected override void OnCheckSubscription(int _index, bool _isValidNow, IStoreController _controller)
	{
		OnLogMessage("Purchase type Subscription with product ID <" + mm_productIDSubscription[_index] + "> status = " + (_isValidNow ? "valid" : "expired"));
	}

	//Buy consumable
	public bool BuyConsumable(Consumable _idProductConsumable)
	{
		return BuyConsumable(mm_productIDConsumable[(int)_idProductConsumable].ToString(), (int)_idProductConsumable);
	}

	/// <summary>
	/// Returns false when the ID is not in the list. Otherwise it returns the base buy result,
	/// which is true even when the store refuses the purchase.
	/// </summary>
	public bool BuyConsumable(string _idProductConsumable)
	{
		for (int i = 0; i < mm_productIDConsumable.Length; i++) {
			if (_idProductConsumable == mm_productIDConsumable[i]) {	
				return  BuyConsumable(_idProductConsumable, i);
			}
		}

		return false;
	}

	//Buy nonConsumable
	public bool BuyNonConsumable(NonConsumable _idProductNonConsumable)
	{
		return BuyNonConsumable(mm_productIDNonConsumable[(int)_idProductNonConsumable].ToString(), (int)_idProductNonConsumable);
	}

	public bool BuyNonConsumable(string _idProductNonConsumable)
	{
		for (int i = 0; i < mm_productIDNonConsumable.Length; ++i) {
			if (_idProductNonConsumable == mm_productIDNonConsumable[i]) {	
				return BuyNonConsumable(_idProductNonConsumable, i);
			}
		}
			
		return false;
	}

	//Buy subscription
	public bool BuySubscription(Subscription _idProductSubscription)
	{
		return BuySubscription(mm_productIDSubscription[(int)_idProductSubscription].ToString(), (int)_idProductSubscription);
	}

	public bool BuySubscription(string _idProductSubscription)
	{
		for (int i = 0; i < mm_productIDSubscription.Length; i++) {
			if (_idProductSubscription == mm_productIDSubscription[i]) {
				return BuySubscription(_idProductSubscription, i);
			}
		}

		return false;
	}

	protected override void OnPurchaseConsumable(PurchaseEventArgs _args, int _idProductInt)
	{
		OnLogMessage("You purchase a product type Consumable c idProduct = " + (Consumable)_idProductInt);

		// The index comes from the pending request in ProcessPurchase, so it equals the enum value
		// that was passed to BuyConsumable.
		switch (_idProductInt) {

		case (int)Consumable.moneysmall:
			//Make some actions with Consumable product 
			Shop_Panel.insta.Buy1000CoinsDone ();
			break;

		case (int)Consumable.moneybig:
			//Make some actions with Consumable product 
			Shop_Panel.insta.Buy5000CoinsDone ();
			break;
		}	
	}

	protected override void OnPurchaseNonConsumable(PurchaseEventArgs _args, int _idProductInt)
	{
		OnLogMessage("You purchase a product type NonConsumable c idProduct = " + (NonConsumable)_idProductInt);

		switch (_idProductInt) {

		case (int)NonConsumable.disableads:

			// Passing true always turns ads off and updates the shop button.
			YSupport.AdsHide(true);
			break;
		}
	}

	protected override void OnPurchaseSubscription(PurchaseEventArgs _args, int _idProductInt)
	{
		OnLogMessage("You purchase a product type Subscription c idProduct = " + (Subscription)_idProductInt);
	}

	protected override void OnLogMessage(string _logMessage)
	{
		// Messages appear only when logging is switched on in the Inspector.
		if (m_isLog) {
			Debug.LogWarning("YPurchaseLog -> " + _logMessage);
		}
	}


}
