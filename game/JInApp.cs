/*
 * Handles Google Play billing for the game's products. init registers the nine SKUs and the
 * billing listeners once, then connects; after billing setup succeeds, product details are
 * fetched, and only then is isInited set, which every purchase method checks. A successful
 * purchase is consumed straight away, and the consume callback is where the game is told about the
 * item through JAllCalls and JAdController, with items 1 to 3 also recorded in PlayerPrefs for
 * IsProductPurchased. Purchase calls made before setup completes only start setup and must be
 * repeated.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class JInApp : MonoBehaviour {

  public static JInApp instance;
  public const string COINS_ITEM   = "small_coins_bag";
	public const string _ITEM1 = "noadspack";
	public const string _ITEM2 = "unlockalllevels";
	public const string _ITEM3 = "unlockallcars";
  public const string _ITEM9 = "unlockallbikes";
	public const string _ITEM4 = "coinspack1";
	public const string _ITEM5 = "coinspack2";
	public const string _ITEM6 = "coinspack3";
	public const string _ITEM7 = "coinspack4";
	public const string _ITEM8 = "coinspack5";
  public const string COINS_BOOST  = "coins_bonus";

	/// <summary>
	/// ListnersAdded guards init; _isInited becomes true only after product details load.
	/// </summary>
	static bool ListnersAdded = false;
  static bool _isInited = false;

  public static bool IsProductPurchased(int _ItemNo) {

    // Keys take the form IsProduct<n>Purchased, so item 2 reads IsProduct2Purchased. A missing key
    // yields an empty string, so only the exact value true counts as bought.
    if(PlayerPrefs.GetString("IsProduct"+_ItemNo+"Purchased")=="true") {
      return true;
    }
    return false;
  }

  public static void SetIsProductPurchased(int _ItemNo, string val)
  {
      PlayerPrefs.SetString("IsProduct" + _ItemNo + "Purchased", val);
  }


  void Awake() {
    instance = this;

  }

	public static void init() {

		// Once set, later calls return here whatever the outcome of the first setup, so listeners
		// are never added twice.
		if (ListnersAdded) return;

		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM1);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM2);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM3);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM4);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM5);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM6);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM7);
		AndroidInAppPurchaseManager.Client.AddProduct(_ITEM8);
    AndroidInAppPurchaseManager.Client.AddProduct(_ITEM9);
    AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		AndroidInAppPurchaseManager.Client.Connect();

		ListnersAdded = true;
	}

	public void PurchaseProduct() {
    // Before setup completes the purchase request is dropped and setup is started instead.
    if(isInited) {
		  purchase(_ITEM1);
    } else {
      init();
    }
	}

  public void PurchaseItem(int id) {
    if(isInited) {
    // Ids 1 to 9 map to the matching _ITEM constants; any other id does nothing.
    switch(id) {
      case 1:
        purchase(_ITEM1);
      break;
      case 2:
        purchase(_ITEM2);
      break;
      case 3:
        purchase(_ITEM3);
      break;
      case 4:
        purchase(_ITEM4);
      break;
      case 5:
        purchase(_ITEM5);
      break;
      case 6:
        purchase(_ITEM6);
      break;
      case 7:
        purchase(_ITEM7);
      break;
      case 8:
        purchase(_ITEM8);
      break;
      case 9:
        purchase(_ITEM9);
      break;
    }} else {
      init();
    }
  }

  public void InitializeStore() {
    init();
  }

  public void PurchaseItem(string id) {
    if (isInited)
    {
        purchase(id);
    }
    else
    {
        init();
    }
  }

	// --------------------------------------
	// Actions
	//---------------------------------------
	public static void purchase(string SKU) {
		AndroidInAppPurchaseManager.Client.Purchase(SKU);
	}

	public static void consume(string SKU) {
		AndroidInAppPurchaseManager.Client.Consume(SKU);
	}

  public static bool isInited {
		get {
			return _isInited;
		}
	}

  static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		string sku = purchase.SKU;

			// Each of the nine SKUs is consumed at once, and the grant happens in the consume
			// callback; coins_bonus is left unconsumed.
			switch(sku) {
			  case _ITEM1:
           consume(_ITEM1);
				break;
				case _ITEM2:
					consume(_ITEM2);
				break;
				case _ITEM3:
					consume(_ITEM3);
				break;
				case _ITEM4:
					consume(_ITEM4);
				break;
				case _ITEM5:
					consume(_ITEM5);
				break;
				case _ITEM6:
					consume(_ITEM6);
				break;
				case _ITEM7:
					consume(_ITEM7);
				break;
				case _ITEM8:
					consume(_ITEM8);
				break;
        case _ITEM9:
          consume(_ITEM9);
        break;
        case COINS_BOOST:
            break;
        }
	}


	/*
	 	Called when consumable item was successfully consumed
	*/
	static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		string sku = purchase.SKU;

			// Items 1 to 3 are persisted in PlayerPrefs, while items 4 to 9 only trigger the
			// callbacks; every item calls NoAdsPurchasedSucc.
			switch(sku) {
			case COINS_ITEM:
				break;
			case _ITEM1:

        JAllCalls.instance.CallBackItemPurchased(1);
        JAdController.instance.NoAdsPurchasedSucc();
        JInApp.SetIsProductPurchased(1, "true");
				break;
			case _ITEM2:

      	JAllCalls.instance.CallBackItemPurchased(2);
        JAdController.instance.NoAdsPurchasedSucc();
        JInApp.SetIsProductPurchased(2, "true");

      break;
			case _ITEM3:
      	JAllCalls.instance.CallBackItemPurchased(3);
        JAdController.instance.NoAdsPurchasedSucc();
        JInApp.SetIsProductPurchased(3, "true");

      break;
      case _ITEM4:
        JAllCalls.instance.CallBackItemPurchased(4);
        JAdController.instance.NoAdsPurchasedSucc();
      break;
      case _ITEM5:
        JAllCalls.instance.CallBackItemPurchased(5);
        JAdController.instance.NoAdsPurchasedSucc();
      break;
      case _ITEM6:
        JAllCalls.instance.CallBackItemPurchased(6);
        JAdController.instance.NoAdsPurchasedSucc();
      break;
      case _ITEM7:
        JAllCalls.instance.CallBackItemPurchased(7);
        JAdController.instance.NoAdsPurchasedSucc();
      break;
      case _ITEM8:
        JAllCalls.instance.CallBackItemPurchased(8);
        JAdController.instance.NoAdsPurchasedSucc();
      break;
      case _ITEM9:
      	JAllCalls.instance.CallBackItemPurchased(9);
      	JAdController.instance.NoAdsPurchasedSucc();
      break;
			}

	}


	/*
	 Called when Product successfully purchased
	*/
	static void OnProductPurchased(BillingResult result) {


		// Failed or cancelled purchases are ignored here.
		if (result.IsSuccess) {
			OnProcessingPurchasedProduct(result.Purchase);
		}
	}

	static void OnProductConsumed(BillingResult result) {

		if (result.IsSuccess) {
			OnProcessingConsumeProduct(result.Purchase);
		}
	}

	/*
	 Called when Billing successfully initialised and inventory data is loaded and ready.
	 playerInventory is empty, if no purchases was made.

	 You can't make purchases unless Billing is initialised.
     */

	static void OnBillingConnected(BillingResult result) {
		// Unsubscribes on the first call so setup is handled once; on failure isInited stays
		// false.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if (result.IsSuccess) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
	}

	static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if (result.IsSuccess) {
			UpdateStoreData();
      // Set only after inventory handling, so purchase methods stay blocked until products are
      // known.
      _isInited = true;
		}
	}


	static	void UpdateStoreData() {

		foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products) {
		}


		// A coin bag still owned from an earlier session is consumed now; its consume callback
		// takes no action.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_ITEM)) {
          consume(COINS_ITEM);
		}

    // The coin boost is never consumed, so owning it re-enables the boost on every store setup.
    if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(COINS_BOOST))
    {
      GameDataExample.EnableCoinsBoost();
    }
	}
}
