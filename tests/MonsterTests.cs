/*
 * These tests find the monster, the help panel and the tutorial manager by object name on every
 * use, so after a restart they find the newly booted objects. Each gesture goes through HostTest's
 * Touch, Tap, Press and Drag, which run one engine frame per touch. Most steps then wait with
 * Until for Statics flags such as canControl to return to 0 before the next gesture, because input
 * arriving during an animation may be ignored. Stretch, Catch and Closed carry the checks that
 * several tests share. PlayScriptedTutorial plays the first round as a new player for the two
 * tests that start after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The monster's reactions to touch and its tutorials, played through InputController on
/// "UI Root" as a player's finger plays them.</summary>
public class MonsterTests : HostTest
{
	/// <summary>
	/// Looked up on each access; it is valid only after a round has started, since the object must
	/// exist.
	/// </summary>
	static MonsterController Monster { get { return GameObject.Find("__MonsterController").GetComponent<MonsterController>(); } }
	/// <summary>
	/// The in-game container's second panel, the one the help tests show and hide.
	/// </summary>
	static GameObject HelpPanel { get { return Menu(Containers.InGame).GetComponent<GUI_Container>().myPanels[1]; } }
	static TutorialManager Tutorials { get { return GameObject.Find("__Gameplay").GetComponent<TutorialManager>(); } }

	/// <summary>Boots and starts a round of the first monster as a player who has played once (the
	/// scripted tutorial is seen) and has not yet seen the help.</summary>
	static void SecondPlay()
	{
		// Only the scripted tutorial is marked seen, so everSeenTutorial stays 0 and the round
		// opens with the forced help.
		Boot();
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		GUI_Control.quality = "High";
		PlayMonster(1);
		// Until runs at most seconds × 30 frames, so this waits up to 600 frames.
		Until(() => Statics.tutorialActive && Statics.canControl == 0, 20f);
	}

	/// <summary>Where a widget of the UI shows on the screen.</summary>
	static Vector2 OnScreen(GameObject widget) { return Gui.nGuiCam_.WorldToScreenPoint(widget.transform.position); }

	/// <summary>Presses at the point, drags by ten steps, checks the node follows the finger, lets
	/// go and checks the node springs back to its place.</summary>
	static void Stretch(Vector2 at, Transform node, Vector2 step)
	{
		// The node's rest position is taken before any touch, because the spring back is checked
		// exactly against it.
		Vector3 rest = node.localPosition;
		Press(at, step);
		Assert.True((node.localPosition - rest).magnitude > 0.5f, node.name + " stays at " + node.localPosition);
		// Press moved the finger ten steps, so the release happens at at + step × 10, where the
		// finger already is.
		Touch(at + step * 10, TouchPhase.Ended);
		Engine.RunSeconds(2f);
		Assert.Equal(rest, node.localPosition);
	}

	/// <summary>Taps the flying bug until it is caught (a packaged bug takes two taps).</summary>
	static void Catch(GameObject bug)
	{
		Until(() => Statics.canControl == 0);
		// Each tap re-aims at the bug's current screen point, since the bug moves between taps;
		// after four taps the assert fails instead of looping on.
		for (int taps = 0; taps < 4 && !bug.GetComponent<Bug>().caught; taps++)
			Tap(ScreenOf(bug.transform.position));
		Assert.True(bug.GetComponent<Bug>().caught);
	}

	/// <summary>The upper lid is rolled down to 180 degrees (Eye.CloseEye).</summary>
	static bool Closed(Eye eye) { return Mathf.Abs(eye.eyelidUp.localEulerAngles.z - 180f) < 0.01f; }

	[Fact]
	public void ATapOpensTheMouthADraggedLipSlapsBackAndFiveSecondsOpenStartTheDance()
	{
		StartRound();
		MonsterController m = Monster;
		AudioSource sound = m.GetComponent<AudioSource>();
		// The fourth lip node is the tap target for opening and closing the mouth in all these
		// tests.
		Tap(ScreenOf(m.lipsNodes[3].position));
		Until(() => !Statics.mouthClosed && Statics.canControl == 0);
		Transform lip = m.lipsNodes[3];
		Vector3 rest = lip.localPosition;
		Vector2 at = ScreenOf(lip.position);
		// Ten steps of 10 pixels down leave the finger 100 pixels below at, the point released
		// below.
		Press(at, new Vector2(0f, -10f));
		Assert.True(Statics.mouthStretched);
		Assert.True((lip.localPosition - rest).magnitude > 1f);
		Assert.Equal("stretch", sound.clip.name);
		// Letting go switches the monster's sound from the stretch clip to the slap clip, which is
		// playing at once.
		Touch(at - new Vector2(0f, 100f), TouchPhase.Ended);
		Assert.Equal("slap", sound.clip.name);
		Assert.True(sound.isPlaying);
		// The lip is back at rest 3.5 seconds after the release, and the dance has not begun; it
		// begins by 5.5 seconds.
		Engine.RunSeconds(3.5f);
		Assert.Equal(rest, lip.localPosition);
		Assert.False(Statics.dancing);
		Engine.RunSeconds(2f);
		Assert.True(Statics.dancing);
		Assert.True(m.monster.animation.IsPlaying("dance"));
		Tap(ScreenOf(m.lipsNodes[3].position));
		Until(() => Statics.mouthClosed && Statics.canControl == 0);
		Assert.False(Statics.dancing);
		NoErrors();
	}

	[Fact]
	public void TheMonsterBlinksAndLooksAroundByItselfAndAPokedEyeClosesStretchesAndReopens()
	{
		StartRound();
		MonsterController m = Monster;
		Eye eye = m.eyeScripts[0];
		Vector3 gaze = m.eyeTgt.position;
		bool blinked = false, looked = false;
		// Engine.Frame runs in the loop's increment, so each of the 600 frames is checked before
		// the next one runs.
		for (int frames = 0; frames < 600; frames++, Engine.Frame())
		{
			blinked |= Closed(eye);
			looked |= m.eyeTgt.position != gaze;
		}
		Assert.True(blinked);
		Assert.True(looked);
		Assert.StartsWith("Idle_", m.GetComponent<MonsterBehaviour>().currentBehaviour);

		// A poked eye stays closed and switches the behaviour to the eye search.
		Tap(ScreenOf(eye.transform.position));
		Engine.RunSeconds(1f);
		Assert.True(eye.eyePoked);
		Assert.True(Closed(eye));
		Assert.Equal("EyeSearchBhv", m.GetComponent<MonsterBehaviour>().currentBehaviour);
		// Stretching the closed eye's upper lid stretcher leaves it poked and closed; only a
		// second tap reopens it, within 3 seconds.
		Stretch(ScreenOf(eye.transform.position), eye.eyelidStretcherUp, new Vector2(0f, 10f));
		Assert.True(eye.eyePoked);
		Assert.True(Closed(eye));
		Tap(ScreenOf(eye.transform.position));
		Until(() => !Closed(eye), 3f);
		Assert.False(eye.eyePoked);
		Assert.False(Closed(eye));
		NoErrors();
	}

	[Fact]
	public void DraggedToesPolypsAndArmsStretchAndSpringBackAndANudgedPolypMakesItsBugJump()
	{
		// Set after the constructor's restart and kept through StartRound, which does not restart,
		// so the hiding places and jumps are the same each run.
		Random.seed = 1;
		StartRound();
		MonsterController m = Monster;
		FootInfo foot = m.feet[0].GetComponent<FootInfo>();
		Tap(ScreenOf(foot.transform.position));
		// A foot tap enters the feet view, where the second toe collider can be stretched; the
		// returner's tap leaves it.
		Until(() => Statics.feetSearchMode && Statics.canControl == 0);
		Transform toe = foot.myColliders[1];
		Stretch(ScreenOf(toe.position), toe, new Vector2(0f, -8f));
		Tap(ScreenOf(m.feetReturner.transform.position));
		Until(() => !Statics.feetSearchMode && Statics.canControl == 0);

		AnimatedNode arm = m.handColliders[1].GetComponent<AnimatedNode>();
		AnimationState pull = m.monster.animation[arm.myAnimation.name];
		Vector2 at = ScreenOf(arm.transform.position);
		// Ten steps of 20 pixels upward pull the arm's animation past the begin-search time; the
		// release at 200 pixels above is where the finger already is.
		Press(at, new Vector2(0f, 20f));
		Assert.True(pull.normalizedTime > m.animNodeBeginSearch);
		Assert.True(Statics.animNodeSearch);
		Touch(at + new Vector2(0f, 200f), TouchPhase.Ended);
		Until(() => !Statics.animatingNode);
		// When the node stops animating, the pull animation is stopped and rewound to 0.
		Assert.False(pull.enabled);
		Assert.Equal(0f, pull.normalizedTime);

		HideAndSeek hunt = GameObject.Find("__Gameplay").GetComponent<HideAndSeek>();
		Tap(ScreenOf(m.head.Find("Podest").position));
		Until(() => Statics.headSearchMode && Statics.canControl == 0);
		GameObject place = hunt.usedPolypPlaces[0];
		GameObject bug = place.GetComponent<HidingPlace>().myBug;
		// A tap on the polyp holding the first used hiding place makes its bug jump once to
		// another place, which then names the bug, while the old place holds none.
		Tap(ScreenOf(place.transform.parent.position));
		Until(() => bug.transform.parent && bug.transform.parent != place.transform);
		Assert.NotEqual(place.transform, bug.transform.parent);
		Assert.Same(bug, bug.transform.parent.GetComponent<HidingPlace>().myBug);
		Assert.Null(place.GetComponent<HidingPlace>().myBug);
		Assert.Equal(1, bug.GetComponent<PolypBug>().timesJumped);
		// A polyp whose hiding place holds no bug is chosen for stretching, so the stretch cannot
		// set off a jump.
		Transform polyp = m.polyps.First(p => !p.GetChild(0).GetComponent<HidingPlace>().myBug);
		Stretch(ScreenOf(polyp.position), polyp, new Vector2(8f, 0f));
		NoErrors();
	}

	[Fact]
	public void TheHeadViewTurnsWithASwipeHidingItsHelpAndATapOnTheHeadLeavesIt()
	{
		SecondPlay();
		MonsterController m = Monster;
		Tap(ScreenOf(m.head.Find("Podest").position));
		Until(() => Statics.headSearchMode && Statics.canControl == 0);
		// In head view the rotation icon shows until the first swipe.
		Assert.True(Tutorials.headRotIcon.activeInHierarchy);
		Vector2 head = ScreenOf(m.head.position);
		// A swipe of a quarter of the screen width turns the view to 45 degrees about y, asserted
		// to 1 decimal.
		Drag(head, head + new Vector2(Screen.width / 4f, 0f));
		Assert.Equal(45f, Camera.main.transform.eulerAngles.y, 1);
		Assert.False(Tutorials.headRotIcon.activeSelf);
		Tap(ScreenOf(m.head.position));
		Until(() => !Statics.headSearchMode && Statics.canControl == 0);
		Assert.False(Statics.headSearchMode);
		// Leaving the head view re-enables the head's collider.
		Assert.True(m.head.collider.enabled);
		NoErrors();
	}

	[Fact]
	public void TicklingTheBellyLaughsFromSmallToExtraLarge()
	{
		StartRound();
		Vector2 at = ScreenOf(Monster.belly.position);
		SoundManager.played.Clear();
		Touch(at, TouchPhase.Began);
		// 240 moved touches alternate between offsets 0 and 20 pixels (frames % 2 × 20), so the
		// finger rubs the belly every frame.
		for (int frames = 0; frames < 240; frames++)
			Touch(at + new Vector2(0f, frames % 2 * 20f), TouchPhase.Moved);
		Touch(at, TouchPhase.Ended);
		// Only the first four laugh sounds are compared, in order from small to extra large.
		Assert.Equal(new[] { "laugh_S", "laugh_M", "laugh_L", "laugh_XL" }, SoundManager.played.Where(s => s.StartsWith("laugh_")).Take(4));
		NoErrors();
	}

	[Fact]
	public void AFlatSwipeTurnsTheCameraAroundTheMonsterAndTheOpeningMouthTurnsItBack()
	{
		StartRound();
		MonsterController m = Monster;
		Transform cam = Camera.main.transform;
		Vector3 target = m.camTarget.transform.position;
		Vector2 at = ScreenOf(m.belly.position);
		// A flat quarter-width swipe turns the camera to 45 degrees while it stays 30 units from
		// the camera target and faces it within 0.1 degrees.
		Drag(at, at + new Vector2(Screen.width / 4f, 0f));
		Assert.Equal(45f, cam.eulerAngles.y, 1);
		Assert.Equal(30f, (cam.position - target).magnitude, 3);
		Assert.True(Vector3.Angle(cam.forward, target - cam.position) < 0.1f);
		Assert.False(Statics.rotateCam);
		Engine.RunSeconds(1f);
		// One second after the swipe, the player's eye target has followed the camera to within
		// 0.1 units.
		Assert.True((m.playerEyesTarget.position - cam.position).magnitude < 0.1f);
		Tap(ScreenOf(m.lipsNodes[3].position));
		// Opening the mouth turns the camera back to 0 degrees.
		Until(() => !Statics.mouthClosed && Statics.canControl == 0);
		Assert.Equal(0f, cam.eulerAngles.y, 1);
		NoErrors();
	}

	[Fact]
	public void AnUpwardDragTicklesInsteadAndWithTheMouthOpenASwipeLeavesTheCamera()
	{
		StartRound();
		MonsterController m = Monster;
		Transform cam = Camera.main.transform;
		Vector2 belly = ScreenOf(m.belly.position);
		// A drag of 100 pixels up and right counts as a tickle: the camera does not turn and the
		// laugh plays.
		Drag(belly, belly + new Vector2(100f, 100f));
		Assert.Equal(0f, cam.eulerAngles.y);
		Assert.True(Statics.playingLaughAnimation);
		Until(() => !Statics.playingLaughAnimation && Statics.canControl == 0);
		Tap(ScreenOf(m.lipsNodes[3].position));
		Until(() => !Statics.mouthClosed && Statics.canControl == 0);
		// With the mouth open, a flat swipe leaves the camera at 0 degrees.
		Drag(belly, belly + new Vector2(Screen.width / 4f, 0f));
		Assert.Equal(0f, cam.eulerAngles.y);
		NoErrors();
	}

	[Fact]
	public void ALaughStartsSmallAgainAfterThreeQuietSecondsAndATouchedArmStopsIt()
	{
		StartRound();
		MonsterController m = Monster;
		Vector2 belly = ScreenOf(m.belly.position);
		SoundManager.played.Clear();
		// After the small laugh, one second's wait lets the next tap give the medium one; after
		// the medium, 3.5 quiet seconds make the next tap start small again.
		foreach (string size in new[] { "S", "M", "S" })
		{
			Tap(belly);
			Assert.Equal("laugh_" + size, SoundManager.played.Last());
			Until(() => !Statics.playingLaughAnimation);
			Engine.RunSeconds(size == "M" ? 3.5f : 1f);
		}
		// This tap gives the medium laugh again; touching an arm one frame later stops its
		// animation and starts no node animation.
		Tap(belly);
		Engine.Frame();
		Tap(ScreenOf(m.handColliders[0].position));
		Engine.Frame();
		Assert.False(Statics.playingLaughAnimation);
		Assert.False(m.monster.animation.IsPlaying(m.laugh_M.laughAnim.name));
		Assert.False(Statics.animatingNode);
		NoErrors();
	}

	/// <summary>Boots as a new player and plays the first round's scripted tutorial: the armpit bug,
	/// then the head bug; returns once the round has awarded its bugs.</summary>
	static void PlayScriptedTutorial()
	{
		Boot();
		PlayMonster(1);
		Until(() => Statics.scriptedTutorialActive, 20f);
		MonsterController m = Monster;
		HideAndSeek hunt = Tutorials.GetComponent<HideAndSeek>();
		Until(() => Gui.tutorialSwitch.tutScriptedArm.activeInHierarchy && Statics.canControl == 0, 30f);
		GameObject armpitBug = Tutorials.armpitHidingPlace.GetComponent<HidingPlace>().myBug;
		// During the arm step, a tap on the head's base does not enter the head view.
		Tap(ScreenOf(m.head.Find("Podest").position));
		Engine.RunSeconds(2f);
		Assert.False(Statics.headSearchMode);

		Vector2 arm = ScreenOf(Tutorials.armNode.transform.position);
		Press(arm, new Vector2(0f, 20f));
		// The finger is held up to 90 frames at the end of the pull until the armpit bug takes
		// flight, then lifted.
		for (int frames = 0; frames < 90 && !hunt.bugsFlying.Contains(armpitBug); frames++)
			Touch(arm + new Vector2(0f, 200f), TouchPhase.Stationary);
		Touch(arm + new Vector2(0f, 200f), TouchPhase.Ended);
		Catch(armpitBug);
		Until(() => Statics.huntedArmpitTutBug && Gui.tutorialSwitch.tutScriptedHead.activeInHierarchy);

		// The head bug is taken before its first jump; the head view is entered only after that
		// jump and once no bug is jumping.
		GameObject headBug = hunt.usedPolypPlaces[0].GetComponent<HidingPlace>().myBug;
		Transform jumpedFrom = headBug.transform.parent;
		Until(() => headBug.transform.parent && headBug.transform.parent != jumpedFrom);
		Tap(ScreenOf(m.head.Find("Podest").position));
		Until(() => Statics.headSearchMode && Statics.canControl == 0 && !Statics.bugJumping);
		Assert.True(Gui.tutorialSwitch.tutScriptedPolyps.activeInHierarchy);
		// The tap goes to the polyp, two parents above the bug, which sits under a hiding place.
		Tap(ScreenOf(headBug.transform.parent.parent.position));
		Until(() => hunt.bugsFlying.Contains(headBug));
		Catch(headBug);
		// Waits up to 30 seconds for the round to award its bugs and mark the scripted tutorial
		// seen.
		Until(() => UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1f, 30f);
		Assert.Equal(1f, UberManager.stats[(int)Stat.everSeenScriptedTutorial]);
	}

	[Fact]
	public void TheScriptedTutorialShowsTheArmpitBugThenTheHeadBugOnTheFirstPlayOnly()
	{
		PlayScriptedTutorial();
		// The GUI restart starts a second round without quitting; the help tutorial runs instead
		// of the scripted one.
		GUI_Control.GuiEvent("Restart");
		Engine.RunSeconds(5f);
		Assert.False(Statics.scriptedTutorialActive);
		Assert.True(Statics.tutorialActive);
		NoErrors();
	}

	/// <summary>The storage the tutorial's hand points to shows its own tutorial: a hand along the
	/// grid's first row, then one down its last column to the third row, in turn.</summary>
	[Fact]
	public void AfterTheScriptedTutorialTheStoragesHandsPointAlongTheFirstRowThenDownTheColumnInTurn()
	{
		PlayScriptedTutorial();
		Until(() => Gui.storageTutHand.activeInHierarchy, 30f);
		// The finished menu's storage button opens the storage, where the row hand shows first.
		Click(At(Containers.Finished, "Buttons/Btn_Storage"));
		GUI_Control gui = Gui;
		GameObject row = gui.storageBugTut.transform.Find("Hand_Row").gameObject, column = gui.storageBugTut.transform.Find("Hand_Column").gameObject;
		Until(() => row.activeInHierarchy);
		// Within two seconds the column hand replaces the row hand, and within two more the row
		// hand returns.
		Until(() => column.activeInHierarchy, 2f);
		Assert.False(row.activeSelf);
		// The row hand is at the x of guiBugs[4] and the y of guiBugs[0]; the column hand shares
		// that x at the y of guiBugs[10].
		Assert.Equal(gui.guiBugs[4].transform.position.x, row.transform.position.x, 3);
		Assert.Equal(gui.guiBugs[0].transform.position.y, row.transform.position.y, 3);
		Until(() => row.activeSelf, 2f);
		Assert.False(column.activeSelf);
		Assert.Equal(gui.guiBugs[4].transform.position.x, column.transform.position.x, 3);
		Assert.Equal(gui.guiBugs[10].transform.position.y, column.transform.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void TheForcedTutorialShowsTheHelpOnTheSecondPlayOnly()
	{
		SecondPlay();
		Assert.True(HelpPanel.activeInHierarchy);
		Assert.True(Gui.tutorialSwitch.tutMain.activeInHierarchy);
		// Showing the forced help marks the tutorial as seen, so the round after the restart below
		// opens without it.
		Assert.Equal(1f, UberManager.stats[(int)Stat.everSeenTutorial]);
		// Restarting from the pause menu gives a round with no help and no control lock.
		GUI_Control.GuiEvent("Pause");
		Engine.RunSeconds(1f);
		GUI_Control.GuiEvent("Restart");
		Engine.RunSeconds(5f);
		Assert.False(Statics.tutorialActive);
		Assert.False(HelpPanel.activeInHierarchy);
		Assert.Equal(0, Statics.canControl);
		NoErrors();
	}

	[Fact]
	public void HelpCirclesFollowTheirPartsAndEachHidesOnceThePlayerDidWhatItShows()
	{
		SecondPlay();
		MonsterController m = Monster;
		TutorialManager tut = Tutorials;
		// Only circles with a parent follow a part; nine are expected.
		GUI_TutorialCircle[] circles = Gui.tutorialSwitch.tutMain.GetComponentsInChildren<GUI_TutorialCircle>().Where(c => c.myParent).ToArray();
		Assert.Equal(9, circles.Length);
		Vector2 at = ScreenOf(m.belly.position);
		// A 100-pixel flat drag turns the camera, and after one more frame each circle must lie
		// within 1 pixel of its part's screen point.
		Drag(at, at + new Vector2(100f, 0f));
		Engine.Frame();
		Assert.NotEqual(0f, Camera.main.transform.eulerAngles.y);
		Assert.All(circles, c => Assert.True((OnScreen(c.gameObject) - ScreenOf(c.myParent.position)).magnitude < 1f, c.name));
		Assert.False(tut.trunkIcon.activeSelf);

		Tap(ScreenOf(m.lipsNodes[3].position));
		Until(() => !Statics.mouthClosed && Statics.canControl == 0);
		Assert.False(tut.mouthCircle.activeSelf);
		Assert.True(Gui.tutorialSwitch.tutMouth.activeInHierarchy);
		Vector2 lip = ScreenOf(m.lipsNodes[3].position);
		Drag(lip, lip - new Vector2(0f, 50f));
		Assert.False(tut.mouthStretchIcon.activeSelf);
		Engine.RunSeconds(2f);
		Tap(ScreenOf(m.lipsNodes[3].position));
		Until(() => Statics.mouthClosed && Statics.canControl == 0);
		Assert.False(tut.mouthCloseIcon.activeSelf);

		Tap(ScreenOf(m.eyeScripts[0].transform.position));
		Engine.RunSeconds(1f);
		// Doing the action on the left part hides only its own circle; the right circle stays.
		Assert.False(tut.eyeLCircle.activeSelf);
		Assert.True(tut.eyeRCircle.activeSelf);
		Tap(ScreenOf(m.eyeScripts[0].transform.position));
		Engine.RunSeconds(2f);

		Tap(ScreenOf(m.belly.position));
		Assert.False(tut.bellyCircle.activeSelf);
		Until(() => !Statics.playingLaughAnimation && Statics.canControl == 0);
		Vector2 arm = ScreenOf(m.handColliders[0].position);
		Drag(arm, arm + new Vector2(0f, 200f));
		Assert.False(tut.armLCircle.activeSelf);
		Assert.True(tut.armRCircle.activeSelf);
		Until(() => !Statics.animatingNode && Statics.canControl == 0);
		Tap(ScreenOf(m.feet[0].position));
		Until(() => Statics.feetSearchMode && Statics.canControl == 0);
		Assert.False(tut.footLCircle.activeSelf);
		Assert.True(tut.footRCircle.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheHelpButtonTogglesTheHelp()
	{
		// StartRound marks the help as seen, so the round starts with the help hidden and the
		// button at alpha 0.5.
		StartRound();
		GameObject button = At(Containers.InGame, "Panel_InGame/Btn_Help");
		Assert.True(Gui.tutorialHand.activeInHierarchy);
		Assert.False(HelpPanel.activeSelf);
		Assert.Equal(0.5f, Alpha(button));
		// Each click, followed by one frame, toggles the help; the first also records that the
		// button was ever clicked.
		button.SendMessage("OnClick");
		Engine.Frame();
		Assert.True(Statics.tutorialActive);
		Assert.True(Gui.tutorialSwitch.tutMain.activeInHierarchy);
		Assert.Equal(1f, Alpha(button));
		Assert.Equal(1f, UberManager.stats[(int)Stat.everClickedTutorial]);
		button.SendMessage("OnClick");
		Engine.Frame();
		Assert.False(Statics.tutorialActive);
		Assert.False(HelpPanel.activeSelf);
		Assert.False(Gui.tutorialHand.activeSelf);
		Assert.Equal(0.5f, Alpha(button));
		NoErrors();
	}
}
