// The storage of UI Root: its bug grid (scroll view, limits, holder), the coin and cell prefabs, the
// messages and labels it shows, the coin labels and the coin-gain pop-up; and the bombs' effects
// object of each world.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A storage label: its pulse tweens and the check-back-later note.</summary>
	static UILabel StorageLabel(Transform parent, string path)
	{
		UILabel label = Get<UILabel>(Path(parent, path, typeof(TweenScale), typeof(TweenColor)));
		Get<GUI_StorageLabel>(label.gameObject).checkBackLtr = Path(label.transform, "CheckBackLater", typeof(UIPlayTween));
		return label;
	}

	static UILabel TweenedLabel(Transform parent, string path) { return Path(parent, path, typeof(UILabel), typeof(UIPlayTween)).GetComponent<UILabel>(); }

	/// <summary>A storage slot: coin, gem or item sprite, glow, burst and the amount badge.</summary>
	static GameObject BugCoin(params Type[] components)
	{
		GameObject go = new GameObject("BugCoin", components.Concat(new[] { typeof(GUI_BugCoin) }).ToArray());
		Transform t = go.transform;
		GUI_BugCoin coin = go.GetComponent<GUI_BugCoin>();
		coin.myCoinTween = Path(t, "Coin", typeof(MeshRenderer), typeof(UIPlayTween)).GetComponent<UIPlayTween>();
		coin.myGem = Path(t, "Gem", typeof(MeshRenderer));
		coin.myGem.SetActive(false);
		coin.myGlowTween = Path(t, "Glow", typeof(TweenScale)).GetComponent<TweenScale>();
		coin.myParticles = Path(t, "Particles", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		coin.visibilator = Path(t, "Visibility", typeof(MeshRenderer), typeof(GUI_CoinVisibility)).GetComponent<GUI_CoinVisibility>();
		coin.visibilator.myMesh = coin.myCoinTween.gameObject;
		coin.mySpriteRenderer = Path(t, "Item/Holder/Sprt_Item", typeof(SpriteRenderer), typeof(BoxCollider), typeof(GUI_ClickStorageItem)).GetComponent<SpriteRenderer>();
		coin.mySpriteRenderer.gameObject.SetActive(false);
		coin.mySpriteStar = Path(t, "Star", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		coin.myItemAmtIndicator = Path(t, "ItemAmt", typeof(UISprite));
		coin.myItemAmtNo = Label(t, "ItemAmt/Lbl_ItemAmt");
		coin.myItemAmtIndicator.SetActive(false);
		return Engine.Asset(go);
	}

	/// <summary>The storage container and what GUI_Control and InputController use of it.</summary>
	static void StoragePanel(GUI_Control gui)
	{
		Transform r = gui.transform, c = gui.menuContainers[(int)Containers.Storage].transform;
		Transform panel = Path(c, "Panel_Storage").transform;
		InputController input = gui.GetComponent<InputController>();
		gui.nGuiCam_.nearClipPlane = -10f;
		input.nguiCam = gui.nGuiCam_;
		input.fingerParticles = Path(panel, "FingerParticles", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		input.scrollCollider = Path(panel, "ScrollView/ScrollCollider", typeof(BoxCollider), typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		gui.bugScrollView = Path(panel, "ScrollView", typeof(UIScrollView));
		gui.bugScrollBar = Path(panel, "ScrollBar", typeof(UIScrollBar)).GetComponent<UIScrollBar>();
		gui.guiBugsHolder = Path(panel, "ScrollView/BugsHolder").transform;
		gui.bugsLimitTop = Path(panel, "ScrollView/LimitTop").transform;
		gui.bugsLimitBottom = Path(panel, "ScrollView/LimitBottom").transform;
		gui.guiBugsInRow = 5;
		gui.bugCoin = BugCoin();
		gui.bugCoinMtl = Mtl("BugCoin");
		gui.bugCoinActiveMtl = Mtl("BugCoinActive");
		gui.realCoinMtl = Mtl("RealCoin");
		gui.bugGemMtl = Mtl("BugGem");
		gui.bugGemActiveMtl = Mtl("BugGemActive");
		gui.realGemMtl = Mtl("RealGem");
		gui.noComboLbl = Path(panel, "Lbl_NoCombo", typeof(UILabel), typeof(TweenScale), typeof(UIPlayTween));
		gui.storageBugTut = Path(panel, "Tut_Storage");
		gui.clearLabel = Path(panel, "Lbl_Clear", typeof(UILabel), typeof(UIPlayTween));
		gui.discoStuff = Path(panel, "Disco");
		gui.clearanceCoinsLbl = Label(panel, "Clearance/Lbl_Coins");
		gui.clearanceGemsLbl = Label(panel, "Clearance/Lbl_Gems");
		gui.clearanceGemIcon = Path(panel, "Clearance/Sprt_Gem");
		// The storage tutorial's hands point along the grid's first row, then down its last column.
		GUI_StorageTut row = Path(gui.storageBugTut.transform, "Hand_Row", typeof(UISprite), typeof(TweenPosition), typeof(GUI_StorageTut)).GetComponent<GUI_StorageTut>();
		GUI_StorageTut column = Path(gui.storageBugTut.transform, "Hand_Column", typeof(UISprite), typeof(TweenPosition), typeof(GUI_StorageTut)).GetComponent<GUI_StorageTut>();
		row.verticalHand = column.gameObject;
		column.horizontalHand = row.gameObject;
		// Each hand's tween, once it ends, hands over to the other.
		foreach (GUI_StorageTut hand in new[] { row, column })
		{
			hand.GetComponent<TweenPosition>().eventReceiver = hand.gameObject;
			hand.GetComponent<TweenPosition>().callWhenFinished = "SwitchHands";
		}
		column.gameObject.SetActive(false);
		// A cleared storage spells its word a letter at a time and shows the items the clearance gained.
		GUI_ClearLabel clear = Get<GUI_ClearLabel>(gui.clearLabel);
		clear.characterGo = Path(gui.clearLabel.transform, "Lbl_Character", typeof(UILabel), typeof(TweenScale));
		clear.spacing = 0.15f;
		GUI_DiscoItemsSpawner disco = Get<GUI_DiscoItemsSpawner>(gui.discoStuff);
		disco.spawner = Path(gui.discoStuff.transform, "Items").transform;
		disco.guiItemPrefab = BugCoin(typeof(TweenScale));
		foreach (GameObject off in new[] { gui.noComboLbl, gui.storageBugTut, gui.clearLabel, gui.discoStuff })
			off.SetActive(false);

		GUI_Storage storage = Get<GUI_Storage>(c.gameObject);
		// The message shrinks away before the storage slides out on leaving it.
		storage.storageTutMessage = Popup(panel, "Message", typeof(TweenScale));
		storage.storageTutMessage.GetComponent<TweenScale>().duration = 0.3f;
		Path(storage.storageTutMessage.transform, "Lbl_Message", typeof(UILabel), typeof(GUI_Label)).GetComponent<GUI_Label>().doSetText_ = true;
		storage.itemLockedTut = Path(panel, "Tut_ItemLocked");
		storage.itemGetTut = Path(panel, "Tut_ItemGet");
		Popup(panel, "Dimmer", typeof(UISprite), typeof(TweenAlpha));
		foreach (GameObject off in new[] { storage.itemLockedTut, storage.itemGetTut })
			off.SetActive(false);

		Transform menu = gui.menuContainers[(int)Containers.MainMenu].transform, inGame = gui.menuContainers[(int)Containers.InGame].transform;
		gui.storageLblAtMainMenu = StorageLabel(menu, "Panel_MainMenu/Btn_Storage/Lbl_Storage");
		gui.storageLblAtInGame = StorageLabel(inGame, "Panel_InGame/Btn_Storage/Lbl_Storage");
		gui.coinLabel = TweenedLabel(menu, "Panel_MainMenu/Lbl_Coins");
		gui.coinLabelFv = TweenedLabel(menu, "Panel_MainMenu/Lbl_CoinsFv");
		gui.gemsLabel = TweenedLabel(menu, "Panel_MainMenu/Lbl_Gems");
		gui.coinGainEffect = Path(r, "CoinGain", typeof(GUI_CoinGainEffect), typeof(UIPlayTween), typeof(TweenRotation), typeof(TweenAlpha), typeof(TweenScale)).GetComponent<GUI_CoinGainEffect>();
		gui.coinGainEffect.myLabel = Label(gui.coinGainEffect.transform, "Lbl_Coins");
		gui.coinGainEffect.bonusLabel = Label(gui.coinGainEffect.transform, "Lbl_Bonus");
		gui.coinGainEffect.myTweener = gui.coinGainEffect.GetComponent<UIPlayTween>();
	}

	/// <summary>The bombs' explosions; each world has them, as a bomb bug looks them up when it is set.</summary>
	static void BombEffects()
	{
		GUI_BugExtraEffects effects = Obj("BugExtraEffects", null, typeof(GUI_BugExtraEffects)).GetComponent<GUI_BugExtraEffects>();
		effects.smallBombPrt = effects.bigBombPrt = effects.lineBombPrt = Prefab("Explosion", typeof(ParticleSystem));
	}
}
