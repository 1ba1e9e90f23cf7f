/*
 * Drives the booted game through its menus to check buying a monster, an item, a skin and a
 * colour, and what happens when money runs short. Each test sets coins or gems in
 * UberManager.stats directly, then sends GUI events or clicks and runs the engine so menus can
 * open. The tests then check prices, owned items, PlayerPrefs and the loaded level. Locks, Next
 * and Confirm wrap the repeated menu steps. The tests that call Restart and Boot again expect a
 * purchase or a finished hint to still hold after the reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
	static GUI_MonsterLocks Locks(int monster)
	{
		// Opens the Monsters menu first, so the select buttons the lookup indexes are in place;
		// the monster number is 1-based, so monster 2 reads button index 1.
		GUI_Control.GuiEvent("Monsters");
		Engine.RunSeconds(1f);
		return Gui.monsterSelectBtns[monster - 1].GetComponent<GUI_MonsterLocks>();
	}

	static GUI_Carousel Carousel(GameObject go) { return go.GetComponent<GUI_Carousel>(); }

	/// <summary>A tap on the focused button of the carousel brings the next one to the centre.</summary>
	static void Next(GameObject carousel)
	{
		Click(Carousel(carousel).focusedBtn);
	}

	static void Confirm()
	{
		// Expects the in-game confirmation message to be showing already, and fails at once if it
		// is not.
		GameObject message = Object.FindObjectOfType<GUI_IngameBtnsSetter>().message;
		Assert.True(message.activeSelf);
		Click(message.transform.Find("Btn_Yes").gameObject);
	}

	[Fact]
	public void AMonsterBoughtWithCoinsAndGemsIsUnlockedSavedAndPlayed()
	{
		Boot();
		UberManager.stats[(int)Stat.coins] = 1500;
		UberManager.stats[(int)Stat.gems] = 12;
		GUI_MonsterLocks locks = Locks(2);
		// Monster 2 is still locked here: both price labels show and the unlocked image does not.
		Assert.Equal(new[] { true, true, false }, new[] { locks.monsterPriceGo.activeSelf, locks.monsterGemPriceGo.activeSelf, locks.monsterUnlockedImgGo.activeSelf });
		Assert.Equal(new[] { "1 000", "10" }, new[] { locks.monsterPriceGo, locks.monsterGemPriceGo }.Select(p => p.GetComponent<UILabel>().text.Trim()));
		GUI_Control.GuiEvent("Monster", 2);
		Engine.RunSeconds(1f);
		GUI_Control gui = Gui;
		Assert.True(gui.menuContainers[(int)Containers.rSUR].activeSelf);
		// Answering yes pays 1 000 coins and 10 gems: 1500 − 1000 leaves 500, and 12 − 10 leaves
		// 2.
		Click(gui.rusrYes.gameObject, 5f);
		Assert.Equal(500, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(2, UberManager.stats[(int)Stat.gems]);
		Assert.Equal(1, PlayerPrefs.GetFloat("stat_" + (int)Stat.monster_2_unlocked));
		// Once bought, both of monster 2's prices read zero, and the saved unlock flag is what
		// lets the reload below show it as unlocked.
		Assert.Equal(new[] { 0, 0 }, new[] { UberManager.monsterPrices[2], UberManager.monsterFreePrices[2] });
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, UberManager.loadedMonster);
		NoErrors();
		Restart();
		Boot();
		Assert.True(Locks(2).monsterUnlockedImgGo.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AnItemBoughtInTheItemStoreIsOwnedAndPaid()
	{
		Boot();
		UberManager.stats[(int)Stat.coins] = 1000;
		GUI_Control.GuiEvent("ItemStoreMenu");
		Engine.RunSeconds(1f);
		GUI_ItemStoreContainer store = Menu(Containers.ItemStore).GetComponent<GUI_ItemStoreContainer>();
		Click(Containers.ItemStore, "Panel_ItemStore/Btn_Rain");
		// With 1000 coins the rain cloud costs 450, so the yes button buys it and leaves 550.
		Assert.Equal("Buy\nRaining cloud for\n450 coins?", store.message.transform.Find("Lbl_Message").GetComponent<UILabel>().text);
		Click(store.message.transform.Find("Btn_Yes").gameObject);
		Assert.False(store.message.activeSelf);
		Assert.Equal(550, UberManager.stats[(int)Stat.coins]);
		// Entry 2 of ownedItems pairs the item index 2 with the count 3 that the store's held
		// label shows.
		Assert.Equal(new Vector2(2, 3), UberManager.ownedItems[2]);
		Assert.Equal("3", store.heldItems[2].GetComponent<GUI_HeldItem_Store>().myHeldLbl.text);
		NoErrors();
	}

	[Fact]
	public void ASkinAndAColourBoughtAreSavedForTheMonsterAndLoadedInItsNextRound()
	{
		StartRound();
		GUI_Control gui = Gui;
		// The carousels hold the colours and skins given in the inspector.
		CustomizationColors colors = GameObject.Find("__UberManager").GetComponent<CustomizationColors>();
		CustomColor[][] groups = { colors.customColors_, colors.customColors_2_, colors.customColors_3_, colors.customColors_Eye_ };
		GameObject[] carousels = { gui.color_1_Carousel, gui.color_2_Carousel, gui.color_3_Carousel, gui.color_Eye_Carousel };
		// Each of the four colour carousels must list the colours from CustomizationColors in the
		// same order.
		for (int g = 0; g < 4; g++)
			Assert.Equal(groups[g], Carousel(carousels[g]).orderedButtons.Select(b => b.GetComponent<GUI_ColorBtn>().myColorItem));
		Assert.Equal(3, Carousel(gui.skins_Carousel).orderedButtons.Count);
		UberManager.stats[(int)Stat.coins] = 1000;
		Material custom = GameObject.Find("__UberManager").GetComponent<UberManager>().monsterCustomMtl;

		// The next skin shows on the monster at once, and is bought.
		Click(Containers.InGame, "Panel_InGame/Btn_Customize");
		Next(gui.skins_Carousel);
		Assert.True(Statics.usingCustomSkin);
		Confirm();
		// The skin costs 250 of the 1000 coins, and the first colour another 50, which leaves 700.
		Assert.Equal(750, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(1, UberManager.customSavedSkins_Ints[0]);
		// So is the next first colour; a colour only looked at goes away with the menu.
		Click(Containers.InGame, "Panel_InGame/Btn_Color_01");
		Next(gui.color_1_Carousel);
		Assert.Equal(Color.red, custom.GetColor("_ChanelRed"));
		Confirm();
		Assert.Equal(700, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(1, UberManager.customSavedColors_1_Ints[0]);
		// Moving to the next colour only previews green on the material. Going to the skins and
		// back to customizing puts the bought red back, and no coins are charged.
		Next(gui.color_1_Carousel);
		Assert.Equal(Color.green, custom.GetColor("_ChanelRed"));
		Click(Containers.InGame, "Panel_InGame/Btn_Skins");
		Assert.True(gui.skins_Carousel.activeInHierarchy);
		Click(Containers.InGame, "Panel_InGame/Btn_Customize");
		Assert.Equal(Color.red, custom.GetColor("_ChanelRed"));
		Assert.Equal(700, UberManager.stats[(int)Stat.coins]);

		// The monster's next round puts them on again.
		custom.SetColor("_ChanelRed", Color.white);
		Statics.usingCustomSkin = false;
		GUI_Control.GuiEvent("Restart");
		Engine.RunSeconds(5f);
		Assert.True(Statics.usingCustomSkin);
		Assert.Equal(Color.red, custom.GetColor("_ChanelRed"));
		Click(Containers.InGame, "Panel_InGame/Btn_Storage");
		Assert.True(Menu(Containers.Storage).activeSelf);
		NoErrors();
	}

	[Fact]
	public void AnOwnedItemDraggedOntoTheMonsterIsUsedOrRejected()
	{
		StartRound();
		GUI_Carousel items = Carousel(Gui.itemCarousel);
		GUI_ItemCarouselTut hints = items.GetComponent<GUI_ItemCarouselTut>();
		// Both item hints show until the player has selected and used an item.
		Assert.True(hints.selectTut.activeSelf && hints.useTut.activeSelf);
		// The pepper wants the mouth open: turned down, it comes back.
		GameObject pepper = items.focusedBtn;
		// The pepper is refused here: the fail sound plays, its count stays at 1 and both item
		// sprites stay in the carousel.
		DragItemToHead(pepper);
		Assert.False(hints.useTut.activeSelf);
		Assert.Contains("simple fail ding", SoundManager.played);
		Assert.Equal(new Vector2(0, 1), UberManager.ownedItems[0]);
		Assert.Equal(2, items.carrier.GetComponentsInChildren<GUI_ItemSprite>().Length);
		// A swipe to the right brings the pepper back; the firecracker goes off and is used up.
		Next(Gui.itemCarousel);
		Assert.False(hints.selectTut.activeSelf);
		// A 100-pixel drag to the right from the carousel's screen position brings the pepper back
		// to the centre.
		Vector2 at = ScreenOf(items.transform.position, GUI_Control.nGuiCam);
		Drag(at, at + new Vector2(100f, 0f));
		Engine.RunSeconds(1f);
		Assert.Same(pepper, items.focusedBtn);
		Next(Gui.itemCarousel);
		DragItemToHead(items.focusedBtn);
		Assert.Contains("Collect Item", SoundManager.played);
		// The firecracker's count drops from 1 to 0, and the carousel then holds only the pepper.
		Assert.Equal(new Vector2(1, 0), UberManager.ownedItems[1]);
		Assert.Equal(new[] { pepper }, items.orderedButtons);
		NoErrors();
		// Done once, the item hints stay hidden in the next game.
		Click(Containers.InGame, "Panel_InGame/Btn_Pause");
		Click(Containers.Pause, "Panel_Pause/Btn_Home");
		Restart();
		StartRound();
		hints = Carousel(Gui.itemCarousel).GetComponent<GUI_ItemCarouselTut>();
		Assert.False(hints.selectTut.activeSelf || hints.useTut.activeSelf);
		NoErrors();
	}

	[Fact]
	public void WithoutEnoughMoneyNothingIsBoughtAndTheShortfallShows()
	{
		Boot();
		GUI_Control gui = Gui;
		UberManager.stats[(int)Stat.coins] = 400;
		GUI_Control.GuiEvent("Monster", 3);
		Engine.RunSeconds(1f);
		Assert.True(gui.noCoinsSprt.activeSelf);
		// The third monster needs 1 600 more coins than the 400 held and 20 more gems than the 0
		// held. The menu stays on the main menu.
		Assert.Equal("Not enough coins and gems:\n1 600 more coins and\n 20 more gems needed", gui.noCoinsLbl.GetComponent<UILabel>().text);
		Assert.Equal(Containers.MainMenu, (Containers)gui.currentContainerIndex);
		// An item for gems: the message offers the gem store.
		GUI_Control.GuiEvent("ItemStoreMenu");
		Engine.RunSeconds(1f);
		GUI_ItemStoreContainer store = gui.menuContainers[(int)Containers.ItemStore].GetComponent<GUI_ItemStoreContainer>();
		Click(Containers.ItemStore, "Panel_ItemStore/Btn_Pistol");
		Assert.Equal("Not enough gems. Get more?", store.message.transform.Find("Lbl_Message").GetComponent<UILabel>().text);
		// Yes only switches to the gem store: the pistol's count stays at 1, and coins and gems
		// are unchanged.
		Click(store.message.transform.Find("Btn_Yes").gameObject);
		Assert.Equal(Containers.GemStore, (Containers)gui.currentContainerIndex);
		Assert.Equal(new Vector2(1, 1), UberManager.ownedItems[1]);
		Assert.Equal(new[] { 400f, 0f }, new[] { UberManager.stats[(int)Stat.coins], UberManager.stats[(int)Stat.gems] });
		NoErrors();
	}
}
