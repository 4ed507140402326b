// Stand-in for the Soomla store (billing): a purchase or a restore is printed and answered unpaid, so
// nothing is delivered. Only a test's own call may set delivers; then a bought good is reported
// through StoreEvents.OnItemPurchased.
using System;

namespace Soomla.Store {

public class VirtualGood {
	public string ItemId;
	public VirtualGood (string itemId) { ItemId = itemId; }
}

public static class StoreEvents {
	public static event Action<string> OnItemPurchased;
	internal static void Purchased (string itemId) { if (OnItemPurchased != null) OnItemPurchased(itemId); }
}

public static class StoreInventory {
	public static bool delivers;
	public static void BuyItem (string itemId) {
		Console.WriteLine("Store BuyItem " + itemId + (delivers ? ": delivered" : ": unpaid"));
		if (delivers) StoreEvents.Purchased(itemId);
	}
}

public static class SoomlaStore {
	public static void RestoreTransactions () { Console.WriteLine("Store RestoreTransactions: nothing to restore"); }
}

}
