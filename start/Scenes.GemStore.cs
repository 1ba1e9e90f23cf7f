// UI Root's gem store with its gem item buttons and popups, the gem counters, the rate dialog, the
// share award and the recording buttons of the in-game and pause panels.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Adds one gem store button under grid and sets its GUI_GemItemButton fields; the video and
	/// share entries keep itemIndex and awardGems at 0.
	/// </summary>
	static void GemItem(Transform grid, string name, GemItemType type, int itemIndex = 0, int gems = 0)
	{
		GameObject b = Button(grid, name, "", typeof(GUI_GemItemButton)).gameObject;
		GUI_GemItemButton item = b.GetComponent<GUI_GemItemButton>();
		item.type = type;
		item.itemIndex = itemIndex;
		item.awardGems = gems;
		// The in-app labels show the store's name and price, the others their label lines.
		Text(b.transform, "Lbl_GemItem", LabelText.GetGems, type != GemItemType.InAppProduct);
		Text(b.transform, "Lbl_Price", LabelText.Free, type != GemItemType.InAppProduct);
		Label(b.transform, "Sprt_GemIcon/Lbl_GemsNo");
		Path(b.transform, "Sprt_ActionIcon", typeof(UISprite));
	}

	/// <summary>
	/// Every section is reached through gui.menuContainers by its Containers value, so those
	/// containers must be in place before this runs.
	/// </summary>
	static void GemStore(GUI_Control gui, Transform r)
	{
		// The manager is looked up as a child of r, so __UberManager must already sit under UI
		// Root.
		r.Find("__UberManager").GetComponent<UberManager>().fbPageUrl = "http://127.0.0.1/like";
		GameObject store = gui.menuContainers[(int)Containers.GemStore];
		Transform panel = Path(store.transform, "Panel_GemStore").transform;
		GUI_GemStore gs = Get<GUI_GemStore>(store);
		// Grid children follow the order added: the info label, then the video, 100-gem product
		// and share buttons.
		gs.itemsGrid = Path(panel, "ItemGrid").transform;
		Text(gs.itemsGrid, "Lbl_InAppInfo", LabelText.InAppInfo);
		GemItem(gs.itemsGrid, "Btn_Video", GemItemType.RewardedVideo);
		GemItem(gs.itemsGrid, "Btn_Gems_1", GemItemType.InAppProduct, 0, 100);
		GemItem(gs.itemsGrid, "Btn_Share", GemItemType.ShareKamcord);
		Popup(panel, "Dimmer", typeof(UISprite), typeof(TweenAlpha));
		Text(Popup(panel, "Sprt_GotGems", typeof(UISprite), typeof(TweenScale)).transform, "Lbl_GotGems", LabelText.GotGems);
		Button(panel, "Sprt_GotGems/Btn_Ok", "HideGotGems");
		// The share dialog is kept on the store component; its win-gems text and Yes button are
		// built under it.
		gs.kcShareDialog = Popup(panel, "KcShareDialog", typeof(UISprite), typeof(TweenScale));
		Text(gs.kcShareDialog.transform, "Sprt_WinGems/Lbl_WinGems", LabelText.WinGems);
		Button(gs.kcShareDialog.transform, "Btn_Yes", "KamcordMenu");
		Path(panel, "Lbl_Gems", typeof(UILabel), typeof(GUI_GemsLabel));
		// Found here but used only for the in-game record button at the end.
		Transform inGame = gui.menuContainers[(int)Containers.InGame].transform.Find("Panel_InGame");

		Transform award = gui.menuContainers[(int)Containers.KamcordGemsAward].transform;
		Get<GUI_KamcordGemsContainer>(award.gameObject).myGemsLabel = Text(award, "Panel_KamcordGemsAward/Lbl_GotGems", LabelText.GotGems);

		GUI_Container rate = gui.menuContainers[(int)Containers.Rate].GetComponent<GUI_Container>();
		GUI_RateDialog dialog = Path(rate.transform, "Panel_Rate", typeof(GUI_RateDialog)).GetComponent<GUI_RateDialog>();
		// The dialog is the rate container's only panel, so myPanels is replaced by a one-element
		// array.
		rate.myPanels = new[] { dialog.gameObject };
		dialog.rateLbl = Text(dialog.transform, "Lbl_Rate", LabelText.RateMessage).gameObject;
		dialog.thanxLbl = Text(dialog.transform, "Lbl_Thanx", LabelText.Thanx).gameObject;
		Button(dialog.transform, "Btn_Rate", "DoRate");
		Button(dialog.transform, "Btn_Later", "CancelRate");
		// The main menu's Rate button lives under Panel_MainMenu, outside the rate container.
		Button(gui.menuContainers[(int)Containers.MainMenu].transform, "Panel_MainMenu/Btn_Rate", "RateButton");

		// The in-game and pause panels each get an enabler holding a record button; only the pause
		// panel gets the pause toggle as well.
		GUI_KamcordBtnEnabler inGameRec = Get<GUI_KamcordBtnEnabler>(inGame.gameObject);
		inGameRec.myKamcordButton = Button(inGame, "Btn_Kamcord", "DoKamcord", typeof(GUI_KamcordBtn)).gameObject;
		GUI_KamcordBtnEnabler pauseRec = Path(gui.menuContainers[(int)Containers.Pause].transform, "Panel_Pause", typeof(GUI_KamcordBtnEnabler)).GetComponent<GUI_KamcordBtnEnabler>();
		pauseRec.myKamcordButton = Button(pauseRec.transform, "Btn_Kamcord", "DoKamcord", typeof(GUI_KamcordBtn)).gameObject;
		pauseRec.myKamcordPauseButton = Button(pauseRec.transform, "Btn_KamcordPause", "PauseKamcordToggle", typeof(GUI_KamcordPauseBtn)).gameObject;
	}
}
