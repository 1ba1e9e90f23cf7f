/*
 * Checks that progress survives a save and restart: each test boots, changes stats or owned items,
 * calls SaveStats, restarts, boots again and reads the values back.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : HostTest
{
	[Fact]
	public void ASavedProfileLoadsAgainWithItsCoinsUnlocksAndCustomizations()
	{
		Boot();
		UberManager.stats[(int)Stat.coins] = 1234;
		UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
		UberManager.customSavedSkins_Ints[2] = 1;
		UberManager.customSavedColors_Eyes_Ints[2] = 3;
		UberManager.SaveStats();
		Restart();
		Boot();
		Assert.Equal(1234, UberManager.stats[(int)Stat.coins]);
		// Monster 3 was unlocked, so its price reads zero after the reload, while monster 4 was
		// not and keeps a price.
		Assert.Equal(0, UberManager.monsterPrices[3]);
		Assert.NotEqual(0, UberManager.monsterPrices[4]);
		Assert.Equal(1, UberManager.customSavedSkins_Ints[2]);
		Assert.Equal(3, PlayerPrefs.GetInt("SavedMonster03CustomEyesColor"));
	}

	[Fact]
	public void TheFirstStartGivesTheStartingItemsOnce()
	{
		Boot();
		Assert.Equal(new Vector2(1, 1), UberManager.ownedItems[1]);
		// Spends all of the first item, so a count above zero after the restart would mean the
		// starting items were given again.
		UberManager.ownedItems[0] = new Vector2(UberManager.ownedItems[0].x, 0);
		UberManager.SaveStats();
		Restart();
		Boot();
		Assert.Equal(0, UberManager.ownedItems[0].y);
	}
}
