using Soomla;
using Soomla.Store;

public class ItemData : IStoreAssets {
	
	public const string MAXENEMY_CURRENCY_ITEM_ID	= "maxenemy";

	/// <summary>
	/// Each of these IDs serves as both the store item ID and the market product ID passed to
	/// MarketItem or PurchaseWithMarket, so it must match the product registered with the market.
	/// </summary>
	public const string MAXENEMY_ITEM_ID_1		= "zenrotro_nora_maxenemy1";
	public const string MAXENEMY_ITEM_ID_2		= "zenrotro_nora_maxenemy2";
	public const string MAXENEMY_ITEM_ID_3		= "zenrotro_nora_maxenemy3";
	public const string MAXENEMY_ITEM_ID_4		= "zenrotro_nora_maxenemy4";
	public const string DOUBLE_EXP_ITEM_ID		= "zenrotro_nora_double_exp";

	/** Virtual Currencies **/

	public static VirtualCurrency CRYSTAL_CURRENCY = new VirtualCurrency (
		MAXENEMY_CURRENCY_ITEM_ID,
		"Desc",                                    	// Description
		MAXENEMY_CURRENCY_ITEM_ID                       // Item ID
	);

	/** Virtual Goods **/

	public static LifetimeVG DOUBLE_EXP = new LifetimeVG(
		"doubleexp",							// Name
		"Desc",									// Description
		DOUBLE_EXP_ITEM_ID,						// Item ID
		new PurchaseWithMarket(DOUBLE_EXP_ITEM_ID, 120)	// the way this item is purchased
	);

	/// <summary>
	/// Pack sizes scale with the market price: 100, 200, 300 and 400 units for prices 1 to 4, a
	/// steady 100 units per price unit.
	/// </summary>
	public static VirtualCurrencyPack MAXENEMY_1 = new VirtualCurrencyPack(
		"maxenemy1",       				// Name
		"Desc",                        	// Description
		MAXENEMY_ITEM_ID_1,            	// Item ID
		100,                           	// Number of currencies in the pack
		"crystal",                 		// The currency which currency pack is tied to
		new PurchaseWithMarket( new MarketItem(MAXENEMY_ITEM_ID_1, 1) )
	);

	public static VirtualCurrencyPack MAXENEMY_2 = new VirtualCurrencyPack(
		"maxenemy2",       				// Name
		"Desc",                        	// Description
		MAXENEMY_ITEM_ID_2,	           	// Item ID
		200,                          	// Number of currencies in the pack
		"crystal",                 		// The currency which currency pack is tied to
		new PurchaseWithMarket(new MarketItem(MAXENEMY_ITEM_ID_2, 2))
	);

	public static VirtualCurrencyPack MAXENEMY_3 = new VirtualCurrencyPack(
		"maxenemy3",					// Name
		"Desc",	                       	// Description
		MAXENEMY_ITEM_ID_3,		       	// Item ID
		300,                          	// Number of currencies in the pack
		"crystal",                 		// The currency which currency pack is tied to
		new PurchaseWithMarket(new MarketItem(MAXENEMY_ITEM_ID_3, 3))
	);

	public static VirtualCurrencyPack MAXENEMY_4 = new VirtualCurrencyPack(
		"maxenemy4",						// Name
		"Desc",							// Description
		MAXENEMY_ITEM_ID_4,				// Item ID
		400,                            // Number of currencies in the pack
		"crystal",	                    // The currency which currency pack is tied to
		new PurchaseWithMarket(new MarketItem(MAXENEMY_ITEM_ID_4, 4))
	);

	/**　must implement　**/

	public int GetVersion(){
		// Soomla compares this number with the stored one to decide whether to reload the catalog,
		// so raise it whenever the assets change.
		return 0;
	}

	public VirtualCurrency[] GetCurrencies(){
		return new VirtualCurrency[]{ CRYSTAL_CURRENCY };
	}

	/// <summary>
	/// DOUBLE_EXP is a LifetimeVG, so it is bought once and then kept.
	/// </summary>
	public VirtualGood[] GetGoods(){
		return new VirtualGood[]{ DOUBLE_EXP };
	}

	public VirtualCurrencyPack[] GetCurrencyPacks(){
		return new VirtualCurrencyPack[]{ MAXENEMY_1, MAXENEMY_2, MAXENEMY_3, MAXENEMY_4 };
	}

	public VirtualCategory[] GetCategories(){
		// An empty array rather than null, as no categories are defined.
		return new VirtualCategory[]{};
	}
}
