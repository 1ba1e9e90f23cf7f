/*
 * Plays whole rounds through simulated taps, drags and held touches, and checks the shared static
 * state on Statics, UberManager and the HideAndSeek component. The helpers find the bugs that are
 * still hidden, search a bug's place the way a player would, and catch it while it flies. Search
 * has to come before Catch, because Catch only taps a bug that is already flying, and Catch leaves
 * a foot view so the next Search starts from the normal view. Some tests save stats or owned items
 * and restart before the round, so that boot reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : HostTest
{
	/// <summary>
	/// Looked up again on every use, so it still works after Restart or after a round reloads its
	/// scene.
	/// </summary>
	static HideAndSeek Hunt { get { return GameObject.Find("__Gameplay").GetComponent<HideAndSeek>(); } }

	/// <summary>
	/// A bug counts as hidden only while its direct parent carries a HidingPlace; a bug with no
	/// parent is not hidden either.
	/// </summary>
	static bool Hidden(GameObject bug) { return bug.transform.parent && bug.transform.parent.GetComponent<HidingPlace>(); }

	/// <summary>The bugs still hidden, polyps last: the head view they need is not left again.</summary>
	static GameObject[] HiddenBugs()
	{
		// Takes every HidingPlace that still holds a bug. OrderBy on a bool puts false before
		// true, so bugs whose part is on the Polyps layer come last.
		return Object.FindObjectsOfType(typeof(HidingPlace)).Cast<HidingPlace>().Where(p => p.myBug).Select(p => p.myBug)
			.OrderBy(b => b.transform.parent.parent.gameObject.layer == (int)Layers.Polyps).ToArray();
	}

	/// <summary>Drags the part up and holds it until a bug hidden there comes out; returns the bug
	/// once it flies its path, or null if none came out.</summary>
	static GameObject Stretch(Transform part)
	{
		// Keeps the bug found before, so a new find can be told apart from an older one still held
		// in foundBug.
		GameObject was = Hunt.foundBug;
		Vector2 at = ScreenOf(part.position);
		// Press starts the drag at the part and moves it up. Then a finger held still 50 pixels
		// higher keeps the stretch for up to 60 frames, until a different bug is found that has
		// left its place.
		Press(at, new Vector2(0f, 10f), 5);
		for (int frames = 0; frames < 60 && !(Hunt.foundBug && Hunt.foundBug != was && !Hidden(Hunt.foundBug)); frames++)
			Touch(at + new Vector2(0f, 50f), TouchPhase.Stationary);
		// Releasing the finger lets the part go. The wait then lasts up to 3 seconds for the new
		// bug to join bugsFlying, and it ends at once if no new bug was found.
		Touch(at + new Vector2(0f, 50f), TouchPhase.Ended);
		Until(() => Hunt.bugsFlying.Contains(Hunt.foundBug) || Hunt.foundBug == was, 3f);
		// An unchanged foundBug means nothing came out, and the null lets Search try again.
		return Hunt.foundBug != was ? Hunt.foundBug : null;
	}

	/// <summary>Searches where the bug hides as a player does: opens the view of its place and
	/// stretches the part over it, again if the monster moved it away (the mouth is opened first; a
	/// polyp is nudged until its bug flies off); returns the bug that comes out.</summary>
	static GameObject Search(GameObject hidden)
	{
		// No search starts while the laugh animation plays.
		Until(() => !Statics.playingLaughAnimation);
		// The part is the hiding place's parent, the thing to stretch or tap.
		Transform part = hidden.transform.parent.parent;
		MonsterController m = GameObject.Find("__MonsterController").GetComponent<MonsterController>();
		// A polyp is not stretched. The head view opens through its Podest, and then the polyp is
		// tapped up to 8 times. After each tap the loop waits until the bug flies, or until it is
		// hidden again with the polyp's collider back on and no bug jumping.
		if (part.gameObject.layer == (int)Layers.Polyps)
		{
			if (!Statics.headSearchMode)
				Tap(ScreenOf(m.head.Find("Podest").position));
			Until(() => Statics.headSearchMode && Statics.canControl == 0);
			for (int taps = 0; taps < 8 && !Hunt.bugsFlying.Contains(hidden); taps++)
			{
				Tap(ScreenOf(hidden.transform.parent.parent.position));
				Until(() => Hunt.bugsFlying.Contains(hidden) || Hidden(hidden) && hidden.transform.parent.parent.collider.enabled && !Statics.bugJumping);
			}
			return hidden;
		}
		// A bug in the mouth is searched by stretching lip node 3, not the mouth object.
		if (part.name == "Mouth")
			part = m.lipsNodes[3];
		// toe and lip set which view the part needs: feet search mode for a toe and an open mouth
		// for a lip. Any other part needs neither.
		bool toe = part.gameObject.layer == (int)Layers.Toes, lip = part.gameObject.layer == (int)Layers.Mouth;
		if (toe && !Statics.feetSearchMode || lip && Statics.mouthClosed)
			Tap(ScreenOf(toe ? part.parent.position : part.position));	// the foot's view; the mouth opens
		GameObject bug = null;
		// Before each of up to three stretches, the loop waits until control is free and
		// feetSearchMode and the mouth state match what toe and lip require.
		for (int tries = 0; tries < 3 && !bug; tries++)
		{
			Until(() => Statics.canControl == 0 && Statics.feetSearchMode == toe && Statics.mouthClosed != lip);
			bug = Stretch(part);
		}
		return bug;
	}

	/// <summary>Taps the flying bug until it is caught, then waits until it has reached the storage;
	/// a foot view is left for the next search.</summary>
	static void Catch(GameObject bug)
	{
		// The first tap unpacks the bug and the second catches it. The loop stops as soon as
		// caught is set, and it allows one tap more.
		for (int taps = 0; taps < 3 && !bug.GetComponent<Bug>().caught; taps++)
			Tap(ScreenOf(bug.transform.position));
		// Unity's bool conversion is false for a destroyed object, so this waits until the bug's
		// GameObject is gone.
		Until(() => !bug);
		// FeetReturner leaves a foot view. The wait after it applies to every part, so control is
		// free again for the next Search.
		if (Statics.feetSearchMode)
			Tap(ScreenOf(GameObject.Find("FeetReturner").transform.position));
		Until(() => !Statics.feetSearchMode && Statics.canControl == 0);
	}

	/// <summary>A bug in an eye, a toe, an arm or the tongue: the part that hides only it.</summary>
	static GameObject OneHiddenBug()
	{
		// Such parts are known by an Eye or AnimatedNode component, or by the Toes layer. First
		// throws if no hidden bug matches.
		return HiddenBugs().First(b => b.transform.parent.parent.GetComponent<Eye>() || b.transform.parent.parent.GetComponent<AnimatedNode>() || b.transform.parent.parent.gameObject.layer == (int)Layers.Toes);
	}

	/// <summary>The sprite that stands for the bug in the row of hidden bugs.</summary>
	static SpriteRenderer HiddenRowIcon(GameObject bug)
	{
		// The row holds one icon for each hidden species, in hiddenSpecies order, so the index of
		// the bug's species picks its icon.
		GameObject icon = UberManager.hiddenGuiBugs[UberManager.hiddenSpecies.IndexOf(bug.GetComponent<Bug>().mySpeciesDef)];
		return icon.GetComponent<Bug>().bugBody.GetComponent<SpriteRenderer>();
	}

	[Fact]
	public void AHiddenBugIsFoundByStretchingThePlaceItHidesInAndFliesItsPath()
	{
		StartRound();
		GameObject hidden = OneHiddenBug();
		// Two seconds pass first, to show that without a search the bug stays put and nothing
		// flies.
		Engine.RunSeconds(2f);
		Assert.True(Hidden(hidden));
		Assert.Empty(Hunt.bugsFlying);

		Assert.Same(hidden, Search(hidden));
		// Once the bug is out, its grandparent is the path it flies, whose animation is playing,
		// and its direct parent is a BugCollider that points back to it.
		Transform path = hidden.transform.parent.parent;
		Assert.True(path.animation.isPlaying);
		Assert.Same(hidden, hidden.transform.parent.GetComponent<BugCollider>().myBug);
		// bugHunt reads 1 while this one found bug is out; the catch and escape tests show it back
		// at 0.
		Assert.Equal(1, Statics.bugHunt);
		NoErrors();
	}

	[Fact]
	public void OfTheBugsInAStretchedMouthOneShowsAndItHidesAgainWhenTheLipIsLetGoTooSoon()
	{
		StartRound();
		Bug[] inMouth = Hunt.usedMouthPlaces.Select(p => p.GetComponent<HidingPlace>().myBug.GetComponent<Bug>()).ToArray();
		// The monster's mouth holds two bugs here.
		Assert.Equal(2, inMouth.Length);
		Until(() => !Statics.playingLaughAnimation);
		Transform lip = GameObject.Find("__MonsterController").GetComponent<MonsterController>().lipsNodes[3];
		Tap(ScreenOf(lip.position));
		Until(() => Statics.canControl == 0 && !Statics.mouthClosed);
		Vector2 at = ScreenOf(lip.position);
		// The stretch lasts only five frames, so one mouth bug shows but does not come out. After
		// the release it hides again within a second, and both mouth places still hold their bugs.
		Press(at, new Vector2(0f, 10f), 5);
		Touch(at + new Vector2(0f, 50f), TouchPhase.Stationary, 5);
		Assert.Single(inMouth, b => b.isVisible);
		Touch(at + new Vector2(0f, 50f), TouchPhase.Ended);
		Engine.RunSeconds(1f);
		Assert.DoesNotContain(inMouth, b => b.isVisible);
		Assert.Equal(2, Hunt.usedMouthPlaces.Count(p => p.GetComponent<HidingPlace>().myBug));
		NoErrors();
	}

	[Fact]
	public void AFlyingBugTappedTwiceIsUnpackedThenCaughtAndCounted()
	{
		StartRound();
		GameObject bug = Search(OneHiddenBug());
		BugSpecies species = bug.GetComponent<Bug>().mySpeciesDef;
		SpriteRenderer icon = HiddenRowIcon(bug);

		// The first tap unpacks the bug without catching it, and the second tap catches it.
		Tap(ScreenOf(bug.transform.position));
		Assert.False(bug.GetComponent<Bug>().packaged);
		Assert.False(bug.GetComponent<Bug>().caught);
		Tap(ScreenOf(bug.transform.position));
		Assert.True(bug.GetComponent<Bug>().caught);
		Until(() => !bug);

		Assert.Equal(1, UberManager.caughtInPlaythroughNo);
		Assert.Same(species, UberManager.caughtInPlaythrough.Single());
		// Sprite 0 marks a caught species in the hidden row. Sprite 1, checked in the escape test,
		// marks one that got away.
		Assert.Same(MySpriteManager.indicatorSprites[0], icon.sprite);
		Assert.Equal(0, Statics.bugHunt);
		// Catching one bug does not end the round while others are still hidden.
		Assert.False(Statics.finishedPlay);
		NoErrors();
	}

	[Fact]
	public void ABugLeftAloneEscapesWhenItsPathEnds()
	{
		StartRound();
		GameObject bug = Search(OneHiddenBug());
		SpriteRenderer icon = HiddenRowIcon(bug);
		// After 3 seconds the bug is still on its path. It is destroyed when the path ends, which
		// counts as an escape: nothing is caught and bugHunt goes back to 0.
		Engine.RunSeconds(3f);
		Assert.True(bug);

		Until(() => !bug);
		Assert.Equal(0, UberManager.caughtInPlaythroughNo);
		Assert.Same(MySpriteManager.indicatorSprites[1], icon.sprite);
		Assert.Empty(Hunt.bugsFlying);
		Assert.Equal(0, Statics.bugHunt);
		NoErrors();
	}

	[Fact]
	public void TheLastBugEndsTheRoundWithTheStarsOfItsTimeAndABestScoreThatIsKept()
	{
		StartRound();
		// The best score starts at 9999 here, so the finish time, being lower, becomes the new
		// best, and newBestParent shows.
		Assert.Equal(9999f, UberManager.bestScores[0]);
		// The number of hidden species is the number of bugs to catch, and the star rule below
		// reads it as 10 or 9.
		int hidden = UberManager.hiddenSpecies.Count;
		// The list is read again after every catch, and the first bug still hidden is searched and
		// caught until none is left.
		for (GameObject[] left = HiddenBugs(); left.Length > 0; left = HiddenBugs())
		{
			Assert.False(Statics.finishedPlay);
			Catch(Search(left[0]));
		}
		Assert.True(Statics.finishedPlay);
		float seconds = Statics.secondsPlayed;
		// caughtSpecies fills up later than finishedPlay is set, so this waits up to 30 seconds
		// for every hidden species.
		Until(() => UberManager.caughtSpecies.Count == hidden, 30f);
		Engine.RunSeconds(1f);	// the finished menu stays, and the round is saved

		GUI_Control gui = Gui;
		Assert.True(gui.menuContainers[(int)Containers.Finished].activeSelf);
		Assert.Equal(hidden.ToString(), gui.caughtBugsLabel.text);
		// The time label uses the format ###.0, so 42.37 seconds, for example, reads 42.4.
		Assert.Equal(seconds.ToString("###.0"), gui.timeCounter.timeLabel.text);
		// Ten caught earn 5 to 2 stars by the green, orange and red limits; nine (when the polyps
		// drew a bug more than they keep) earn 4 within green, 2 within red, else 1.
		int stars = hidden == 10 ? (seconds <= Statics.greenLimit ? 5 : seconds <= Statics.orangeLimit ? 4 : seconds <= Statics.redLimit ? 3 : 2)
			: seconds <= Statics.greenLimit ? 4 : seconds <= Statics.redLimit ? 2 : 1;
		Assert.Equal(stars, gui.finishedStars.Count(s => s.myGlow.activeSelf));
		Assert.True(gui.bestScore.newBestParent.activeSelf);
		Assert.Equal(seconds, UberManager.bestScores[0]);
		Assert.Equal(hidden, UberManager.caughtColumns.Sum(c => c.Count));
		NoErrors();
		// The storage opened from the finished menu shows one GUI bug for each caught species.
		Click(At(Containers.Finished, "Buttons/Btn_Storage"), 3f);
		Assert.True(Menu(Containers.Storage).activeSelf);
		Assert.Equal(hidden, gui.guiBugs.Count);
		NoErrors();

		// After a restart, the best time and the caught columns load back from the save.
		Restart();
		Boot();
		Assert.Equal(seconds, UberManager.bestScores[0]);
		Assert.Equal(hidden, UberManager.caughtColumns.Sum(c => c.Count));
		NoErrors();
	}

	[Fact]
	public void ABugInTheTailOfAMonsterWithATailIsFoundByPullingTheTailAndCaught()
	{
		Boot();
		// Monster 3 has the tail. Unlocking it and saving before the restart lets StartRound(3)
		// load it.
		UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
		UberManager.SaveStats();
		Restart();
		StartRound(3);
		// Single also asserts that exactly one bug hides in the tail.
		GameObject bug = HiddenBugs().Single(b => b.transform.parent.name == "HidingPlace_Tail");
		Assert.Same(bug, Search(bug));
		Catch(bug);
		Assert.Equal(1, UberManager.caughtInPlaythroughNo);
		NoErrors();
	}

	/// <summary>Boots owning the given amount of each item, by its index, and starts a round.</summary>
	static GUI_Carousel StartRoundOwning(System.Func<int, int> amount)
	{
		Boot();
		// Each entry is a Vector2 with the item index as x and the count as y, the same shape
		// ProfileTests checks.
		for (int i = 0; i < UberManager.ownedItems.Count; i++)
			UberManager.ownedItems[i] = new Vector2(i, amount(i));
		// The counts are saved and the game restarted, so the round boots with them.
		UberManager.SaveStats();
		Restart();
		StartRound();
		// The focused button of the item carousel is what the tests drag to the head to use an
		// item.
		return Gui.itemCarousel.GetComponent<GUI_Carousel>();
	}

	/// <summary>Boots with two of the item owned and no other, and starts a round.</summary>
	static GUI_Carousel StartRoundWithTwo(int item)
	{
		return StartRoundOwning(i => i == item ? 2 : 0);
	}

	[Fact]
	public void ThunderSendsEveryHiddenBugFlyingAndTheFinishedMenuRestartsTheRoundOrGoesHome()
	{
		// Item 4, the thunder in this test's name, sends the hidden bugs flying. Over up to 600
		// frames the loop records the most bugs flying at once, which has to reach all 10.
		DragItemToHead(StartRoundWithTwo(4).focusedBtn);
		int flying = 0;
		for (int frames = 0; frames < 600 && !Statics.finishedPlay; frames++)
		{
			Engine.Frame();
			flying = Mathf.Max(flying, Hunt.bugsFlying.Count);
		}
		Assert.Equal(10, flying);
		Assert.True(Statics.finishedPlay);
		Engine.RunSeconds(5f);
		Assert.True(Menu(Containers.Finished).activeSelf);
		Assert.NotNull(At(Containers.Finished, "Txtr_Monster").GetComponent<UITexture>().mainTexture);
		NoErrors();

		// Restart from the finished menu hides 10 bugs again, and the second thunder, still owned,
		// ends that round too.
		Click(At(Containers.Finished, "Buttons/Btn_Restart"), 5f);
		Assert.True(Menu(Containers.InGame).activeSelf);
		Assert.Equal(10, HiddenBugs().Length);
		DragItemToHead(Gui.itemCarousel.GetComponent<GUI_Carousel>().focusedBtn);
		Until(() => Statics.finishedPlay, 20f);
		Engine.RunSeconds(5f);
		Click(At(Containers.Finished, "Buttons/Btn_Home"), 5f);
		// Home loads level 1 and opens the main menu.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menu(Containers.MainMenu).activeSelf);
		NoErrors();
	}

	[Fact]
	public void AFullStorageRejectsTheAwardedBugsWhileEveryRejecterIsBusyAndGivesControlBack()
	{
		GUI_Carousel items = StartRoundWithTwo(4);
		// Fills caughtSpecies up to storageLimit with one species, so no awarded bug finds room.
		while (UberManager.caughtSpecies.Count < Statics.storageLimit)
			UberManager.caughtSpecies.Add(UberManager.hiddenSpecies[0]);
		DragItemToHead(items.focusedBtn);
		Until(() => Hunt.bugsFlying.Count == 10);
		// Each of up to 40 passes taps the first flying bug that is not yet caught. This gives the
		// 10 bugs enough taps to be unpacked and caught, with room for misses.
		for (int taps = 0; taps < 40; taps++)
			foreach (GameObject bug in Hunt.bugsFlying.Where(b => b && !b.GetComponent<Bug>().caught).Take(1))
				Tap(ScreenOf(bug.transform.position));
		Until(() => Statics.finishedPlay, 20f);
		Assert.Equal(10, UberManager.caughtInPlaythroughNo);
		Engine.RunSeconds(2f);
		// Control is read once the finished menu has settled, and it has to be the same after the
		// rejected bugs are gone.
		int control = Statics.canControl;	// what the finished menu holds
		Engine.RunSeconds(12f);
		Assert.DoesNotContain(UberManager.awardedBugsGos, b => b);
		Assert.Equal(Statics.storageLimit, UberManager.caughtSpecies.Count);
		Assert.Equal(control, Statics.canControl);
		NoErrors();
	}

	[Fact]
	public void AnXrayWhileThunderSendsEveryBugFlyingMarksNoBug()
	{
		// Two x-rays (item 3) and one thunder (item 4) are owned. The first drag uses an x-ray,
		// which shows marked bug 0. A click between drags changes the focused item, so the second
		// drag sends the thunder and the third uses the last x-ray, which marks nothing while
		// every bug flies.
		GUI_Carousel items = StartRoundOwning(i => i == 3 ? 2 : i == 4 ? 1 : 0);
		GUI_Xray xray = Object.FindObjectOfType<GUI_Xray>();
		DragItemToHead(items.focusedBtn);
		Assert.True(xray.xRayBugs[0].activeSelf);
		Until(() => !Statics.xRayTrue && Statics.canControl == 0);
		Click(items.focusedBtn);
		DragItemToHead(items.focusedBtn);
		Until(() => Hunt.bugsFlying.Count == 10);
		Click(items.focusedBtn);
		DragItemToHead(items.focusedBtn);
		Assert.True(Statics.xRayTrue);
		Assert.False(xray.xRayBugs[0].activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheStorageOpenedAtTheFinishedMenuGoesBackHomeAndTheNextRoundHasItsLights()
	{
		DragItemToHead(StartRoundWithTwo(4).focusedBtn);
		Until(() => Statics.finishedPlay, 20f);
		Engine.RunSeconds(5f);
		Click(At(Containers.Finished, "Buttons/Btn_Storage"), 3f);
		Assert.True(Menu(Containers.Storage).activeSelf);
		// Escape from a storage opened at the finished menu goes to the main menu, not back to the
		// finished round.
		Escape();
		Engine.RunSeconds(3f);
		Assert.True(Menu(Containers.MainMenu).activeSelf);
		NoErrors();
		PlayMonster(1);
		Until(() => Menu(Containers.InGame).activeSelf && Statics.GUI_Controllable == 0, 20f);
		// In the next round the _Lights object hangs under the main camera again.
		Assert.Same(Camera.main.transform, GameObject.Find("_Lights").transform.parent);
		NoErrors();
	}

	[Fact]
	public void ARainStopsWhenItsClipEndsAndASecondRainFallsInTheSameRound()
	{
		// Item 2 is the rain. Using one leaves a count of 1, and the second can fall once the
		// first rain, its bug hunt and the control lock have all ended.
		GUI_Carousel items = StartRoundWithTwo(2);
		DragItemToHead(items.focusedBtn);
		Assert.True(Statics.raining);
		Assert.Equal(new Vector2(2, 1), UberManager.ownedItems[2]);
		Until(() => !Statics.raining && Statics.bugHunt == 0 && Statics.canControl == 0);
		Assert.False(Statics.raining);
		DragItemToHead(items.focusedBtn);
		Assert.Equal(new Vector2(2, 0), UberManager.ownedItems[2]);
		NoErrors();
	}
}
