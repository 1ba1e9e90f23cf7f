/*
 * Drives the menus and settings through the GUI: the music, sound and quality switches and whether
 * they persist, pause and back navigation, the labels checked against the English language file,
 * the cross-promo list read from a URL in an environment variable, and two-finger photo gestures.
 * Many tests end with Restart and Boot to show that a value was saved. More games, cross promos
 * and photo mode exist only when UberManager.buildInfo sets them before Boot.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests : HostTest
{
	/// <summary>Rates from the prompt the rating SDK asks for; whether its thanks played a sound.</summary>
	static bool ThanksHeard()
	{
		// Only sounds played after this count are searched, so earlier sounds cannot make the
		// result true.
		int played = SoundManager.played.Count;
		GUI_Control.GuiEvent("PromptedForRating");
		Engine.RunSeconds(1f);
		Click(At(Containers.Rate, "Panel_Rate/Btn_Rate"), 3f);
		return SoundManager.played.Skip(played).Contains("Neeko_Yeah");
	}

	[Fact]
	public void TheMusicAndSoundButtonsTurnThemOffAndOnAndTheSettingIsKept()
	{
		Boot();
		AudioSource music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Settings");
		Assert.True(Menu(Containers.Settings).activeSelf);
		Click(Containers.Settings, "Panel_Settings/Btn_Music");
		Click(Containers.Settings, "Panel_Settings/Btn_Sfx");
		// A switched-off setting is stored as -1 and reads 0 once switched back on, and a
		// switched-off button is drawn at half alpha.
		Assert.Equal(-1, UberManager.stats[(int)Stat.musicOn]);
		Assert.Equal(-1, UberManager.stats[(int)Stat.sfxOn]);
		Assert.False(music.isPlaying);
		Assert.Equal(0.5f, Alpha(At(Containers.Settings, "Panel_Settings/Btn_Music")));
		Assert.Equal(0.5f, Alpha(At(Containers.Settings, "Panel_Settings/Btn_Sfx")));
		// With effects off, the rating thanks plays no sound.
		Assert.False(ThanksHeard());
		Restart();
		Boot();
		// The restart built a new MusicManager, so the AudioSource is looked up again.
		music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		Assert.Equal(-1, UberManager.stats[(int)Stat.sfxOn]);
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Settings");
		Assert.Equal(0.5f, Alpha(At(Containers.Settings, "Panel_Settings/Btn_Sfx")));
		Click(Containers.Settings, "Panel_Settings/Btn_Music");
		Assert.True(music.isPlaying);
		Assert.Equal(0, UberManager.stats[(int)Stat.musicOn]);
		Assert.Equal(1f, Alpha(At(Containers.Settings, "Panel_Settings/Btn_Music")));
		// Turning music back on does not bring the thanks sound back; only turning effects on
		// does.
		Assert.False(ThanksHeard());
		Click(Containers.Settings, "Panel_Settings/Btn_Sfx");
		Assert.True(ThanksHeard());
		NoErrors();
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndBackRestartOrHomeLeaveIt()
	{
		Boot();
		UberManager.stats[(int)Stat.monster_3_unlocked] = 1;
		UberManager.SaveStats();
		Restart();
		StartRound(3);
		GameObject sound = new GameObject("Sound");
		// A looping sound shows that pause silences effects and that Back resumes them.
		SoundManager.PlaySFX(sound, SoundManager.Load("loop"), true, 1f, 1f);
		Click(Containers.InGame, "Panel_InGame/Btn_Pause");
		Assert.True(Menu(Containers.Pause).activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(sound.GetComponent<AudioSource>().isPlaying);
		// With timeScale at 0, secondsPlayed stays frozen over a whole second.
		float played = Statics.secondsPlayed;
		Engine.RunSeconds(1f);
		Assert.Equal(played, Statics.secondsPlayed);
		Click(Containers.Pause, "Panel_Pause/Btn_Back");
		Assert.True(Menu(Containers.InGame).activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
		Assert.True(Statics.secondsPlayed > played);

		MonsterController monster = Object.FindObjectOfType<MonsterController>();
		Click(Containers.InGame, "Panel_InGame/Btn_Pause");
		// Restart from pause destroys the monster and loads the same one again. Monster 3 is
		// monsterDefs[2], so the defs count from zero while loadedMonster counts from one.
		Click(Containers.Pause, "Panel_Pause/Btn_Restart");
		Engine.RunSeconds(5f);
		Assert.False(monster);
		Assert.Equal(3, UberManager.loadedMonster);
		Assert.Same(Object.FindObjectOfType<UberManager>().monsterDefs[2], UberManager.monster);
		Assert.True(Menu(Containers.InGame).activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Statics.secondsPlayed > 0f);
		// A new sound after the restart has to play, so pause leaves no muting behind.
		SoundManager.PlaySFX(sound = new GameObject("Sound"), SoundManager.Load("loop"), true, 1f, 1f);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);

		// Coins set just before Home show that the stats are saved on the way home, under the key
		// "stat_" plus the stat index.
		UberManager.stats[(int)Stat.coins] = 77;
		Click(Containers.InGame, "Panel_InGame/Btn_Pause");
		Click(Containers.Pause, "Panel_Pause/Btn_Home");
		Engine.RunSeconds(2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, UberManager.loadedMonster);
		Assert.Equal((int)Containers.MainMenu, Gui.currentContainerIndex);
		Assert.True(Menu(Containers.MainMenu).activeSelf);
		Assert.Equal(77f, PlayerPrefs.GetFloat("stat_" + (int)Stat.coins));
		NoErrors();
	}

	[Fact]
	public void BackGoesToTheMenuBeforeAndOnTheMainMenuAsksToQuit()
	{
		Boot();
		UberManager.stats[(int)Stat.coins] = 1234567;
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Start");
		Assert.False(Menu(Containers.MainMenu).activeSelf);
		// 1234567 coins read "1 234 567" on the monsters menu, grouped by threes with spaces.
		Assert.Equal("1 234 567", Menu(Containers.Monsters).transform.Find("Panel_Monsters/Lbl_Coins").GetComponent<UILabel>().text);
		Escape();
		Assert.True(Menu(Containers.MainMenu).activeSelf);
		Assert.False(Menu(Containers.Monsters).activeSelf);
		// menuIndexSequence holds the menus passed through; after Escape only the main menu, index
		// 1, is left.
		Assert.Equal(new[] { 1 }, Gui.menuIndexSequence);
		Escape();
		// Escape on the main menu opens the rSUR question with the quit text, and No stays on the
		// main menu.
		Assert.True(Menu(Containers.rSUR).activeSelf);
		Assert.Equal(GUI_LabelReader.labels[(int)LabelText.QuitGame], Gui.rusrLabel.text);
		Click(Containers.rSUR, "Btn_No");
		Assert.Equal((int)Containers.MainMenu, Gui.currentContainerIndex);
		Escape();
		Click(Containers.rSUR, "Btn_Yes");
		Assert.Equal(0, Engine.Run(1));
		NoErrors();
	}

	[Fact]
	public void TheFirstRoundChecksTheQualityAndTheSettingsSwitchItBetweenHighAndLow()
	{
		Boot();
		// The quality button stays hidden until a first round has set the quality.
		Assert.False(At(Containers.Settings, "Panel_Settings/Btn_Quality").activeSelf);
		// Both tutorials are marked as seen, so PlayMonster goes straight into play. Ten seconds
		// later the menus passed are 1, 3, 4, 12 and 5, and the quality is High.
		UberManager.stats[(int)Stat.everSeenScriptedTutorial] = 1;
		UberManager.stats[(int)Stat.everSeenTutorial] = 1;
		PlayMonster(1);
		Engine.RunSeconds(10f);
		Assert.Equal(new[] { 1, 3, 4, 12, 5 }, Gui.menuIndexSequence);
		Assert.Equal("High", GUI_Control.quality);
		Restart();
		Boot();
		UILabel label = Gui.qualitySwitch.GetComponent<UILabel>();
		Assert.True(label.gameObject.activeSelf);
		Assert.Equal("High", label.text);
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Settings");
		// One press switches High to Low, and Low is still set after a restart.
		Click(Containers.Settings, "Panel_Settings/Btn_Quality");
		Assert.Equal("Low", label.text);
		Restart();
		Boot();
		Assert.Equal("Low", GUI_Control.quality);
		Assert.Equal("Low", Gui.qualitySwitch.GetComponent<UILabel>().text);
		NoErrors();
	}

	[Fact]
	public void EveryLabelShowsItsLineOfTheLanguageFile()
	{
		Boot();
		string[] lines = File.ReadAllLines(Path.Combine(Resources.folder, "L_English.txt"));
		// Every menu is activated and given a frame, so each label sets its text.
		foreach (GameObject menu in Gui.menuContainers)
			menu.SetActive(true);
		Engine.Frame();
		// Only labels that set their own text and are active in the hierarchy are compared.
		GUI_Label[] labels = GameObject.Find("UI Root").GetComponentsInChildren<GUI_Label>(true).Where(l => l.doSetText_ && l.gameObject.activeInHierarchy).ToArray();
		Assert.NotEmpty(labels);
		// a # in a line is the number the code fills in
		Assert.All(labels, l => Assert.Matches("^" + System.Text.RegularExpressions.Regex.Escape(lines[(int)l.label]).Replace("\\#", "[0-9 ]+") + "$", l.GetComponent<UILabel>().text));
		NoErrors();
	}

	/// <summary>Writes a list of two promos, each with its image, and points the setting at it or at
	/// a file not there yet (no connection).</summary>
	static void PromoList(bool reachable)
	{
		// Each call writes the files again, and it deletes none.txt so that the unreachable list
		// is missing until a test copies it.
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "crosspromo")).FullName, image = Path.Combine(dir, "promo.png");
		// The image file is empty; only its file URI goes into the list.
		File.WriteAllText(image, "");
		File.Delete(Path.Combine(dir, "none.txt"));
		// Each promo takes thirteen lines. string.Format puts the promo number in place of {0}, so
		// promo 1 begins with <CrossPromo_1 and its app link ends in app/1.
		string[] promo = { "<CrossPromo_{0}", "", "", "", "", "", "", "", new System.Uri(image).AbsoluteUri, "", new System.Uri(image).AbsoluteUri, "", "http://127.0.0.1/app/{0}" };
		File.WriteAllLines(Path.Combine(dir, "list.txt"), new[] { 1, 2 }.SelectMany(n => promo.Select(l => string.Format(l, n))));
		// The list is given as a file URI in CROSSPROMO_URL.
		System.Environment.SetEnvironmentVariable("CROSSPROMO_URL", new System.Uri(Path.Combine(dir, reachable ? "list.txt" : "none.txt")).AbsoluteUri);
	}

	[Fact]
	public void ThePromoListFillsTheMoreGamesCarouselAndTheCrossPromoAd()
	{
		PromoList(true);
		// Both build flags are set before Boot, which reads the two promos.
		UberManager.buildInfo = new BuildInfo { moreGames = true, crossPromo = true };
		Boot();
		Assert.Equal(2, GUI_CrossPromoReader.crossPromos.Count);
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_MoreGames");
		GUI_Carousel games = Menu(Containers.MoreGames).GetComponent<GUI_MoreGames>().myCarousel;
		Assert.True(games.gameObject.activeInHierarchy);
		Assert.Equal(new[] { "http://127.0.0.1/app/1", "http://127.0.0.1/app/2" }, games.orderedButtons.Select(b => b.GetComponent<GUI_MoreGamesBtn>().myAppUrl));
		Click(Containers.MoreGames, "Btn_Open");
		// Btn_Open opens the link of the focused game, which is the first promo's.
		Assert.Equal(new[] { "http://127.0.0.1/app/1" }, Application.openedUrls);
		Escape();
		GUI_Control.GuiEvent("ShowCrossPromo");
		Engine.RunSeconds(1f);
		// The cross-promo ad shows the first promo's image, and opening it adds a second opened
		// URL.
		Assert.Same(GUI_CrossPromoReader.crossPromos[0].promoImage, Menu(Containers.CrossPromo).GetComponent<GUI_CrossPromo>().promoTexture.mainTexture);
		Click(Containers.CrossPromo, "Btn_Open");
		Assert.Equal(2, Application.openedUrls.Count);
		NoErrors();
	}

	[Fact]
	public void WithoutTheBuildFlagsThereAreNoPromosAndWithoutAConnectionTheReaderTriesAgain()
	{
		PromoList(true);
		Boot();
		// Without the flags nothing is read, and the More Games button is left out of the main
		// carousel.
		Assert.Empty(GUI_CrossPromoReader.crossPromos);
		Assert.DoesNotContain(Menu(Containers.MainMenu).GetComponentInChildren<GUI_Carousel>().orderedButtons, b => b.name == "Btn_MoreGames");
		Restart();
		PromoList(false);
		UberManager.buildInfo = new BuildInfo { moreGames = true, crossPromo = true };
		Boot();
		Assert.Empty(GUI_CrossPromoReader.crossPromos);
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_MoreGames");
		// With no list, pressing More Games stays on the main menu and shows the no-connection
		// sprite fully.
		Assert.Equal((int)Containers.MainMenu, Gui.currentContainerIndex);
		Assert.Equal(1f, Alpha(At(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_MoreGames/Sprt_NoConnection")));
		string dir = Path.Combine(Path.GetTempPath(), "crosspromo");
		// Copying the list to none.txt makes it reachable. It is still unread after 100 seconds
		// but read by 120, so the reader's next try falls between the two.
		File.Copy(Path.Combine(dir, "list.txt"), Path.Combine(dir, "none.txt"));
		Engine.RunSeconds(100f);
		Assert.Empty(GUI_CrossPromoReader.crossPromos);
		Engine.RunSeconds(20f);
		Assert.Equal(2, GUI_CrossPromoReader.crossPromos.Count);
		NoErrors();
	}

	/// <summary>Two fingers for a frame at the points of the GUI's world, in their phases.</summary>
	static void Fingers(Vector3 first, TouchPhase firstPhase, Vector3 second, TouchPhase secondPhase)
	{
		// The second touch gets fingerId 1 and the first keeps the default 0, so the two fingers
		// stay apart.
		Input.SetTouches(new Touch { position = ScreenOf(first, GUI_Control.nGuiCam), phase = firstPhase }, new Touch { fingerId = 1, position = ScreenOf(second, GUI_Control.nGuiCam), phase = secondPhase });
		Engine.Frame();
	}

	[Fact]
	public void InPhotoModeTwoFingersRotateAndScaleThePhoto()
	{
		UberManager.buildInfo = new BuildInfo { photoMode = true };
		Boot();
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Photo");
		Transform photo = GameObject.Find("UI Root").transform.Find("Panel_Photo/Txtr_Photo");
		Assert.True(photo.gameObject.activeInHierarchy);
		// Seen from the first finger, the second moves from (0.5, 0) to (0, 1). Its distance grows
		// from 0.5 to 1 and its direction turns from 0 to 90 degrees, which gives the scale of 2
		// and the rotation of 90 checked below.
		Vector3 first = new Vector3(-0.5f, -0.4f, 0f), second = new Vector3(0f, -0.4f, 0f), turned = new Vector3(-0.5f, 0.6f, 0f);
		Fingers(first, TouchPhase.Began, second, TouchPhase.Began);
		// Ten moved frames carry the second finger in a straight line to the turned point.
		for (int i = 1; i <= 10; i++)
			Fingers(first, TouchPhase.Stationary, Vector3.Lerp(second, turned, i / 10f), TouchPhase.Moved);
		// The second finger lifted and placed again where it was, then one placed off the photo
		// and moved onto it: neither turns nor sizes the photo anew.
		Vector3 off = new Vector3(3f, -0.4f, 0f);
		foreach (Vector3 at in new[] { turned, off })
		{
			Fingers(first, TouchPhase.Stationary, turned, TouchPhase.Ended);
			Fingers(first, TouchPhase.Stationary, at, TouchPhase.Began);
			Fingers(first, TouchPhase.Stationary, at == off ? second : turned, TouchPhase.Moved);
			Assert.Equal(2f, photo.lossyScale.x, 3);
			Assert.Equal(90f, photo.eulerAngles.z, 2);
		}
		// Lifting both fingers keeps the scale and the rotation.
		Fingers(first, TouchPhase.Ended, turned, TouchPhase.Ended);
		Assert.Equal(2f, photo.lossyScale.x, 3);
		Assert.Equal(90f, photo.eulerAngles.z, 2);
		NoErrors();
	}
}
