/*
 * Boots the full game to check its first screens: the main menu after loading, and the path from
 * the monster button into a round. The second test checks the state before and after the round
 * starts: quality, tutorial flags, the monsters' swipe hint, and bugs placed in hiding spots on
 * the monster.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
	[Fact]
	public void TheGameBootsToTheMainMenuWithItsProfileLoaded()
	{
		Boot();
		Assert.False(UberManager.initialization);
		Assert.True(Menu(Containers.MainMenu).activeSelf);
		// A tap on the background under no button is the menus', and back then asks to quit.
		Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
		Escape();
		Assert.True(Menu(Containers.rSUR).activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheMonsterButtonStartsARoundWithTheBugsHiddenOnTheMonster()
	{
		Boot();
		// Before the round the quality is "Undefined" and the scripted tutorial has never been
		// seen. After it the quality is "High" and the tutorial is active.
		Assert.Equal("Undefined", GUI_Control.quality);
		Assert.Equal(0f, UberManager.stats[(int)Stat.everSeenScriptedTutorial]);
		// The monsters' carousel shows its hint until the player first swipes it.
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Start");
		GameObject hint = At(Containers.Monsters, "Tut_Carousel");
		Assert.True(hint.activeSelf);
		Vector2 at = ScreenOf(At(Containers.Monsters, "Panel_Monsters/Carousel").transform.position, GUI_Control.nGuiCam);
		// A 100-pixel drag to the left across the monsters' carousel counts as the first swipe and
		// hides the hint.
		Drag(at, at - new Vector2(100f, 0f));
		Assert.False(hint.activeSelf);
		Click(Containers.Monsters, "Panel_Monsters/Carousel/Carrier/Btn_Monster_1");
		Engine.RunSeconds(30f);
		NoErrors();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("High", GUI_Control.quality);
		Assert.True(Statics.scriptedTutorialActive);
		Assert.NotEmpty(UberManager.hiddenSpecies);
		Transform monster = GameObject.Find("__MonsterController").transform;
		// Only hiding places holding a bug are counted. Their number must match hiddenSpecies, and
		// each bug must sit under its place inside the monster controller.
		HidingPlace[] places = Object.FindObjectsOfType(typeof(HidingPlace)).Cast<HidingPlace>().Where(p => p.myBug).ToArray();
		Assert.Equal(UberManager.hiddenSpecies.Count, places.Length);
		Assert.All(places, p => Assert.True(p.myBug.transform.parent == p.transform && p.transform.IsChildOf(monster)));
		Assert.True(Menu(Containers.InGame).activeSelf);
	}
}
