using UnityEngine;
using Soomla.Store;

/// <summary>
/// The store's goods; the first is the remove-ads good. When the store delivers it, the main menu
/// removes the ads.
/// </summary>
public class SoomlaTest {
	public static VirtualGood[] goods = { new VirtualGood("towtruck_unlock_remove_ads") };

	static SoomlaTest () {
		StoreEvents.OnItemPurchased += onItemPurchased;
	}

	static void onItemPurchased (string itemId) {
		if (itemId == goods[0].ItemId)
			GameObject.Find("MainMenu").GetComponent<MainMenuScript>().remove_ads();
	}
}
