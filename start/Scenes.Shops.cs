// The shops of UI Root: the consumable items, the no-coins message, the locks and prices of the
// monster buttons, and the item store.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The items in the order of their label lines (ItemNames names the first two; the item
	/// checks of GUI_ItemSprite go by these indexes).</summary>
	static readonly string[] itemNames = { "HotPepper", "Pistol", "Rain", "Xray", "Thunder", "Freeze", "Disco" };

	/// <summary>The items: where a drop is taken, the condition, and the action
	/// MonsterController.DoItemAction takes.</summary>
	static ConsumableItem[] Items()
	{
		string[] actions = { "AtePepper", "ExplodeFirecracker", "RainFell", "Xray", "Thunder", "FreezeBugs", "NeekoDiscoDance" };
		ConsumableItem[] items = itemNames.Select((n, i) => new ConsumableItem { name = n, reactToLayers = new[] { i == 2 ? "Head" : "All" }, conditionTrue = "", actionTrue = actions[i], soundTrue = "Collect Item", soundFalse = "simple fail ding", effectDuration = 5f, allowDuringBugHunt = i >= 3 }).ToArray();
		// The pepper wants the mouth open; chewing it makes the monster blush.
		items[0].conditionTrue = "MouthOpen";
		items[0].animationTrue = new AnimationClip { name = "eat_pepper" };
		items[0].bhvTrue = "ChewingPepperBhv";
		// The rain falls for its clip's length; the clip's end tells its controller the rain stopped.
		GameObject rain = Prefab("Rain", typeof(ParticleSystem), typeof(Animation), typeof(RainController));
		rain.animation.clip = new AnimationClip { name = "rain", length = items[2].effectDuration };
		rain.animation.clip.AddEvent(new AnimationEvent { time = items[2].effectDuration, functionName = "RainStopped" });
		items[2].particleTrue = rain;
		items[5].objectTrue = FrozenScreen();
		items[6].objectTrue = Prefab("DiscoBall", typeof(DiscoRotate));
		return items;
	}

	/// <summary>The frozen screen of the freeze item: a pane at each corner.</summary>
	static GameObject FrozenScreen()
	{
		FrozenScreen screen = new GameObject("FrozenScreen", typeof(FrozenScreen)).GetComponent<FrozenScreen>();
		Transform[] corners = new[] { "TopLeft", "BottomLeft", "TopRight", "BottomRight" }.Select(n => Path(screen.transform, n + "/Pane", typeof(MeshRenderer)).transform.parent).ToArray();
		screen.topLeft = corners[0];
		screen.bottomLeft = corners[1];
		screen.topRight = corners[2];
		screen.bottomRight = corners[3];
		screen.localScale = Vector3.one;
		return Engine.Asset(screen.gameObject);
	}

	static void Shops(GUI_Control gui, Transform r)
	{
		Get<DiscoLightColors>(r.Find("__UberManager/MainLight").gameObject).discoColors.AddRange(new[] { Color.white, Color.red, Color.green, Color.yellow });

		gui.noCoinsDimmer = Popup(r, "NoCoins/Dimmer", typeof(TweenScale));
		gui.noCoinsSprt = Popup(r, "NoCoins/Sprt_NoCoins", typeof(UISprite), typeof(TweenScale));
		gui.noCoinsLbl = Path(gui.noCoinsSprt.transform, "Lbl_NoCoins", typeof(UILabel), typeof(GUI_Label));
		gui.noCoinsLbl.GetComponent<GUI_Label>().doSetText_ = true;

		for (int m = 2; m <= 6; m++)
		{
			GUI_MonsterLocks locks = Get<GUI_MonsterLocks>(gui.monsterSelectBtns[m - 1].gameObject);
			locks.monsterNo = m;
			locks.monsterPriceGo = Path(locks.transform, "Lbl_Price", typeof(UILabel), typeof(GUI_MonsterPrice));
			locks.monsterGemPriceGo = Path(locks.transform, "Lbl_GemPrice", typeof(UILabel), typeof(GUI_MonsterPrice));
			locks.monsterPriceGo.GetComponent<GUI_MonsterPrice>().monsterNo = locks.monsterGemPriceGo.GetComponent<GUI_MonsterPrice>().monsterNo = m;
			locks.monsterGemPriceGo.GetComponent<GUI_MonsterPrice>().gemPrice = true;
			locks.monsterUnlockedImgGo = Path(locks.transform, "Sprt_Unlocked", typeof(UISprite));
		}

		// The item store: per item a store button and the held amount; the message asks to buy.
		GUI_ItemStoreContainer store = Get<GUI_ItemStoreContainer>(gui.menuContainers[(int)Containers.ItemStore]);
		Transform panel = Path(store.transform, "Panel_ItemStore").transform;
		Popup(panel, "Dimmer", typeof(TweenScale));
		store.message = Popup(panel, "Message", typeof(TweenScale));
		Label(store.message.transform, "Lbl_Message").gameObject.AddComponent<GUI_Label>().doSetText_ = true;
		Button(store.message.transform, "Btn_Yes", "HideItemMessage", typeof(GUI_ItemConfirmPchsButton)).sendArgument = true;
		Button(store.message.transform, "Btn_No", "HideItemMessage").sendArgument = true;
		store.heldItems = new GameObject[itemNames.Length];
		for (int i = 0; i < itemNames.Length; i++)
		{
			GameObject held = store.heldItems[i] = Path(panel, "Held_" + itemNames[i], typeof(GUI_HeldItem_Store), typeof(UI2DSprite), typeof(UIPlayTween));
			held.GetComponent<GUI_HeldItem_Store>().itemIndex = i;
			Label(held.transform, "Sprt_ItemAmtBkgnd/Lbl_ItemAmt");
			GUI_ItemStoreBtn btn = Path(panel, "Btn_" + itemNames[i], typeof(GUI_ItemStoreBtn)).GetComponent<GUI_ItemStoreBtn>();
			btn.itemIndex = i;
			btn.amount = 3;
			btn.priceCoins = 300 * (i + 1);
			btn.fvCoinPrice = i % 2 == 0 ? 150 * (i + 1) : 0;
			btn.priceGems = i + 1;
			Path(btn.transform, "Sprt_ItemIcon", typeof(UI2DSprite));
			Label(btn.transform, "Sprt_ItemIcon/Sprt_ItemAmtBkgnd/Lbl_ItemAmt");
			Label(btn.transform, "Lbl_ItemName");
			Path(btn.transform, "Sprt_PriceCurrency", typeof(UISprite));
			Label(btn.transform, "Sprt_PriceCurrency/Lbl_Price");
		}
	}
}
