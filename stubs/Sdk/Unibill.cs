// Stand-in for the in-app purchase SDK (not here): no store is reachable, so the catalogue stays
// uninitialized and a purchase asked through the `BuyItem` message to the `UnibillManager` object,
// which carries this script, never completes. Only a test's own call completes one.
using UnityEngine;

public class UnibillManager : MonoBehaviour
{
	public class Item
	{
		public string name, localizedPriceString;
	}

	public static bool unibillInitialized;
	public static Item[] items = new Item[0];
	// The item of the purchase last asked for, -1 for none.
	public static int pending = -1;

	public void BuyItem(int itemIndex) { pending = itemIndex; }

	// Test-only: the store reports the pending purchase paid, and the game's own handler adds the gems.
	// With no purchase asked for, there is nothing to complete.
	public static void CompletePurchaseForTest(int gems)
	{
		if (pending < 0)
			return;
		pending = -1;
		GameObject.Find("UI Root").SendMessage("BoughtGems", gems);
	}
}
