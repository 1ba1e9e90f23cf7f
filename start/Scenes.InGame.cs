// The in-game panel of UI Root: its buttons and the item, skin and colour carousels.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A carousel the player swipes: the panel with GUI_Carousel, its tween and the
	/// collider that takes the touches, the Carrier, and the first button.</summary>
	static GameObject Carousel(Transform parent, string name, string button, params Type[] components)
	{
		// The button is made first, at name/Carrier/button, with the caller's components followed
		// by the sprite, collider and carousel-button ones every carousel button shares. For
		// Carousel_Skins and Skin_01 that gives Carousel_Skins/Carrier/Skin_01 with GUI_SkinBtn,
		// UISprite, BoxCollider and GUI_CarouselBtn.
		GameObject btn = Path(parent, name + "/Carrier/" + button, components.Concat(new[] { typeof(UISprite), typeof(BoxCollider), typeof(GUI_CarouselBtn) }).ToArray());
		GUI_Carousel c = Path(parent, name, typeof(GUI_Carousel), typeof(TweenPosition), typeof(BoxCollider)).GetComponent<GUI_Carousel>();
		// Unity throws when an object is given a tag that the project's tags don't define, so
		// "Carousel" must stay defined there.
		c.tag = "Carousel";
		// The carrier is taken as the button's parent, so it is the Carrier object of the path
		// above.
		c.carrier = btn.transform.parent;
		// This button is the first of orderedButtons; MenuCarousel's callers in the menus append
		// their other buttons after it.
		c.orderedButtons.Add(btn);
		c.sideBtnsOffset = 100f;
		c.centralBtnScale = 1f;
		// Side buttons are drawn at half the central button's scale and at half alpha.
		c.sideBtnsScale = c.sideBtnsAlpha = 0.5f;
		c.swipeSpeed = 500f;
		c.snapSpeed = 4f;
		// A linear snap curve: the value grows in step with time from 0 at the start to 1 at the
		// end.
		c.snapCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		return c.gameObject;
	}

	/// <summary>The price tag of a skin or colour button.</summary>
	static void Price(Transform btn, out GameObject parent, out GameObject coin, out GameObject gem, out UILabel label)
	{
		// All four parts hang under the button's Price child; the out parameters let callers write
		// them straight into a button's fields, as the skin and each colour button do.
		parent = Path(btn, "Price");
		coin = Path(btn, "Price/Sprt_Coin");
		gem = Path(btn, "Price/Sprt_Gem");
		label = Label(btn, "Price/Lbl_Price");
	}

	/// <summary>The in-game panel: buttons, and the item, skin and colour carousels.</summary>
	static void InGame(GUI_Control gui, Transform panel)
	{
		// set gathers the panel's buttons, labels and tweens; the steps below fill its fields one
		// by one.
		GUI_IngameBtnsSetter set = Get<GUI_IngameBtnsSetter>(panel.gameObject);
		set.helpBtn = Path(panel, "Btn_Help");
		set.kamcordButton = Path(panel, "Btn_Kamcord");
		// One object serves both as the setter's storage button and as gui.storageIcon, which
		// Finished reads to hang the storage particles under, so this must run before Finished.
		set.storageBtn = gui.storageIcon = Button(panel, "Btn_Storage", "Storage", typeof(TweenColor), typeof(UIPlayTween)).gameObject;
		gui.tutorialHand = Path(panel, "Tut_Hand/Sprt_Hand");
		Path(panel, "Confetti - Stars PS", typeof(ParticleSystem));
		GUI_XrayBug xrayBug = Path(panel, "XrayGraphics/XrayBug", typeof(UITexture), typeof(GUI_XrayBug)).GetComponent<GUI_XrayBug>();
		xrayBug.myCircle = Path(xrayBug.transform, "Circle", typeof(UITexture)).GetComponent<UITexture>();
		// The bug's parent is XrayGraphics, so GUI_Xray is looked up there and the bug joins its
		// list.
		Get<GUI_Xray>(xrayBug.transform.parent.gameObject).xRayBugs.Add(xrayBug.gameObject);
		gui.tutorialLbl = Label(panel, "Lbl_Tutorial").gameObject;
		gui.hiddenBugsHolder = Path(panel, "HiddenBugs").transform;
		gui.bugCell = Prefab("BugCell", typeof(GUI_BugCell));
		// The transformer is built apart from the panel, as a new GameObject without a parent, and
		// given its Visibility child with a back-reference; gui keeps only what Engine.Asset
		// returns for it.
		GUI_BugTransformer transformer = new GameObject("BugTransformer", typeof(GUI_BugTransformer)).GetComponent<GUI_BugTransformer>();
		transformer.visibilator = Path(transformer.transform, "Visibility", typeof(GUI_BugVisibility), typeof(MeshRenderer)).GetComponent<GUI_BugVisibility>();
		transformer.visibilator.myTransformer = transformer;
		gui.bugTransformer = Engine.Asset(transformer.gameObject);
		set.customizeBtn = Button(panel, "Btn_Customize", "ToggleCustomizationMenu").gameObject;
		set.skinsBtn = Button(panel, "Btn_Skins", "SwitchToSkinCustomization").gameObject;
		set.skinSelectionIndicator = Path(panel, "Sprt_SkinSelection");
		set.skinTutSelect = Path(panel, "Tut_SkinSelect");
		set.message = Popup(panel, "Message", typeof(UIPlayTween), typeof(TweenScale));
		Path(set.message.transform, "Lbl_Message", typeof(UILabel), typeof(GUI_Label)).GetComponent<GUI_Label>().doSetText_ = true;
		// The Yes button runs HideIngameMessage with its argument sent.
		Button(set.message.transform, "Btn_Yes", "HideIngameMessage", typeof(GUI_ItemConfirmPchsButton)).sendArgument = true;
		gui.coinLabelIngame = TweenedLabel(panel, "Lbl_Coins");
		gui.gemsLabelIngame = TweenedLabel(panel, "Lbl_Gems");
		// The setter's coin and gem labels are the same objects as the gui's in-game labels.
		set.coinsLabel = gui.coinLabelIngame.gameObject;
		set.gemsLabel = gui.gemsLabelIngame.gameObject;
		set.topLeftHolderTwn = Path(panel, "TopLeft", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.topRightHolderTwn = Path(panel, "TopRight", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.coinsTwn = Path(panel, "Coins", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.bottomLeftHolderTwn = Path(panel, "BottomLeft", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.selectionIndicator = Path(panel, "SelectionIndicator", typeof(TweenPosition)).GetComponent<TweenPosition>();
		gui.itemCarousel = Carousel(panel, "Carousel_Items", "Item_01", typeof(GUI_ItemSprite), typeof(UI2DSprite), typeof(UIButton), typeof(GUI_DragBarHack));
		// The default item has the components of Item_01 except UISprite, and starts hidden.
		Path(gui.itemCarousel.transform, "Carrier/Item_Default", typeof(UI2DSprite), typeof(BoxCollider), typeof(GUI_CarouselBtn), typeof(GUI_ItemSprite), typeof(UIButton), typeof(GUI_DragBarHack)).SetActive(false);
		// Both item buttons get the amount background and label, so either can show a count.
		foreach (string item in new[] { "Item_01", "Item_Default" })
		{
			Path(gui.itemCarousel.transform, "Carrier/" + item + "/Sprt_ItemAmtBkgnd", typeof(UISprite));
			Label(gui.itemCarousel.transform, "Carrier/" + item + "/Lbl_ItemAmt");
		}
		// The hints to swipe the items and to drag one onto the monster, until the player has.
		GUI_ItemCarouselTut itemTuts = Get<GUI_ItemCarouselTut>(gui.itemCarousel);
		itemTuts.selectTut = Path(gui.itemCarousel.transform, "Tut_ItemSelect", typeof(UISprite));
		itemTuts.useTut = Path(gui.itemCarousel.transform, "Tut_ItemUse", typeof(UISprite));
		// Both hints start hidden.
		itemTuts.selectTut.SetActive(false);
		itemTuts.useTut.SetActive(false);
		TweenPosition itemsTwn = gui.itemCarousel.GetComponent<TweenPosition>();
		set.itemCarouselTween = itemsTwn;
		// The items sit at the bottom of the screen; the menus slide them out below it.
		gui.itemCarousel.transform.localPosition = itemsTwn.from = new Vector3(0f, -0.8f, 0f);
		itemsTwn.to = new Vector3(0f, -1.5f, 0f);
		itemsTwn.enabled = false;
		gui.skins_Carousel = Carousel(panel, "Carousel_Skins", "Skin_01", typeof(GUI_SkinBtn));
		set.skinCarouselTwn = gui.skins_Carousel.GetComponent<TweenPosition>();
		// Skin_01 is the only GUI_SkinBtn under the skins carousel, so this finds it.
		GUI_SkinBtn skin = gui.skins_Carousel.GetComponentInChildren<GUI_SkinBtn>();
		skin.mySkinSprite = skin.GetComponent<UISprite>();
		skin.myPanel = set;
		Price(skin.transform, out skin.myPriceParent, out skin.myCoinIcon, out skin.myGemIcon, out skin.myPriceLbl);
		// The loop fills index g - 1 of each array; afterwards the four slots are copied to the
		// named gui and setter fields in the colour order 1, 2, 3, Eye.
		GameObject[] carousels = new GameObject[4], buttons = new GameObject[4];
		for (int g = 1; g <= 4; g++)
		{
			// g picks the suffix: 1 to 3 give "_01" to "_03", and 4 gives "_Eye". For g = 2 the
			// carousel is Carousel_Color_02 and, with its zeros dropped, the button's event is
			// SwitchToColor_2_Customization; for g = 4 the event is
			// SwitchToColor_Eye_Customization.
			string n = g < 4 ? "_0" + g : "_Eye";
			carousels[g - 1] = Carousel(panel, "Carousel_Color" + n, "Color_01", typeof(GUI_ColorBtn));
			GUI_ColorBtn color = carousels[g - 1].GetComponentInChildren<GUI_ColorBtn>();
			// colorGroup counts from 1 while the ApplyTo value counts from 0: g = 1 gives group 1
			// and ApplyTo value 0.
			color.colorGroup = g;
			color.applyTo = (ApplyTo)(g - 1);
			color.myColorSprite = color.GetComponent<UISprite>();
			color.myPanel = set;
			Price(color.transform, out color.myPriceParent, out color.myCoinIcon, out color.myGemIcon, out color.myPriceLbl);
			buttons[g - 1] = Button(panel, "Btn_Color" + n, "SwitchToColor" + n.Replace("0", "") + "_Customization", typeof(UIPlaySound)).gameObject;
			// Each colour button has a coloured sprite and a no-colour object under it, named with
			// the same suffix.
			Path(buttons[g - 1].transform, "SprtColor" + n, typeof(UISprite));
			Path(buttons[g - 1].transform, "SprtNoColor" + n);
		}
		gui.color_1_Carousel = carousels[0];
		gui.color_2_Carousel = carousels[1];
		gui.color_3_Carousel = carousels[2];
		gui.color_Eye_Carousel = carousels[3];
		set.color_1_CarouselTwn = carousels[0].GetComponent<TweenPosition>();
		set.color_2_CarouselTwn = carousels[1].GetComponent<TweenPosition>();
		set.color_3_CarouselTwn = carousels[2].GetComponent<TweenPosition>();
		set.color_Eye_CarouselTwn = carousels[3].GetComponent<TweenPosition>();
		set.colors_1_Btn = buttons[0];
		set.colors_2_Btn = buttons[1];
		set.colors_3_Btn = buttons[2];
		set.colors_Eye_Btn = buttons[3];
		// The colour hints are numbered 1 to 4 without the zero of the carousel names:
		// Tut_ColorSelect_1 to Tut_ColorSelect_4.
		set.colorSelectTuts = Enumerable.Range(1, 4).Select(g => Path(panel, "Tut_ColorSelect_" + g)).ToArray();
	}
}
