// The menus of UI Root: the main menu's carousel, settings, pause, the quit prompt, more games and
// the cross-promo ad, the labels the menus show, and photo mode.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A carousel of a menu: its collider takes the touches across the screen.</summary>
	static GUI_Carousel MenuCarousel(Transform parent, string name, string button, params Type[] components)
	{
		GameObject c = Carousel(parent, name, button, components);
		Get<BoxCollider>(c).size = new Vector3(2.6f, 0.5f, 1f);
		c.transform.localPosition = new Vector3(0f, -0.7f, 0f);
		return c.GetComponent<GUI_Carousel>();
	}

	static void Menus(GUI_Control gui, Transform r)
	{
		Transform[] menus = gui.menuContainers.Select(c => c.transform).ToArray();
		GUI_Carousel main = MenuCarousel(Path(menus[(int)Containers.MainMenu], "Panel_MainMenu").transform, "Carousel", "Btn_Start", typeof(GUI_ButtonEvent));
		main.orderedButtons[0].GetComponent<GUI_ButtonEvent>().@event = "Monsters";
		string[] names = { "ItemStore", "GemStore", "Settings", "Photo", "MoreGames", "Video" }, events = { "ItemStoreMenu", "GemstoreMenu", "Settings", null, "MoreGamesMenu", "KamcordMenu" };
		for (int i = 0; i < names.Length; i++)	// the photo button shows photo mode by its tween
			main.orderedButtons.Add(events[i] == null ? Path(main.carrier, "Btn_" + names[i], typeof(UISprite), typeof(BoxCollider), typeof(GUI_CarouselBtn), typeof(UIPlayTween)) : Button(main.carrier, "Btn_" + names[i], events[i], typeof(GUI_CarouselBtn)).gameObject);
		UIPlayTween noConnection = Path(main.carrier, "Btn_MoreGames/Sprt_NoConnection", typeof(UISprite), typeof(UIPlayTween), typeof(TweenAlpha)).GetComponent<UIPlayTween>();
		noConnection.GetComponent<UISprite>().alpha = 0f;
		TweenAlpha show = noConnection.GetComponent<TweenAlpha>();
		show.from = 0f;
		show.enabled = false;

		foreach (Containers c in new[] { Containers.Settings, Containers.Pause })
		{
			Transform panel = Path(menus[(int)c], "Panel_" + c).transform;
			Button(panel, "Btn_Music", "Music", typeof(GUI_SoundButtons)).GetComponent<GUI_SoundButtons>().music = true;
			Button(panel, "Btn_Sfx", "Sfx", typeof(GUI_SoundButtons)).GetComponent<GUI_SoundButtons>().sfx = true;
			Button(panel, "Btn_Back", "Back");
		}
		// The quality button shows the quality it switches to: its label hides with it.
		gui.qualitySwitch = Button(menus[(int)Containers.Settings], "Panel_Settings/Btn_Quality", "QualitySwitch", typeof(UILabel), typeof(GUI_QualitySwitch)).GetComponent<GUI_QualitySwitch>();
		Text(menus[(int)Containers.Settings], "Panel_Settings/Lbl_Quality", LabelText.Quality);
		Button(menus[(int)Containers.MainMenu], "Panel_MainMenu/Btn_Storage", "Storage");
		Get<GUI_MainMenuContainer>(menus[(int)Containers.MainMenu].gameObject).facebookBtn = Button(menus[(int)Containers.MainMenu], "Panel_MainMenu/Btn_Facebook", "OpenFbPage").gameObject;
		Button(menus[(int)Containers.Pause], "Panel_Pause/Btn_Home", "Home");
		Button(menus[(int)Containers.Pause], "Panel_Pause/Btn_Restart", "Restart");
		Button(gui.menuContainers[(int)Containers.InGame].GetComponent<GUI_Container>().myPanels[0].transform, "Btn_Pause", "Pause");
		Path(menus[(int)Containers.Monsters], "Panel_Monsters/Lbl_Coins", typeof(UILabel), typeof(GUI_CoinLabel));
		Text(menus[(int)Containers.Loading], "Lbl_Loading", LabelText.Loading);
		Text(menus[(int)Containers.QualityCheck], "Lbl_QualityCheck", LabelText.QualityCheck);

		// The prompt that asks to quit or to buy (rSUR).
		gui.rusrLabel = Label(menus[(int)Containers.rSUR], "Lbl_Message");
		gui.rusrYes = Get<GUI_ButtonEvent>(Path(menus[(int)Containers.rSUR], "Btn_Yes"));
		gui.rusrNo = Get<GUI_ButtonEvent>(Path(menus[(int)Containers.rSUR], "Btn_No"));

		GUI_MoreGames moreGames = Get<GUI_MoreGames>(menus[(int)Containers.MoreGames].gameObject);
		moreGames.myCarousel = MenuCarousel(menus[(int)Containers.MoreGames], "Carousel_MoreGames", "Promo_01", typeof(UITexture), typeof(GUI_MoreGamesBtn));
		Button(menus[(int)Containers.MoreGames], "Btn_Open", "OpenAppPage");
		Button(menus[(int)Containers.MoreGames], "Btn_Back", "Back");
		Get<GUI_CrossPromo>(menus[(int)Containers.CrossPromo].gameObject).promoTexture = Get<UITexture>(Path(menus[(int)Containers.CrossPromo], "Txtr_Promo"));
		Button(menus[(int)Containers.CrossPromo], "Btn_Open", "OpenAppPage");
		Button(menus[(int)Containers.CrossPromo], "Btn_Back", "Back");
		// The promo list is read from this machine: the URL in CROSSPROMO_URL (file:// or 127.0.0.1).
		Obj("CrossPromoReader", r, typeof(GUI_CrossPromoReader)).GetComponent<GUI_CrossPromoReader>().url = Environment.GetEnvironmentVariable("CROSSPROMO_URL") ?? "http://127.0.0.1/news.txt";

		// Photo mode: the photo button shows the panel, whose collider on layer 28 takes two fingers.
		GameObject photo = Path(r, "Panel_Photo", typeof(BoxCollider), typeof(GUI_ImageTouchControl));
		photo.layer = 28;
		photo.transform.localPosition = new Vector3(0f, 0f, 1f);
		photo.GetComponent<BoxCollider>().size = new Vector3(4f, 3f, 0.1f);
		GUI_ImageTouchControl touch = photo.GetComponent<GUI_ImageTouchControl>();
		touch.image = Path(photo.transform, "Txtr_Photo", typeof(UITexture)).transform;
		touch.firstTouchObj = Path(photo.transform, "Touch_1").transform;
		touch.secondTouchObj = Path(photo.transform, "Touch_2").transform;
		photo.SetActive(false);
		UIPlayTween showPhoto = main.carrier.Find("Btn_Photo").GetComponent<UIPlayTween>();
		showPhoto.tweenTarget = photo;
		showPhoto.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
	}
}
