/*
 * Connects UI actions to other scene objects: screen recording, the item store, ad and
 * reward-video callbacks, cross-promotion screens and level start-up. Most methods find a named
 * GameObject and call SendMessage on it, or get a component from a menuContainers entry indexed by
 * the Containers enum. They share static state in UberManager (the stats array, the adTry counter,
 * the caught-in-playthrough data) and in Statics (the GUI_Controllable counter, didEnterKamcord).
 * Decrements of Statics.GUI_Controllable before an ad or a load are matched by increments in a
 * later callback or step.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class GUI_Control : MonoBehaviour
{
	public virtual IEnumerator DoKamcord ()
	{
		// The state is read before the message is sent, so the branches below act on whether
		// recording was running before DoKamcordButton ran.
		bool wasRecording = Kamcord.IsRecording();
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("DoKamcordButton", SendMessageOptions.DontRequireReceiver);
		// Waits one frame before the flags are updated.
		yield return null;
		if(wasRecording)
		{
			UberManager.kamcordDidRecordMonster = false;
			UberManager.kamcordDidRecordClear = false;
		}
		if(!wasRecording && currentContainerIndex == (int)Containers.InGame)
			UberManager.kamcordDidRecordMonster = true;
	}
	
	/// <summary>
	/// Like the other forwarders here, it does nothing unless recording is enabled.
	/// DontRequireReceiver means no error is logged when no component on KamcordPrefab has the
	/// method.
	/// </summary>
	public virtual void PauseKamcord ()
	{
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("PauseKamcord", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void PauseKamcordToggle ()
	{
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("PauseKamcordToggle", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void ResumeKamcord ()
	{
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("ResumeKamcord", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void ForceFinishKamcord ()
	{
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("ForceFinishKamcord", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void KamcordMenu ()
	{
		if(Kamcord.IsEnabled())
			GameObject.Find("KamcordPrefab").SendMessage("KamcordMenu", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void BuyItem (int itemIndex)
	{
		// This message has no DontRequireReceiver option, so Unity logs an error if nothing on
		// UnibillManager handles BuyItem.
		GameObject.Find("UnibillManager").SendMessage("BuyItem", itemIndex);
	}
	
	/// <summary>
	/// Only checks whether the item can be afforded and opens the matching dialog. Nothing is spent
	/// here. When UberManager.fv is false the coin price applies. When it is true, itemFvCoinPrice
	/// in coins applies if it is above 0, otherwise the gem price. Example: fv true,
	/// itemFvCoinPrice 0, itemPriceGems 50 and 40 gems gives ShowNoGems.
	/// </summary>
	public virtual void TryBuySpecialItem (SpecialItemDef itemDef)
	{
		Vector2 tempSpecialItem = new Vector2((float)itemDef.itemIndex, (float)itemDef.amount);
		if(!UberManager.fv)
		{
			if(itemDef.itemPriceCoins <= UberManager.stats[(int)Stat.coins])
				((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
			else if(itemDef.itemPriceCoins > UberManager.stats[(int)Stat.coins])
				((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
		}
		else
		{
			if(itemDef.itemFvCoinPrice > 0)
			{
				if(itemDef.itemFvCoinPrice <= UberManager.stats[(int)Stat.coins])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
				else if(itemDef.itemFvCoinPrice > UberManager.stats[(int)Stat.coins])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
			}
			else
			{
				if(itemDef.itemPriceGems <= UberManager.stats[(int)Stat.gems])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowRusr(itemDef);
				else if(itemDef.itemPriceGems > UberManager.stats[(int)Stat.gems])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoGems();
			}
		}
	}
	
	public virtual void BuySpecialItem (SpecialItemDef itemDef)
	{
		// Packs the index and the amount as floats, the form that AddToOwnedItems takes.
		Vector2 tempSpecialItem = new Vector2((float)itemDef.itemIndex, (float)itemDef.amount);
		// Uses the same price choice as TryBuySpecialItem. Because the test is <=, an exact
		// balance is enough: price 100 with 100 coins buys and leaves 0.
		if(!UberManager.fv)
		{
			if(itemDef.itemPriceCoins <= UberManager.stats[(int)Stat.coins])
			{
				// The price is charged through AwardCoins with a negative amount before the item
				// is added and the store is told through BoughtItem.
				AwardCoins(-itemDef.itemPriceCoins);
				UberManager.AddToOwnedItems(tempSpecialItem);
				((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).BoughtItem(itemDef.itemIndex);
			}
			else if(itemDef.itemPriceCoins > UberManager.stats[(int)Stat.coins])
				((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
		}
		else
		{
			if(itemDef.itemFvCoinPrice > 0)
			{
				if(itemDef.itemFvCoinPrice <= UberManager.stats[(int)Stat.coins])
				{
					AwardCoins(-itemDef.itemFvCoinPrice);
					UberManager.AddToOwnedItems(tempSpecialItem);
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).BoughtItem(itemDef.itemIndex);
				}
				else if(itemDef.itemFvCoinPrice > UberManager.stats[(int)Stat.coins])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoCoins();
			}
			else
			{
				if(itemDef.itemPriceGems <= UberManager.stats[(int)Stat.gems])
				{
					// Gems are charged the same way, through AwardGems with a negative amount.
					AwardGems(-itemDef.itemPriceGems);
					UberManager.AddToOwnedItems(tempSpecialItem);
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).BoughtItem(itemDef.itemIndex);
				}
				else if(itemDef.itemPriceGems > UberManager.stats[(int)Stat.gems])
					((GUI_ItemStoreContainer)menuContainers[(int)Containers.ItemStore].GetComponent(typeof(GUI_ItemStoreContainer))).ShowNoGems();
			}
		}
	}
	
	/// <summary>
	/// Stops the music before asking AdManager for the ShowV4VAd video. The request is skipped when
	/// no AdManager object exists.
	/// </summary>
	public virtual void ShowVideoForReward ()
	{
		((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Stop();
		if(GameObject.Find("AdManager"))
			GameObject.Find("AdManager").SendMessage("ShowV4VAd");
	}
	
	public virtual void FinishedVideoReward ()
	{
		// TurnMusic(true) is called only when the musicOn stat is 0.
		if(UberManager.stats[(int)Stat.musicOn] == 0)
			UberManager.TurnMusic(true);
	}
	
	public virtual void WillShowCbVideoReward ()
	{
		// FinishedCbVideoReward raises this counter back by one.
		Statics.GUI_Controllable--;
	}
	
	public virtual void FinishedCbVideoReward ()
	{
		if(UberManager.stats[(int)Stat.musicOn] == 0)
			UberManager.TurnMusic(true);
		Debug.Log("cb video finished");
		Statics.GUI_Controllable++;
	}
	
	public virtual void TryInterstitial ()
	{
		// The first call after didEnterKamcord is set is consumed: the flag is cleared and no ad
		// attempt is counted.
		if(Statics.didEnterKamcord)
		{
			Statics.didEnterKamcord = false;
			return;
		}
		// Returns without counting when any of the three tutorial stats is still 0, when
		// adsInactive is 1, or when UberManager.fv is false.
		if(UberManager.stats[(int)Stat.everSeenTutorial] == 0 || UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0 || UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0 || UberManager.stats[(int)Stat.adsInactive] == 1 || !UberManager.fv)
			return;
		UberManager.adTry++;
		// Starting from 0, the third counted call (adTry 1, 2, 3) sends TryInterstitial and resets
		// the counter, so only every third call can request an ad.
		if(UberManager.adTry  >= 3)
		{
			if(GameObject.Find("AdManager"))
				GameObject.Find("AdManager").SendMessage("TryInterstitial");
			UberManager.adTry = 0;
		}
	}
	
	public virtual void AskForInterstitial ()
	{
		bool tempShowInterstitial = false;
		// An interstitial is requested only while the main menu, pause or finished container is
		// showing.
		if(currentContainerIndex == (int)Containers.MainMenu || currentContainerIndex == (int)Containers.Pause || currentContainerIndex == (int)Containers.Finished)
			tempShowInterstitial = true;
		if(tempShowInterstitial && GameObject.Find("AdManager"))
			GameObject.Find("AdManager").SendMessage("ShowInterstitial");
	}
	
	public virtual void WillDisplayCBInterstitial ()
	{
		// FinishedCbInterstitial raises this counter back by one.
		Statics.GUI_Controllable--;
	}
	
	public virtual void StopMusicForInterstitial ()
	{
		((AudioSource)GameObject.Find("MusicManager").GetComponent(typeof(AudioSource))).Stop();
	}
	
	/// <summary>
	/// Restores music the same way FinishedVideoReward does.
	/// </summary>
	public virtual void FinishedAdcInterstitial ()
	{
		if(UberManager.stats[(int)Stat.musicOn] == 0)
			UberManager.TurnMusic(true);
	}
	
	public virtual void FinishedCbInterstitial ()
	{
		Debug.Log("cb interstitial finished");
		Statics.GUI_Controllable++;
	}
	
	public virtual void OnApplicationPause (bool pauseStatus)
	{
		if(!pauseStatus)
		{	
			// On resume (pauseStatus false) the counter is preset to 3. The increment in
			// TryInterstitial then takes it to 4, so an interstitial is requested unless the
			// earlier gates in TryInterstitial return first.
			UberManager.adTry = 3;
			TryInterstitial();
		}
	}
	
	public virtual void ShowCrossPromo ()
	{
		int index = -1;
		// The loop runs downward and overwrites index on each match, so it ends on the
		// lowest-index promo that has an image and was not yet shown. Example: entry 0 already
		// shown, entry 1 without an image, entries 2 and 3 eligible gives 2. If nothing matches,
		// the method does nothing.
		for(int i=GUI_CrossPromoReader.crossPromos.Count-1; i>=0; i--)
		{
			CrossPromoAd cpad = (CrossPromoAd)GUI_CrossPromoReader.crossPromos[i];
			if(cpad.promoImage && !cpad.wasShown)
				index = i;
		}
		if(index >= 0)
		{
			pauseFinishMenu = true;
			((GUI_CrossPromo)menuContainers[(int)Containers.CrossPromo].GetComponent(typeof(GUI_CrossPromo))).SetPromoAd(((CrossPromoAd)GUI_CrossPromoReader.crossPromos[index]).promoImage);
			// Stores the link that OpenAppPage later opens.
			GUI_CrossPromoReader.currentAppUrl = ((CrossPromoAd)GUI_CrossPromoReader.crossPromos[index]).promoLink;
			((CrossPromoAd)GUI_CrossPromoReader.crossPromos[index]).wasShown = true;
			StartCoroutine(SwitchContainers((int)Containers.CrossPromo,1));
		}
	}
	
	public virtual void OpenAppPage ()
	{
		Application.OpenURL(GUI_CrossPromoReader.currentAppUrl);
	}
	
	public virtual void MoreGamesMenu ()
	{
		if(GUI_CrossPromoReader.crossPromos.Count > 0)
		{
			// SetMoreGames runs right after the switch coroutine starts, not after it finishes.
			StartCoroutine(SwitchContainers((int)Containers.MoreGames,1));
			((GUI_MoreGames)menuContainers[(int)Containers.MoreGames].GetComponent(typeof(GUI_MoreGames))).SetMoreGames();
		}
		else
		{
			// With an empty promo list, plays the no-connection tween on the More Games button
			// instead of switching screens.
			GameObject tempMessage = menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Carousel/Carrier/Btn_MoreGames/Sprt_NoConnection").gameObject;
			((UIPlayTween)tempMessage.GetComponent(typeof(UIPlayTween))).Play(true);
		}
	}
	
	/// <summary>
	/// Keeps the screen awake and lowers GUI_Controllable while loading. It resets the seconds
	/// played and the caught-in-playthrough data, then waits for the loading container to appear.
	/// The counter is raised again at the end, the game timer starts, and an open customization
	/// menu is closed.
	/// </summary>
	public virtual IEnumerator SwitchToLevel ()
	{
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		Statics.GUI_Controllable--;
		Statics.secondsPlayed = 0;
		UberManager.caughtInPlaythroughNo = 0;
		UberManager.caughtInPlaythrough.Clear();
		yield return StartCoroutine(SwitchContainers((int)Containers.Loading,1));
		((GUI_Carousel)itemCarousel.GetComponent(typeof(GUI_Carousel))).SetOwnedItems();
		if(testingUI)
		{
			// In testingUI mode no scene is loaded. After a 3-second wait the current scene is set
			// up the way StartLevel does it.
			yield return new WaitForSeconds(3f);
			yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
			((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
			((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).SetBugs();
			StopInGameConfetti();
			StartCoroutine(SetHiddenGuiBugs());
			StartCoroutine(SetCustomizationCarousels());
		}
		else
		{
			((InputController)gameObject.GetComponent(typeof(InputController))).BreakInput();
			// Input is broken first, then scene index 2 is loaded.
			Application.LoadLevel(2);
		}
		Statics.GUI_Controllable++;
		gameSecondsTimerActive = true;
		if(Statics.inCustomizationMenu)
			ToggleCustomizationMenu();
	}
	
	public virtual IEnumerator StartLevel ()
	{
		hideAndSeek = (HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));
		if(!testingUI)
			Statics.GUI_Controllable--;
		// An "Undefined" quality string sends the player to the quality check and runs
		// CheckQuality, and the level setup below is skipped. In testingUI mode the counter and
		// the setup are both left alone, because SwitchToLevel's testingUI branch runs those
		// steps.
		if(!testingUI && quality == "Undefined")
		{
			StartCoroutine(SwitchContainers((int)Containers.QualityCheck,1));
			StartCoroutine(((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).CheckQuality());
		}
		else if(!testingUI)
		{
			((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
			hideAndSeek.SetBugs();
			float startCounter = 1;
			while(startCounter > 0)
			{
				// Counts down one second with RealTime.deltaTime before switching to the in-game
				// container.
				startCounter -= RealTime.deltaTime;
				yield return null;
			}
			yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
			StopInGameConfetti();
			StartCoroutine(SetHiddenGuiBugs());
			StartCoroutine(SetCustomizationCarousels());
		}
		// Order matters: the scripted tutorial is checked first, then the normal tutorial. Only
		// once both have been seen are the hand's parent shown (for loadedMonster 1) and the hand
		// kept visible until everClickedTutorial is set.
		if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
			tutorialHand.transform.parent.gameObject.SetActive(false);
		else if(UberManager.stats[(int)Stat.everSeenTutorial] == 0)
		{
			tutorialHand.transform.parent.gameObject.SetActive(false);
			StartCoroutine(ForceTutorial());
		}
		else
		{
			if(UberManager.loadedMonster == 1)
				tutorialHand.transform.parent.gameObject.SetActive(true);
			DeactivateTutorialAtStart();
			if(UberManager.stats[(int)Stat.everClickedTutorial] == 0)
				tutorialHand.SetActive(true);
			else
				tutorialHand.SetActive(false);
		}
		hideAndSeek.storageIcon = storageIcon;
		if(Camera.main)
			Camera.main.enabled = true;
		// Tells bugs to look at the current main camera.
		UberManager.bugsLookAt = Camera.main.transform;
		UberManager.caughtInPlaythroughNo = 0;
		if(!testingUI)
			Statics.GUI_Controllable++;
	}
	
	public virtual IEnumerator NextGameAfterBattle ()
	{
		// Runs the same post-switch steps as StartLevel, without a new level setup.
		yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
		StopInGameConfetti();
		StartCoroutine(SetHiddenGuiBugs());
		StartCoroutine(SetCustomizationCarousels());
	}
	
	/// <summary>
	/// loadedMonster is 1-based: monster 1 reads index 0 of each saved array, so it must be at
	/// least 1. Each saved value is converted with Convert.ToInt32 before the carousel is
	/// positioned.
	/// </summary>
	public virtual IEnumerator SetCustomizationCarouselsNeutral ()
	{
		HideIngameMessage(0);
		((GUI_Carousel)color_1_Carousel.GetComponent(typeof(GUI_Carousel))).PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_1_Ints[UberManager.loadedMonster - 1]));
		((GUI_Carousel)color_2_Carousel.GetComponent(typeof(GUI_Carousel))).PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_2_Ints[UberManager.loadedMonster - 1]));
		((GUI_Carousel)color_3_Carousel.GetComponent(typeof(GUI_Carousel))).PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_3_Ints[UberManager.loadedMonster - 1]));
		((GUI_Carousel)color_Eye_Carousel.GetComponent(typeof(GUI_Carousel))).PositionCarousel(Convert.ToInt32(UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster - 1]));
		// The skin carousel is positioned one frame after the color carousels.
		yield return null;
		((GUI_Carousel)skins_Carousel.GetComponent(typeof(GUI_Carousel))).PositionCarousel(Convert.ToInt32(UberManager.customSavedSkins_Ints[UberManager.loadedMonster - 1]));
	}
}
