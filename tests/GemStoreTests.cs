/*
 * Exercises the gem store's purchase, video, like and share rewards, the main menu's social and
 * rate buttons, the interstitial counter and the in-game recording buttons. Each test boots
 * through HostTest, drives the menus by clicks or GUI_Control.GuiEvent calls standing in for the
 * external SDKs' reports, and gives the engine game seconds before it asserts. Restart keeps the
 * saved profile, so a test can quit and boot again to check what was saved and what is paid at the
 * next start. Duplicated reports are sent on purpose to check that each reward is paid only once.
 */
using UnityEngine;
using Xunit;

public class GemStoreTests : HostTest
{
	/// <summary>
	/// The gems stat read straight from UberManager's stats array, so it shows payments before any
	/// label updates.
	/// </summary>
	static float Gems { get { return UberManager.stats[(int)Stat.gems]; } }

	/// <summary>
	/// Sends the event that opens the gem store, gives the menus one second to switch, and returns
	/// the named button under the store's item grid.
	/// </summary>
	static GameObject OpenGemStore(string button)
	{
		GUI_Control.GuiEvent("GemstoreMenu");
		Engine.RunSeconds(1f);
		return At(Containers.GemStore, "Panel_GemStore/ItemGrid/" + button);
	}

	[Fact]
	public void AnInAppPurchaseAskedInTheGemStorePaysOnlyWhenTheStoreCompletesIt()
	{
		// Set before Boot so the store starts with billing ready and one item whose localized
		// price the first gem button shows.
		UnibillManager.unibillInitialized = true;
		UnibillManager.items = new[] { new UnibillManager.Item { name = "100 gems", localizedPriceString = "1.00" } };
		Boot();
		GameObject buy = OpenGemStore("Btn_Gems_1");
		Assert.Equal("1.00", buy.transform.Find("Lbl_Price").GetComponent<UILabel>().text);
		Assert.Equal("BuyItem", buy.GetComponent<GUI_ButtonEvent>().@event);
		// A completion that arrives before the player has asked for anything must pay nothing.
		UnibillManager.CompletePurchaseForTest(100);
		Assert.Equal(0, Gems);
		// The click only asks the store; the gems stay at 0 until a completion arrives, and ads
		// are not yet turned off.
		Click(buy);
		Assert.Equal(0, Gems);
		Assert.Equal(0, UberManager.stats[(int)Stat.adsInactive]);
		// Two completions after one request must pay the 100 gems once, not 200.
		UnibillManager.CompletePurchaseForTest(100);
		UnibillManager.CompletePurchaseForTest(100);
		Assert.Equal(100, Gems);
		Assert.Equal("100", Gui.gemsLabel.text.Trim());
		NoErrors();
		// After quitting, the 100 gems come back from the saved profile, and adsInactive is 1 at
		// this boot.
		Restart();
		Boot();
		Assert.Equal(100, Gems);
		Assert.Equal(1, UberManager.stats[(int)Stat.adsInactive]);
		NoErrors();
	}

	[Fact]
	public void WithNoAdTheVideoButtonOffersNoRewardAndPaysNothing()
	{
		Boot();
		GameObject video = OpenGemStore("Btn_Video");
		// With no ad to show, the button reads the no-video text and offers 0 gems.
		Assert.Equal(GUI_LabelReader.labels[(int)LabelText.NoVideoAvailable], video.transform.Find("Lbl_GemItem").GetComponent<UILabel>().text);
		Assert.Equal("0", video.transform.Find("Sprt_GemIcon/Lbl_GemsNo").GetComponent<UILabel>().text);
		Click(video);
		// Asking for the reward directly, as the ad SDK's report would, still pays nothing; the
		// button's event is emptied and the music goes on playing.
		GUI_Control.GuiEvent("ShowVideoForReward");
		Engine.RunSeconds(1f);
		Assert.Equal(0, Gems);
		Assert.Equal("", video.GetComponent<GUI_ButtonEvent>().@event);
		Assert.True(GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying);
		NoErrors();
	}

	[Fact]
	public void TheMainMenusFacebookButtonOpensThePageAndTheChineseBuildHidesIt()
	{
		Boot();
		Click(Containers.MainMenu, "Panel_MainMenu/Btn_Facebook");
		// The page URL must appear among the URLs the stub application recorded as opened.
		Assert.Contains(GameObject.Find("__UberManager").GetComponent<UberManager>().fbPageUrl, Application.openedUrls);
		Restart();
		// Set between Restart and Boot so the new start reads the build info in which the main
		// menu's button is inactive.
		UberManager.buildInfo = new BuildInfo { chineseVersion = true };
		Boot();
		Assert.False(At(Containers.MainMenu, "Panel_MainMenu/Btn_Facebook").activeSelf);
		NoErrors();
	}

	[Fact]
	public void ALikeAndAShareEachPayTheirGemsOnceAndARestartPaysNothingMore()
	{
		Boot();
		GameObject like = OpenGemStore("Btn_Share");
		// Four seconds let the like be paid and the got-gems label show the award.
		Click(like, 4f);
		Assert.Equal(UberManager.fbLikeAward, Gems);
		Assert.Contains(GameObject.Find("__UberManager").GetComponent<UberManager>().fbPageUrl, Application.openedUrls);
		Assert.Contains(UberManager.fbLikeAward.ToString(), At(Containers.GemStore, "Panel_GemStore/Sprt_GotGems/Lbl_GotGems").GetComponent<UILabel>().text);
		// A second like report must not pay again.
		GUI_Control.GuiEvent("LikeFbPage");
		Engine.RunSeconds(4f);
		Assert.Equal(UberManager.fbLikeAward, Gems);
		NoErrors();
		Restart();
		// Makes recording available for the next start, so the same Btn_Share button acts as the
		// share button and opens the share dialog.
		Kamcord.available = true;
		Boot();
		GameObject share = OpenGemStore("Btn_Share");
		Click(share);
		Assert.True(At(Containers.GemStore, "Panel_GemStore/KcShareDialog").activeSelf);
		Click(Containers.GemStore, "Panel_GemStore/KcShareDialog/Btn_Yes");
		Assert.Equal(1, Kamcord.menuRequests);
		// The recording SDK reports the finished share.
		GameObject.Find("UI Root").SendMessage("SharedKamcordToSocial");
		Engine.RunSeconds(3f);
		GameObject.Find("UI Root").SendMessage("SharedKamcordToSocial");
		Engine.RunSeconds(3f);
		Assert.Equal(UberManager.fbLikeAward + UberManager.kamcordShareAward, Gems);
		Assert.Equal((int)Containers.KamcordGemsAward, Gui.currentContainerIndex);
		Assert.Contains(UberManager.kamcordShareAward.ToString(), At(Containers.KamcordGemsAward, "Panel_KamcordGemsAward/Lbl_GotGems").GetComponent<UILabel>().text);
		NoErrors();
		Restart();
		Kamcord.available = true;
		Boot();
		// Both awards come back from the profile, and with both done the share button is hidden.
		Assert.Equal(UberManager.fbLikeAward + UberManager.kamcordShareAward, Gems);
		Assert.False(OpenGemStore("Btn_Share").activeSelf);
		NoErrors();
	}

	[Fact]
	public void AwardsLeftPendingAtQuitArePaidAtTheNextStartsOneEach()
	{
		Boot();
		// Marks both awards as earned but unpaid and saves them, as if the program had quit before
		// paying.
		UberManager.stats[(int)Stat.didShareKamcord] = 1;
		UberManager.stats[(int)Stat.didLikeFB] = 1;
		UberManager.SaveStats();
		Restart();
		// The first start pays only the share award and shows its container; the like award waits.
		Boot();
		Assert.Equal(UberManager.kamcordShareAward, Gems);
		Assert.True(Menu(Containers.KamcordGemsAward).activeSelf);
		Restart();
		// The next start pays the like award, shown in the gem store's got-gems sprite.
		Boot();
		Assert.Equal(UberManager.kamcordShareAward + UberManager.fbLikeAward, Gems);
		Assert.True(At(Containers.GemStore, "Panel_GemStore/Sprt_GotGems").activeSelf);
		Restart();
		// With nothing left pending, a third start pays nothing more and stays on the main menu.
		Boot();
		Assert.Equal(UberManager.kamcordShareAward + UberManager.fbLikeAward, Gems);
		Assert.Equal((int)Containers.MainMenu, Gui.currentContainerIndex);
		NoErrors();
	}

	[Fact]
	public void AnInterstitialIsAskedEveryThirdTryAfterTheTutorialsInTheFreeVersionWhileAdsAreOn()
	{
		Boot();
		// Before all three tutorials are seen, a try does not count.
		Gui.TryInterstitial();
		Assert.Equal(0, UberManager.adTry);
		foreach (Stat seen in new[] { Stat.everSeenTutorial, Stat.everSeenStorageTutorial, Stat.everSeenScriptedTutorial })
			UberManager.stats[(int)seen] = 1;
		// Tries count 1 and 2; the third asks for the interstitial and resets the counter to 0.
		Gui.TryInterstitial();
		Gui.TryInterstitial();
		Assert.Equal(2, UberManager.adTry);
		Gui.TryInterstitial();
		Assert.Equal(0, UberManager.adTry);
		// One try with the free-version flag off, then one with it back on but ads turned off; the
		// assert after both expects the counter still at 0.
		UberManager.fv = false;
		Gui.TryInterstitial();
		UberManager.fv = true;
		UberManager.stats[(int)Stat.adsInactive] = 1;
		Gui.TryInterstitial();
		Assert.Equal(0, UberManager.adTry);
		NoErrors();
	}

	[Fact]
	public void TheRatePromptThanksAndOpensTheStoreOrRemindsLater()
	{
		Boot();
		Click(Containers.MainMenu, "Panel_MainMenu/Btn_Rate");
		// The click asks the rating SDK once; its prompt report then arrives twice.
		Assert.Equal(1, UniRate.Instance.promptsAsked);
		// The rating SDK reports that it prompts.
		GUI_Control.GuiEvent("PromptedForRating");
		GUI_Control.GuiEvent("PromptedForRating");
		Engine.RunSeconds(1f);
		Assert.Equal((int)Containers.Rate, Gui.currentContainerIndex);
		// Later asks the SDK for a reminder and returns to the main menu.
		Click(Containers.Rate, "Panel_Rate/Btn_Later");
		Assert.Equal(1, UniRate.Instance.remindersAsked);
		Assert.Equal((int)Containers.MainMenu, Gui.currentContainerIndex);
		GUI_Control.GuiEvent("PromptedForRating");
		Engine.RunSeconds(1f);
		Assert.True(At(Containers.Rate, "Panel_Rate/Lbl_Rate").activeSelf);
		// Half a second after the rate click the thanks label shows, but the rating is recorded
		// and the store page opened only within the next three seconds.
		Click(At(Containers.Rate, "Panel_Rate/Btn_Rate"), 0.5f);
		Assert.True(At(Containers.Rate, "Panel_Rate/Lbl_Thanx").activeSelf);
		Assert.False(UniRate.Instance.ratedThisVersion);
		Engine.RunSeconds(3f);
		Assert.True(UniRate.Instance.ratedThisVersion);
		Assert.Contains(UniRate.Instance.storeUrl, Application.openedUrls);
		Assert.Equal(new[] { 1 }, Gui.menuIndexSequence);
		NoErrors();
	}

	[Fact]
	public void TheRecordingButtonsStartPauseResumeAndFinishARecordingAndShowItsState()
	{
		// Set before the round so the in-game record button is shown, at alpha 0.5 while idle.
		Kamcord.available = true;
		StartRound();
		Engine.RunSeconds(0.5f);
		GameObject rec = At(Containers.InGame, "Panel_InGame/Btn_Kamcord");
		Assert.True(rec.activeSelf);
		Assert.Equal(0.5f, Alpha(rec));
		// Recording raises the button to alpha 1 and marks that a monster was recorded.
		Click(rec, 0.2f);
		Assert.True(Kamcord.IsRecording());
		Assert.True(UberManager.kamcordDidRecordMonster);
		Assert.Equal(1f, Alpha(rec));
		// Pausing the game pauses the recording: the pause menu shows its own recording pause
		// button at alpha 1 and the record button at 0.5.
		GUI_Control.GuiEvent("Pause");
		Engine.RunSeconds(1f);
		GameObject pause = At(Containers.Pause, "Panel_Pause/Btn_KamcordPause");
		Assert.True(Kamcord.IsPaused() && pause.activeSelf);
		Assert.Equal(1f, Alpha(pause));
		Assert.Equal(0.5f, Alpha(At(Containers.Pause, "Panel_Pause/Btn_Kamcord")));
		// The first click resumes the recording and dims the button; the second pauses it again,
		// and the back key leaves the pause menu with recording running.
		Click(pause, 0.2f);
		Assert.True(Kamcord.IsRecording());
		Assert.Equal(0.5f, Alpha(pause));
		Click(pause, 0.2f);
		Escape();
		Assert.True(Kamcord.IsRecording());
		Assert.Equal((int)Containers.InGame, Gui.currentContainerIndex);
		// Forcing the finish leaves the recording neither running nor paused.
		GUI_Control.GuiEvent("ForceFinishKamcord");
		Assert.False(Kamcord.IsRecording() || Kamcord.IsPaused());
		NoErrors();
	}

	[Fact]
	public void WithoutRecordingOnTheMachineItsButtonsHideAndDoNothing()
	{
		StartRound();
		GameObject rec = At(Containers.InGame, "Panel_InGame/Btn_Kamcord");
		Assert.False(rec.activeSelf);
		// Without recording available, the event sent directly still starts nothing.
		GUI_Control.GuiEvent("DoKamcord");
		Engine.RunSeconds(0.2f);
		Assert.False(Kamcord.IsRecording());
		NoErrors();
	}
}
