/***********************************
 * GUI Controller.
 * All controls for the GUI.
**********/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class GUI_Control : MonoBehaviour{
	#region VARIABLES
	/**********************************
	 * VARIABLES
	*********/
	/* DEBUGGING. */
	public bool testingUI = false;
	
	/* GLOBAL STATIC. */
	[System.NonSerialized] public static string quality = "Undefined";
	[System.NonSerialized] public static string resDef = string.Empty;
	public int HDresLimit = 960;
	/* NGUI LIMITS. */
	public UIAtlas referenceAtlas;
	
	/* MENU */
	//assign in inspector
	public UIPlayTween dimmer;
	public List<GameObject> menuContainers = new List<GameObject>();		//all menu containers
	public List<int> menuIndexSequence = new List<int>();
	public int currentContainerIndex = 1;									//index of currently displaying container
	public int switchingToContainerIndex = -1;								//index of  container that should be switching to
	public GameObject backgroundContainer;
	public UILabel rusrLabel;												//rate us popup
	public GUI_ButtonEvent rusrYes;
	public GUI_ButtonEvent rusrNo;
	/* START */
	[System.NonSerialized] public static GameObject self;
	
	/* CAROUSELS */
	public GameObject itemCarousel;
	public GameObject skins_Carousel;
	public GameObject color_1_Carousel;
	public GameObject color_2_Carousel;
	public GameObject color_3_Carousel;
	public GameObject color_Eye_Carousel;

	/* STORAGE */
	public GameObject storageIcon;
	public ParticleSystem storageParticles;
	public GameObject noCoinsSprt;
	public GameObject noCoinsLbl;
	public GameObject noCoinsDimmer;
		
	public Camera nGuiCam_;
	[System.NonSerialized] public static Camera nGuiCam;
	private HideAndSeek hideAndSeek;			//get reference to GO with this script for activation stuff
	
	/* BUG HIERARCHY */
	public int guiBugsInRow = 3;				//how many bugs should look at guiItem at the same time
	public float guiBugRelativeSize = .8f;
	public float guiBugRowOffset = .1f;
	public int hiddenBugsInRow = 20;			//how many bugs should look at guiItem at the same time
	public float hiddenBugRelativeSize = .8f;
	public float hiddenBugRowOffset = .1f;
	public Transform hiddenBugsHolder;
	private List<GameObject> guiBugLabels = new List<GameObject>();
	private bool cancelBugSorting = false;		//for when going back to MainMenu while bugs are trying to sort themselves.
	[System.NonSerialized] public static Vector2 guiPlaygroundSize;
	[System.NonSerialized] public static Vector3 pgBottomLeft;
	[System.NonSerialized] public static Vector3 pgBottomRight;
	[System.NonSerialized] public static Vector3 pgTopLeft;
	[System.NonSerialized] public static Vector3 pgTopRight;
	
	
	
	/* FINISHED */
	/* Special effects for good playthrough */
	public GUI_CoinGainEffect coinGainEffect;
	/* Time Score Stuff */
	public GameObject finishedScoreParent;
	public GUI_Star[] finishedStars;
	public UILabel caughtBugsLabel;
	public GUI_TimeCounter timeCounter;
	public GUI_BestScore bestScore;
	/* Caught Bugs Stuff */
	public GameObject caughtBugsSpawner;
	public Transform storageAtFinished;
	public GameObject[] finishButtons;
	public Transform finishedPanel;
	public float awardedBugRelativeSize = .8f;
	public GameObject[] bugRejectersFinished;	//collider game objects, disabled after awarded bugs finished animating (not to get Move commands)
	
	
	/* STORAGE */
	public Transform guiBugsLookAt;				//point to look at when in storage view (initialized in each script that uses them - make sure to always set it back to mainCamera afterwards)
	public Transform guiBugsHolder;
	private float bugsHolderOriginalPos;
	public GameObject bugScrollView;
	public UIScrollBar bugScrollBar;
	public GameObject noComboLbl;
	/* bug slots */
	//top et bottom should be above/below DragPanel clipping panel!
	public Transform bugsLimitTop;	//above this, bugs are no longer rendered
	public Transform bugsLimitBottom; //below this, bugs are no longer rendered
	
	/* clearing the storage */
	public float storageClearingSpeed = 2.0f;
	public GameObject bugCell;
	public GameObject bugTransformer;
	public GameObject bugCoin;
	public Material bugCoinMtl;
	public Material bugCoinActiveMtl;
	public Material realCoinMtl;
	public Material bugGemMtl;
	public Material bugGemActiveMtl;
	public Material realGemMtl;
	public int bugCoinValue = 100;
	public GameObject storageItemPrefab;
	
	/* CONFIRM STORAGE CLEARANCE */
	public UILabel clearanceCoinsLbl;
	public UILabel clearanceGemsLbl;
	public GameObject clearanceGemIcon;
		
	public GameObject clearLabel;
	public GameObject discoStuff;
	
	/* LISTS AND VARS */
	public List<GameObject> guiBugs = new List<GameObject>();
	public List<GameObject> guiBugCells = new List<GameObject>();
	public List<GameObject> guiBugCoins = new List<GameObject>();		//the caught bugs should be transformed
	public List<GameObject> guiBugActiveCoins = new List<GameObject>();	//the coins originally in bugsCell
	public List<GameObject> hiddenBugCells = new List<GameObject>();
	 
	public List<CoinRow> coinRows = new List<CoinRow>();
	public List<CoinRow> activeCoinRows = new List<CoinRow>();
	public List<Column> columns = new List<Column>();
	[System.NonSerialized] public static Material bugCaughtMtl;
	[System.NonSerialized] public static Material bugEscapedMtl;
	
	/* LABELS */
	/* storage icons' labels */
	public UILabel storageLblAtFinished;
	public UILabel storageLblAtMainMenu;
	public UILabel storageLblAtInGame;
	
	/* coin type labels */
	public UILabel coinLabel;
	public UILabel coinLabelFv;
	public UILabel coinLabelIngame;
	[System.NonSerialized] public static UILabel coinLabelStatic;
	[System.NonSerialized] public static UILabel coinLabelFvStatic;
	[System.NonSerialized] public static UILabel coinLabelIngameStatic;
	
	public UILabel gemsLabel;
	public UILabel gemsLabelIngame;
	[System.NonSerialized] public static UILabel gemsLabelStatic;
	[System.NonSerialized] public static UILabel gemsLabelIngameStatic;

	public GameObject monster_2_priceGo;
	public GameObject monster_3_priceGo;
	public GameObject monster_4_priceGo;
	public GameObject monster_5_priceGo;
	public GameObject monster_6_priceGo;
	public GameObject monster_2_UnlockedImg;
	public GameObject monster_3_UnlockedImg;
	public GameObject monster_4_UnlockedImg;
	public GameObject monster_5_UnlockedImg;
	public GameObject monster_6_UnlockedImg;
	public GUI_MonsterBtnTex[] monsterSelectBtns;

	public GUI_QualitySwitch qualitySwitch;
	
	/* TUTORIAL */
	public GameObject tutorialLbl;
	public GUI_AllTutorials tutorialSwitch;
	public GameObject tutorialHand;
	public GUI_TutorialCircle bugTutHand;
	public GameObject storageBugTut;
	public GameObject storageTutHand;
	
	private bool justCleared = false;
	
	private bool level1WasLoaded = false;
	
	private bool gameSecondsTimerActive = false;
	
	/* LABEL PREFAB ASSIGN */
	public UIFont nguiQuantico;
	
	/* PAUSE */
	private bool pauseFinishMenu = false;
	
	/* BOMBS */
	public List<GameObject> scheduledBombs = new List<GameObject>();
	
	private bool collectingBugs;
	private int numberOfBugsCollected;
	public Texture2D guiStorageBackgroundTexture;
		
	
	#endregion
	
	#region INIT
	/*************************************
	 * MONOBEHAVIOUR functions.
	*********/
	public void OnLevelWasLoaded(int loadedLevel){
		// Storage waits on this flag after calling Application.LoadLevel(1), because the coroutine
		// keeps running before the new level has finished loading.
		if (loadedLevel == 1) level1WasLoaded = true;
	}
	
	public void Awake(){
        // The controller outlives scene loads, so the menu state, the static label references and
        // running coroutines carry over between levels 1 and 2.
        DontDestroyOnLoad(gameObject);
		Statics.finishedGuiSetup = false;
		currentContainerIndex = (int)Containers.MainMenu;
		// menuIndexSequence starts with the main menu container (index 1), matching
		// currentContainerIndex, so back navigation has a root entry.
		menuIndexSequence.Add((int)Containers.MainMenu);
		SetAtlas();
	}
	
	public IEnumerator Start(){
		// Start lowers GUI_Controllable while setup runs and raises it again further down, so the
		// Escape handler in Update, which needs the counter at zero, stays inactive until setup
		// ends.
		Statics.GUI_Controllable--;
		self = gameObject;
		nGuiCam = nGuiCam_;
		
		coinLabelStatic = coinLabel;
		coinLabelFvStatic = coinLabelFv;
		coinLabelIngameStatic = coinLabelIngame;
		gemsLabelStatic = gemsLabel;
		gemsLabelIngameStatic = gemsLabelIngame;
		GameObject.Find("Focuser").SetActive(false);
		SetGuiPlaygroundSize();
		
		 // The one-second wait lets UberManager start its initialization before the loop below
		 // checks the flag; checking at once could see it still false and run ahead of the load.
		 yield return new WaitForSeconds(1);		//delay on game start so UberManager is initialized before checking UberManager.initialization
		while(UberManager.initialization)
			yield return null;
		if (quality == "Undefined")
			qualitySwitch.gameObject.SetActive(false);
		else
			qualitySwitch.gameObject.SetActive(true);
		
		dimmer.Play(true);
		UberManager.SetMusicAndSfx();

		if(UberManager.buildInfo.rate)
			menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Btn_Rate").gameObject.SetActive(true);
		else	menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Btn_Rate").gameObject.SetActive(false);
		
		menuContainers[currentContainerIndex].SetActive(true);
		
		var firstTweener  = (UIPlayTween) menuContainers[currentContainerIndex].GetComponent(typeof(UIPlayTween));
		// The intro tween plays only when no rating prompt has been shown, so it does not run
		// behind the prompt.
		if (!Statics.promptedRating){
			firstTweener.enabled = true;
			(firstTweener).tweenGroup = 5;
			(firstTweener).includeChildren = true;
			(firstTweener).disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
			firstTweener.Play(true);
		}
	
		bugCaughtMtl = (Material)Resources.Load("BugCaughtIndicator");
		bugEscapedMtl = (Material)Resources.Load("BugEscapedIndicator");
		
		DeactivateTutorialAtStart();
		
		Statics.GUI_Controllable++;
		Statics.finishedGuiSetup = true;
		// At most one reward is handled per start, and the Kamcord gem reward takes priority over
		// the Facebook one; the interstitial is tried only when neither reward applies.
		if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0 && UberManager.stats[(int)Stat.didShareKamcord] == 1.0f)
			ShowKamcordGemsAward();
		else if (UberManager.stats[(int)Stat.didGetFbLikeGems] == 0 && UberManager.stats[(int)Stat.didLikeFB] == 1.0f){
			// Input stays blocked while the Gem Store opens and the like reward is granted, so a
			// back press cannot interrupt the switch before the stats are saved as awarded.
			Statics.GUI_Controllable--;
			yield return StartCoroutine(SwitchContainers((int)Containers.GemStore, 1));
			// Both flags are set before AwardGems, so this branch cannot award the gems again on a
			// later Start.
			UberManager.stats[(int)Stat.didLikeFB] = 1.0f;
			UberManager.stats[(int)Stat.didGetFbLikeGems] = 1.0f;
			AwardGems(UberManager.fbLikeAward);
			Statics.GUI_Controllable++;
			menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
		}
		else	TryInterstitial();
	}
	
	public void SetGuiPlaygroundSize(){
		float gtw = Screen.width;
		float gth = Screen.height;
		pgBottomLeft = nGuiCam.ScreenToWorldPoint(Vector3.zero);
		pgBottomRight = nGuiCam.ScreenToWorldPoint(new Vector3(gtw, 0, 0));
		pgTopLeft = nGuiCam.ScreenToWorldPoint(new Vector3(0, gth, 0));
		pgTopRight = nGuiCam.ScreenToWorldPoint(new Vector3(gtw, gth, 0));
		guiPlaygroundSize.x = pgTopRight.x - pgBottomLeft.x;
		guiPlaygroundSize.y = pgTopRight.y - pgBottomLeft.y;
	}
	
	public void Update(){
		/**********************************
		 * DEBUGGING time elapsed.
		*********/
		if(gameSecondsTimerActive)
			Statics.secondsPlayed += Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.Escape)){
			// Back is handled only when no transition holds the GUI_Controllable counter; every
			// coroutine that lowers it must raise it again, or Escape stops working.
			if(Statics.GUI_Controllable == 0){
				gameObject.GetComponent<InputController>().BreakInput();
				StartCoroutine(Back());
			}
		}
	}
	#endregion
	
	/**************************************** 	
	 * Start Game from *MainMenu*
	 ******/	
	public IEnumerator StartGame(){
		// The screen is kept awake during play; Pause restores the system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		Statics.GUI_Controllable--;
		// secondsPlayed is reset here and only counts up while gameSecondsTimerActive is set,
		// which happens after the level load has been started below.
		Statics.secondsPlayed = 0;	//for calculating awarded bonus points
		UberManager.caughtInPlaythroughNo = 0;
		UberManager.caughtInPlaythrough.Clear();
		yield return StartCoroutine(SwitchContainers((int)Containers.Loading,1));
		itemCarousel.GetComponent<GUI_Carousel>().SetOwnedItems();
			
		if(testingUI){
			yield return new WaitForSeconds(3);
			yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
			
			GameObject.Find("__UberManager").GetComponent<UberManager>().SetLoadedMonster();
			GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().SetBugs();
			StopInGameConfetti();
			
			StartCoroutine(SetHiddenGuiBugs());
			StartCoroutine(SetCustomizationCarousels());
		}
		else{
			gameObject.GetComponent<InputController>().BreakInput();
			// Input is broken before the load so that a gesture in progress does not carry over
			// into the new scene.
			Application.LoadLevel(2);
		}
		
		Statics.GUI_Controllable++;
		
		gameSecondsTimerActive = true;
		
		// A customization menu left open is closed so it does not show over the new game.
		if(Statics.inCustomizationMenu)
			ToggleCustomizationMenu();
	}
	
	public IEnumerator MonsterReady(){
		hideAndSeek = GameObject.Find ("__Gameplay").GetComponent<HideAndSeek>();
		
		if(!testingUI)
			Statics.GUI_Controllable--;
		
		// With an undefined quality, the quality check container is shown instead of the game;
		// RemoveQualityMenu later does the same switch to InGame that the else branch does here.
		if(!testingUI && quality == "Undefined"){
			//select quality.
			StartCoroutine(SwitchContainers((int)Containers.QualityCheck,1));
			StartCoroutine(GameObject.Find ("__UberManager").GetComponent<UberManager>().CheckQuality());
		}
		else if(!testingUI){
			GameObject.Find("__UberManager").GetComponent<UberManager>().SetLoadedMonster();
			hideAndSeek.SetBugs();
			// RealTime.deltaTime is used so this one-second wait still ends if Time.timeScale is
			// 0.
			float timer = 1.0f;
			while(timer > 0.0f){
				timer -= RealTime.deltaTime;
				yield return null;
			}
			yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
			StopInGameConfetti();
			
			StartCoroutine(SetHiddenGuiBugs());
			StartCoroutine(SetCustomizationCarousels());
		}
		
		// The three cases are the scripted tutorial not yet seen (no hand), the regular tutorial
		// not yet seen (forced tutorial), and both seen (hand only for monster 1, and only until
		// the tutorial has been clicked).
		if(UberManager.stats[(int)Stat.everSeenScriptedTutorial]==0)
				tutorialHand.transform.parent.gameObject.SetActive(false);		//don't show hand for scripted tutorial
			else if(UberManager.stats[(int)Stat.everSeenTutorial]==0){
				tutorialHand.transform.parent.gameObject.SetActive(false);
				StartCoroutine(ForceTutorial());
			}
		else{
			if(UberManager.loadedMonster == 1)
				tutorialHand.transform.parent.gameObject.SetActive(true);
			DeactivateTutorialAtStart();
			if(UberManager.stats[(int)Stat.everClickedTutorial]==0)
				tutorialHand.SetActive(true);
			else
				tutorialHand.SetActive(false);
		}
		hideAndSeek.storageIcon = storageIcon;
		
		if(Camera.main) Camera.main.enabled = true;
		// The next line reads Camera.main without the null check used on the line above, so a main
		// camera must exist at this point.
		UberManager.bugsLookAt = Camera.main.transform;
		UberManager.caughtInPlaythroughNo = 0;
		
		if(!testingUI)
			Statics.GUI_Controllable++;
		
	}
	
	public IEnumerator RemoveQualityMenu(){
		yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
		StopInGameConfetti();
		
		StartCoroutine(SetHiddenGuiBugs());
		StartCoroutine(SetCustomizationCarousels());
	}
	
	public IEnumerator SetCustomizationCarousels(){
		// loadedMonster starts at 1, so the saved customization arrays are read at loadedMonster -
		// 1; monster 1 uses element 0.
		color_1_Carousel.GetComponent<GUI_Carousel>().SetColorItems(UberManager.customSavedColors_1_Ints[UberManager.loadedMonster-1]);
		color_2_Carousel.GetComponent<GUI_Carousel>().SetColorItems(UberManager.customSavedColors_2_Ints[UberManager.loadedMonster-1]);
		color_3_Carousel.GetComponent<GUI_Carousel>().SetColorItems(UberManager.customSavedColors_3_Ints[UberManager.loadedMonster-1]);
		color_Eye_Carousel.GetComponent<GUI_Carousel>().SetColorItems(UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster-1]);
		// The frame wait must stay between the color carousels and the skins carousel.
		yield return null; //skins carousel messes up if we don't wait in between
		skins_Carousel.GetComponent<GUI_Carousel>().SetSkinItems(UberManager.customSavedSkins_Ints[UberManager.loadedMonster-1]);
	}
	
	public IEnumerator ResetToLastOwnedCustomizations(){
		HideIngameMessage(0);
		color_1_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(UberManager.customSavedColors_1_Ints[UberManager.loadedMonster-1]);
		color_2_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(UberManager.customSavedColors_2_Ints[UberManager.loadedMonster-1]);
		color_3_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(UberManager.customSavedColors_3_Ints[UberManager.loadedMonster-1]);
		color_Eye_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(UberManager.customSavedColors_Eyes_Ints[UberManager.loadedMonster-1]);
		yield return null; //skins carousel messes up if we don't wait in between
		skins_Carousel.GetComponent<GUI_Carousel>().PositionCarousel(UberManager.customSavedSkins_Ints[UberManager.loadedMonster-1]);	
	}
	/*********************************
	 * MAIN MENU buttons
	*********/	
	public void Settings(){ StartCoroutine(SwitchContainers((int)Containers.Settings,1)); }
	public void Monsters(){ StartCoroutine(SwitchContainers((int)Containers.Monsters,1)); }
	
	/*********************************
	 * IN GAME buttons
	*********/	
	public IEnumerator Pause(){
		PauseKamcord();
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		// canControl is lowered here and raised again in Home and when leaving Finished for
		// Storage.
		Statics.canControl--;
		yield return StartCoroutine(SwitchContainers((int)Containers.Pause,1));
		// timeScale is set to 0 only after the switch finishes, because the container tweens would
		// not advance on scaled time. Home sets it back to 1.
		Time.timeScale = 0;
		SoundManager.Pause();
		PauseNeekoDiscoDance();

	}
	
	public IEnumerator GemstoreMenu(){
		yield return StartCoroutine(SwitchContainers((int)Containers.GemStore,1));
	}
	
	public IEnumerator ItemStoreMenu(){
		yield return StartCoroutine(SwitchContainers((int)Containers.ItemStore,1));
	}
			
	/**********************************
	 * Storage / Finished.
	*********/		
	public IEnumerator Storage(){
		justCleared = false;	//if true, rate switches will flash when closing Storage before Home screen is called.
		UberManager.numberOfBugsCollected = 0;
		UberManager um = GameObject.Find("__UberManager").GetComponent<UberManager>();
		um.mainLight.intensity = um.mainLightDefaultIntensity;
		um.mainLight.color = Color.white;
		
		/* CheckBackLater msg should pop up, as storage is not initiailized (there should be nothing to show anyway). */
		if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0){
			if (storageLblAtFinished.gameObject.activeInHierarchy) storageLblAtFinished.gameObject.SendMessage("CheckBackLater");
			if (storageLblAtMainMenu.gameObject.activeInHierarchy) storageLblAtMainMenu.gameObject.SendMessage("CheckBackLater");
			if (storageLblAtInGame.gameObject.activeInHierarchy) storageLblAtInGame.gameObject.SendMessage("CheckBackLater");
			yield break;
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		storageBugTut.SetActive(false);
		
		noComboLbl.SetActive(false);
		
		if (currentContainerIndex == (int)Containers.Finished){
			// The stop flag is raised, then two frames pass so the award animation can see it and
			// stop before level 1 is loaded under it.
			Statics.stopAwardBugsAnim = true;
			yield return null;
			yield return null;
			Statics.canControl++;
			if(Statics.scriptedTutorialActive){
				storageTutHand.SetActive(false);
				Statics.scriptedTutorialActive = false;
			}
			if(!testingUI){
				// _Lights is detached from its parent before the level load; Home does the same
				// before loading level 1.
				GameObject.Find("_Lights").transform.parent = null;
				level1WasLoaded = false;
				Application.LoadLevel(1);
				while( ! level1WasLoaded) yield return null;	//this function is slotted before LoadLevel, so wait for the level to be loaded
			}
		} 
		
		menuContainers[(int)Containers.Background].GetComponent<GUI_Background>().ToStorageBackground();		
		yield return StartCoroutine(SwitchContainers((int)Containers.Storage,1));
		Statics.stopFullAnimation = true;	//if called by leaving NGUI finished screen button (from confirmClear msg), 'full Storage animation' should not start
		
		Statics.atBugsMenu = true;	//prevent hidden bugs from this moment on
		// The scroll view has to be reset before SetGuiBugs runs, or the bugs are placed against
		// an offset panel.
		bugScrollView.GetComponent<UIScrollView>().ResetPosition();		//IMPORTANT: has to be here, so that StartCoroutine(SetGuiBugs()); positions bugs correctly.
		// The limit Y values bound where storage bugs are drawn and are fixed to the clipping
		// panel layout.
		bugsLimitTop.transform.localPosition = bugsLimitTop.transform.localPosition = new Vector3(bugsLimitTop.transform.localPosition.x, 259  , bugsLimitTop.transform.localPosition.z);	//the values are hand measured in editor
		bugsLimitBottom.transform.localPosition = bugsLimitBottom.transform.localPosition = new Vector3(bugsLimitBottom.transform.localPosition.x, -310.21f , bugsLimitBottom.transform.localPosition.z);	//the values are hand measured in editor

		
		
		// The holder's Y position is captured after the scroll reset, so it is the unscrolled
		// position.
		bugsHolderOriginalPos = guiBugsHolder.position.y;
		
		if(Camera.main) Camera.main.enabled = false;
		// The scroll collider is turned off and back on to reset its state before the bugs are
		// set.
		gameObject.GetComponent<InputController>().scrollCollider.enabled = false;
		gameObject.GetComponent<InputController>().scrollCollider.enabled = true;
		yield return StartCoroutine(SetGuiBugs());
		
		if (UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0){
			storageBugTut.SetActive(true);
			Statics.bugTutActive = true;
		}
		
		// The combination check only runs when storage holds bugs, so an empty storage never shows
		// the no combo message.
		if(guiBugs.Count > 0){
			bool combinationPossible = CheckCombinations();
			if (!combinationPossible) ShowNoCombo();
		}
	}


	/**********************************
	 * Back on Storage menu.
	*********/	
	public IEnumerator Home(){
		Statics.stopFullAnimation = true;		//stop HomeScreen animation from finished screen if user decides to skip it.
		
		/* 'X-RAY is still on' bug */
		if (Statics.xRayTrue){
			GameObject monsterControllerGo = GameObject.Find("__MonsterController");
			if (monsterControllerGo) monsterControllerGo.GetComponent<MonsterController>().StopXray();
		}
		
		// Input is held for one frame so that a disabled input controller after StopXray can come
		// back before control returns.
		Statics.GUI_Controllable--;
		yield return null;	//just in case MouseInputController is chill at the moment of player tapping home button (as MonsterController.XrayStop disables it, so it won't come back online)
		Statics.GUI_Controllable++;
		
		// timeScale is restored here because Pause set it to 0 and Home can be reached from the
		// pause menu.
		Time.timeScale = 1;
		ForceFinishKamcord();
		if (currentContainerIndex == (int)Containers.Finished){
			Statics.stopAwardBugsAnim = true;
		}
			
		GameObject.Find("_Lights").transform.parent = null;
		noCoinsSprt.SetActive(false);
		noCoinsDimmer.SetActive(false);
		SwitchGuiViewToNone();
		
			
		GameObject gameplayObj = GameObject.Find("__Gameplay");
			if (gameplayObj) GameObject.Find("__Gameplay").GetComponent<TutorialManager>().ResetTutorialIcons();
		
		if(Statics.scriptedTutorialActive){
			storageTutHand.SetActive(false);
			Statics.scriptedTutorialActive = false;
		}
		
		UberManager.SaveStats();
		Statics.canControl++;
		DeleteHiddenGuiBugs();
		if(!testingUI)
			Application.LoadLevel(1);
		// Going home always resets the selection to monster 1.
		UberManager.loadedMonster = 1;
		UpdateStorageLabels();
		yield return StartCoroutine(SwitchContainers((int)Containers.MainMenu,1));
		
		if (typeof(SoundManager) != null)
			SoundManager.UnPause();
		StopNeekoDiscoDancingConsequences();

		if (quality == "Undefined")
			qualitySwitch.gameObject.SetActive(false);
		else
			qualitySwitch.gameObject.SetActive(true);
		
		// The rating prompt needs a storage clear in this visit, more than one total clear after
		// rounding, no rating yet for this version, and a build that allows rating.
		if(justCleared && !(Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes])<=1) && !UniRate.Instance.ratedThisVersion && UberManager.buildInfo.rate)
			UniRate.Instance.PromptIfNetworkAvailable();

		justCleared = false;
		
		// AdManager may be absent, so it is looked up before the message is sent.
		if (GameObject.Find("AdManager"))	//go home is called by storage scene, where uberManager AND AdManager are not active
			GameObject.Find("AdManager").SendMessage("CheckAvailability");		//UberManager script is not linked to GUI controller, and GUI Setup directory is a kind of 'private'. Could use static UberManager, though
		
		TryInterstitial();
	}
}
