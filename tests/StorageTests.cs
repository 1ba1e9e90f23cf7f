/*
 * Checks the bug storage grid: linking bugs, bombs, clearing the whole grid, item slot messages,
 * and keeping the grid across a save and load. OpenStorage adds caught species to UberManager's
 * columns before the storage opens, so the grid is built from them. The tests drive it with drags,
 * taps and raw touches, and compare the GUI bugs with caughtColumns, coins and owned items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StorageTests : HostTest
{
	/// <summary>Boots as a player who has seen the tutorials, puts bugs of the given types into the
	/// storage as a round's awarded bugs go in (five to a row), and opens it with the main menu's
	/// storage button.</summary>
	static GUI_Control OpenStorage(params int[] types)
	{
		Boot();
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = UberManager.stats[(int)Stat.everSeenStorageTutorial] = 1;
		foreach (int type in types)
		{
			// Only the species type matters here; the other constructor values are fixed.
			BugSpecies species = new BugSpecies(type, -1, -1, -1, false);
			UberManager.caughtSpecies.Add(species);
			UberManager.AddToSmallestColumn(species);
		}
		Click(At(Containers.MainMenu, "Panel_MainMenu/Btn_Storage"), 3f);
		return Gui;
	}

	/// <summary>Where the bug at the row and column shows on the storage's camera.</summary>
	static Vector2 At(GUI_Control gui, int row, int column)
	{
		return ScreenOf(gui.columns[column].bugs[row].transform.position, GUI_Control.nGuiCam);
	}

	/// <summary>
	/// Lists the species types in one of UberManager's columns, from row 0 upward.
	/// </summary>
	static int[] Types(int column) { return UberManager.caughtColumns[column].Select(s => s.specieType).ToArray(); }

	[Fact]
	public void LinkingThreeBugsOfOneColourCollectsThemAndPaysCoins()
	{
		// Five to a row, row 0 is 1,1,1,2,3 and row 1 is 4,5,2,3,4. Dragging across the three
		// type-1 bugs removes them, so columns 0, 1 and 2 keep only 4, 5 and 2. That leaves 7 bugs
		// and pays 3 × 30 coins.
		GUI_Control gui = OpenStorage(1, 1, 1, 2, 3, 4, 5, 2, 3, 4);
		Assert.Equal(10, gui.guiBugs.Count);
		float coins = UberManager.stats[(int)Stat.coins];
		Drag(At(gui, 0, 0), At(gui, 0, 2));
		Engine.RunSeconds(3f);
		NoErrors();
		Assert.Equal(7, gui.guiBugs.Count);
		Assert.Equal(new[] { 4 }, Types(0));
		Assert.Equal(new[] { 5 }, Types(1));
		Assert.Equal(new[] { 2 }, Types(2));
		Assert.Equal(coins + 3 * 30, UberManager.stats[(int)Stat.coins]);
		// The bug that fell into row 0 of column 0 must have its grid place updated to (0, 0).
		Assert.Equal(new Vector2(0, 0), gui.columns[0].bugs[0].GetComponent<Bug>().myPlaceInGrid);
	}

	[Fact]
	public void ALinkOfTwoColoursCollectsNothing()
	{
		// Row 0 holds types 1 to 5 and row 1 starts with a 1. The drag joins a type 1 with a type
		// 2, so nothing is collected.
		GUI_Control gui = OpenStorage(1, 2, 3, 4, 5, 1);
		Drag(At(gui, 0, 0), At(gui, 0, 1));
		Engine.RunSeconds(2f);
		NoErrors();
		Assert.Equal(6, gui.guiBugs.Count);
		Assert.All(gui.guiBugs, b => Assert.False(b.GetComponent<Bug>().connectActivated));
	}

	/// <summary>A bomb clears the square around it (a bomb in it goes off in the next wave), a line
	/// bomb its row, a colour bomb the bugs of its colour.</summary>
	[Theory]
	[InlineData(7, 3, 6)]
	[InlineData(7, 7, 3)]
	[InlineData(9, 3, 10)]
	[InlineData(10, 3, 11)]
	public void ABombRemovesItsNeighboursItsRowOrItsColour(int bomb, int next, int left)
	{
		// Rows are 1–5, then 1, bomb, next, 4, 5, then 1–5: fifteen bugs, with the bomb at row 1,
		// column 1. A bomb next to a normal bug clears its 3×3 square and leaves 6. With a second
		// bomb beside it, columns 0 to 3 go and 3 are left. A line bomb takes its row of 5 and
		// leaves 10. A colour bomb takes 4 and leaves 11.
		GUI_Control gui = OpenStorage(1, 2, 3, 4, 5, 1, bomb, next, 4, 5, 1, 2, 3, 4, 5);
		Tap(At(gui, 1, 1));
		Engine.RunSeconds(3f);
		NoErrors();
		Assert.Equal(left, gui.guiBugs.Count);
		Assert.Equal(left, UberManager.caughtColumns.Sum(c => c.Count));
	}

	[Fact]
	public void AClearedStoragePaysItsCoinsAndItems()
	{
		// Ten type-1 bugs fill two rows. The touch path runs across row 0 and back along row 1, so
		// all ten are linked in one stroke.
		GUI_Control gui = OpenStorage(Enumerable.Repeat(1, 10).ToArray());
		float coins = UberManager.stats[(int)Stat.coins], peppers = UberManager.ownedItems.First(i => i.x == 0).y;
		Touch(At(gui, 0, 0), TouchPhase.Began);
		foreach (Vector2 cell in new[] { At(gui, 0, 1), At(gui, 0, 2), At(gui, 0, 3), At(gui, 0, 4), At(gui, 1, 4), At(gui, 1, 3), At(gui, 1, 2), At(gui, 1, 1), At(gui, 1, 0) })
			Touch(cell, TouchPhase.Moved);
		Touch(At(gui, 1, 0), TouchPhase.Ended);
		Engine.RunSeconds(6f);
		NoErrors();
		Assert.Empty(gui.guiBugs);
		// Expects 100 coins for each of the 10 bugs plus 900 more, and one extra pepper recorded
		// in gainedItems.
		Assert.Equal(coins + 10 * 100 + 9 * 100, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(peppers + 1, UberManager.ownedItems.First(i => i.x == 0).y);
		Assert.Equal(new[] { new Vector2(0, 1) }, UberManager.gainedItems);
		Assert.All(UberManager.bugCoinsActives, a => Assert.Equal(0, a));
		Assert.True(gui.clearLabel.activeSelf);
		// The clear label is made of child labels, which are joined left to right by their x
		// position.
		Assert.Equal(GUI_LabelReader.labels[(int)LabelText.Clear], string.Concat(gui.clearLabel.transform.Cast<Transform>().OrderBy(c => c.localPosition.x).Select(c => c.GetComponent<UILabel>().text)));
		Assert.Equal(new[] { 0 }, gui.discoStuff.GetComponentsInChildren<GUI_BugCoin>().Select(c => c.itemTypeIndex));
	}

	[Fact]
	public void ATappedItemSlotTellsHowManyBugsAreStillNeededToFreeIt()
	{
		GUI_Control gui = OpenStorage(1, 2, 3, 4, 5);
		gui.guiBugCoins[9].GetComponent<GUI_BugCoin>().mySpriteRenderer.SendMessage("OnClick");
		Engine.RunSeconds(1f);
		NoErrors();
		GameObject message = gui.menuContainers[(int)Containers.Storage].GetComponent<GUI_Storage>().storageTutMessage;
		Assert.True(message.activeSelf);
		// With only five bugs stored, slot 9 asks for 5 more.
		Assert.Equal("Collect\n5 more bugs", message.transform.Find("Lbl_Message").GetComponent<UILabel>().text);
		// Leaving the storage hides it and gives the touches back; the next visit shows it again.
		Escape();
		Engine.RunSeconds(2f);
		Assert.False(message.activeSelf);
		// canControl must be back to 0 after each exit, both on the first visit and on the second.
		Assert.Equal(0, Statics.canControl);
		Click(At(Containers.MainMenu, "Panel_MainMenu/Btn_Storage"), 3f);
		gui.guiBugCoins[9].GetComponent<GUI_BugCoin>().mySpriteRenderer.SendMessage("OnClick");
		Engine.RunSeconds(1f);
		Assert.True(message.activeSelf);
		Escape();
		Engine.RunSeconds(2f);
		Assert.Equal(0, Statics.canControl);
		NoErrors();
	}

	[Fact]
	public void TheStorageIsTheSameAfterASaveAndLoad()
	{
		GUI_Control gui = OpenStorage(1, 1, 1, 2, 3, 4, 5, 2, 3, 4);
		Drag(At(gui, 0, 0), At(gui, 0, 2));
		Engine.RunSeconds(3f);
		GUI_Control.GuiEvent("Back");
		Engine.RunSeconds(3f);
		// Takes a snapshot after leaving the storage. OpenStorage with no types then reloads it
		// without adding bugs, so the columns, active coins and bug count must match the snapshot.
		int[][] columns = Enumerable.Range(0, 5).Select(Types).ToArray();
		int[] actives = UberManager.bugCoinsActives.ToArray();
		float coins = UberManager.stats[(int)Stat.coins];
		Restart();
		gui = OpenStorage();
		NoErrors();
		Assert.Equal(columns, Enumerable.Range(0, 5).Select(Types).ToArray());
		Assert.Equal(columns.Select(c => c.Length), gui.columns.Select(c => c.bugs.Count));
		Assert.Equal(coins, UberManager.stats[(int)Stat.coins]);
		Assert.Equal(actives, UberManager.bugCoinsActives);
		Assert.Equal(7, gui.guiBugs.Count);
	}
}
