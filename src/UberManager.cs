using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// The player's profile, the loaded monster, the round's bookkeeping and the settings. The statics
// outlive level loads; the instance fields are the scene's (materials, light, fonts, url).
[Serializable]
public class UberManager : MonoBehaviour
{
	//inspector things of the scene
	public UIFont usedFont_;
	public UIFont usedFontLarge_;
	public UIFont usedFontNumbers_;
	public string fbPageUrl;
	public Light mainLight;
	public float mainLightDefaultIntensity = 1;
	public Material monsterMtl;
	public Material monsterEyelidsMtl;
	public Material monsterEyeMtl;
	public Material monsterCustomMtl;
	public Material monsterCustomEyelidsMtl;
	public Material trunkMtl;
	public Material bkgndMtl;
	
	//monsters 1 to 6; prices: coins, coins of the free version, gems
	public List<MonsterDef> monsterDefs = new List<MonsterDef>{
		new MonsterDef("monster_01", 2, false, new Color(0.2f, 0.5f, 1f), 0, 0, 0),
		new MonsterDef("monster_02", 1, false, new Color(0.3f, 0.8f, 0.3f), 2000, 1000, 10),
		new MonsterDef("monster_03", 2, true, new Color(1f, 0.6f, 0.1f), 4000, 2000, 20),
		new MonsterDef("monster_04", 1, true, new Color(0.6f, 0.3f, 0.9f), 6000, 3000, 30),
		new MonsterDef("monster_05", 2, false, new Color(0.9f, 0.2f, 0.2f), 8000, 4000, 40),
		new MonsterDef("monster_06", 2, true, new Color(1f, 0.9f, 0.2f), 10000, 5000, 50)
	};
	
	//the profile, indexed by Stat
	public static List<float> stats = new List<float>();
	public static bool initialization = true;	//true until the profile is loaded
	
	public static BuildInfo buildInfo = new BuildInfo();
	public static bool fv = true;	//free version: gems, gem prices and ads
	public static string language = "English";
	public static UIFont usedFont;
	public static int fbLikeAward = 5;
	public static int kamcordShareAward = 5;
	public static int gemVideoReward;	//0 = no video to watch; the ad side sets it
	public static int adTry;
	public static float maxMusicVolume = 0.5f;
	
	public static int loadedMonster = 1;
	public static MonsterDef monster;
	public static List<int> monsterPrices = new List<int>();	//index = monster number, 0 = free
	public static List<int> monsterFreePrices = new List<int>();
	public static List<int> monsterGemPrices = new List<int>();
	public static List<float> bestScores = new List<float>();	//per monster, 9999 = none
	
	//storage
	public static List<BugSpecies> caughtSpecies = new List<BugSpecies>();
	public static List<BugSpecies> caughtColumn_1 = new List<BugSpecies>();
	public static List<BugSpecies> caughtColumn_2 = new List<BugSpecies>();
	public static List<BugSpecies> caughtColumn_3 = new List<BugSpecies>();
	public static List<BugSpecies> caughtColumn_4 = new List<BugSpecies>();
	public static List<BugSpecies> caughtColumn_5 = new List<BugSpecies>();
	public static List<List<BugSpecies>> caughtColumns = new List<List<BugSpecies>>{ caughtColumn_1, caughtColumn_2, caughtColumn_3, caughtColumn_4, caughtColumn_5 };
	public static List<Vector2> storageItems = new List<Vector2>();	//per slot: x item index, -2 gem, -1 coin; y amount
	public static List<int> bugCoinsActives = new List<int>();
	public static List<Vector2> gainedItems = new List<Vector2>();	//x item index, y amount
	public static List<Vector2> ownedItems = new List<Vector2>();
	public static List<GameObject> visibleGuiBugs = new List<GameObject>();
	public static int bugsClearedLastTime;
	public static int numberOfBugsCollected;
	
	//the round
	public static List<BugSpecies> hiddenSpecies = new List<BugSpecies>();
	public static List<GameObject> hiddenGuiBugs = new List<GameObject>();	//same order as hiddenSpecies
	public static List<BugSpecies> caughtInPlaythrough = new List<BugSpecies>();
	public static int caughtInPlaythroughNo;
	static int bugsDoneInPlaythrough;	//caught or escaped
	public static List<GameObject> awardedBugsGos = new List<GameObject>();
	public static List<BugSpecies> awardedSpecies = new List<BugSpecies>();
	public static Transform bugsLookAt;
	public static bool kamcordDidRecordMonster;
	public static bool kamcordDidRecordClear;
	
	//customization: the colours on show, and per monster the saved choices
	public static Color currentColor_1 = Color.white;
	public static Color currentColor_2 = Color.white;
	public static Color currentColor_3 = Color.white;
	public static Color currentEyeClr = Color.white;
	public static List<int> customSavedColors_1_Ints = new List<int>();
	public static List<int> customSavedColors_2_Ints = new List<int>();
	public static List<int> customSavedColors_3_Ints = new List<int>();
	public static List<int> customSavedColors_Eyes_Ints = new List<int>();
	public static List<int> customSavedSkins_Ints = new List<int>();
	
	// The labels read their text in Start, so the language file is read here, once.
	public void Awake()
	{
		usedFont = usedFont_;
		if (GUI_LabelReader.labels.Count == 0){
			GUI_LabelReader labelReader = GetComponent<GUI_LabelReader>();
			if (!labelReader) labelReader = gameObject.AddComponent<GUI_LabelReader>();
			labelReader.ReadLabels();
		}
	}
	
	// Loads the profile once; the managers of later levels find it loaded. The bought skins and
	// colours are marked by every level's manager, in case a level fills those lists anew.
	public void Start()
	{
		foreach (int skin in LoadInts("boughtSkins"))
			if (skin < CustomizationSkins.customSkins.Count) CustomizationSkins.customSkins[skin].isBought = true;
		List<CustomColor>[] colorGroups = ColorGroups();
		for (int g = 0; g < colorGroups.Length; g++)
			foreach (int color in LoadInts("boughtColors_" + (g + 1)))
				if (color < colorGroups[g].Count) colorGroups[g][color].isBought = true;
		
		if (!initialization) return;
		stats.Clear();
		for (int i = 0; i < (int)Stat.NumberOfElements; i++)
			stats.Add(PlayerPrefs.GetFloat("stat_" + i, i >= (int)Stat.monster_1_bScore && i <= (int)Stat.monster_6_bScore ? 9999 : 0));
		stats[(int)Stat.numberOfStartups]++;
		GUI_Control.quality = stats[(int)Stat.quality] == 1 ? "High" : stats[(int)Stat.quality] == 2 ? "Low" : "Undefined";
		
		monsterPrices.Clear(); monsterFreePrices.Clear(); monsterGemPrices.Clear(); bestScores.Clear();
		monsterPrices.Add(0); monsterFreePrices.Add(0); monsterGemPrices.Add(0);	//no monster 0
		customSavedSkins_Ints.Clear(); customSavedColors_1_Ints.Clear(); customSavedColors_2_Ints.Clear(); customSavedColors_3_Ints.Clear(); customSavedColors_Eyes_Ints.Clear();
		for (int m = 1; m <= monsterDefs.Count; m++){
			// a bought monster costs nothing
			bool unlocked = m == 1 || stats[(int)Stat.monster_2_unlocked + m - 2] == 1;
			monsterPrices.Add(unlocked ? 0 : monsterDefs[m - 1].coinPrice);
			monsterFreePrices.Add(unlocked ? 0 : monsterDefs[m - 1].freeCoinPrice);
			monsterGemPrices.Add(unlocked ? 0 : monsterDefs[m - 1].gemPrice);
			bestScores.Add(stats[(int)Stat.monster_1_bScore + m - 1]);
			string savedMonster = "SavedMonster" + m.ToString("00");	//the keys MonsterController.CheckForCustomSkin reads
			customSavedSkins_Ints.Add(PlayerPrefs.GetInt(savedMonster + "CustomSkin"));
			customSavedColors_1_Ints.Add(PlayerPrefs.GetInt(savedMonster + "Custom1Color"));
			customSavedColors_2_Ints.Add(PlayerPrefs.GetInt(savedMonster + "Custom2Color"));
			customSavedColors_3_Ints.Add(PlayerPrefs.GetInt(savedMonster + "Custom3Color"));
			customSavedColors_Eyes_Ints.Add(PlayerPrefs.GetInt(savedMonster + "CustomEyesColor"));
		}
		
		caughtSpecies.Clear();
		for (int c = 0; c < caughtColumns.Count; c++){
			caughtColumns[c].Clear();
			List<int> column = LoadInts("caughtColumn_" + (c + 1));
			for (int i = 0; i + 2 < column.Count; i += 3){
				BugSpecies species = new BugSpecies(column[i], column[i + 1], column[i + 2], -1, false);
				caughtColumns[c].Add(species);
				caughtSpecies.Add(species);
			}
		}
		IndexCaughtSpecies();
		bugCoinsActives.Clear();
		bugCoinsActives.AddRange(LoadInts("bugCoinsActives"));
		// The storage slots pay coins; every 25th a gem, every 10th one of the items (ItemNames).
		storageItems.Clear();
		for (int slot = 0; slot < Statics.storageLimit; slot++)
			storageItems.Add(slot % 10 == 9 ? new Vector2((slot / 10) % 2, 1) : new Vector2(slot % 25 == 24 ? -2 : -1, 1));
		ownedItems.Clear();
		gainedItems.Clear();
		// one entry per item, at its index: the item store's held amounts read them so
		for (int i = 0; i < ConsumableItems.items.Count; i++) ownedItems.Add(new Vector2(i, 0));
		List<int> items = LoadInts("ownedItems");
		for (int i = 0; i + 1 < items.Count; i += 2) AddToOwnedItems(new Vector2(items[i], items[i + 1]));
		items = LoadInts("gainedItems");
		for (int i = 0; i + 1 < items.Count; i += 2) gainedItems.Add(new Vector2(items[i], items[i + 1]));
		// the first start gives one of each item, so the item tutorials have something to show
		if (stats[(int)Stat.didSetStartngItems] == 0){
			AddToOwnedItems(new Vector2((int)ItemNames.HotPepper, 1));
			AddToOwnedItems(new Vector2((int)ItemNames.Pistol, 1));
			stats[(int)Stat.didSetStartngItems] = 1;
		}
		
		initialization = false;
		SaveStats();
	}
	
	// the four colour groups of the customization, by group number - 1
	static List<CustomColor>[] ColorGroups() { return new List<CustomColor>[]{ CustomizationColors.customColors, CustomizationColors.customColors_2, CustomizationColors.customColors_3, CustomizationColors.customColors_Eye }; }
	
	static List<int> LoadInts(string key)
	{
		List<int> ints = new List<int>();
		foreach (string number in PlayerPrefs.GetString(key).Split(new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries))
			ints.Add(int.Parse(number));
		return ints;
	}
	
	public static void SaveStats()
	{
		if (initialization) return;	//nothing to write before the profile is loaded
		for (int m = 0; m < bestScores.Count; m++) stats[(int)Stat.monster_1_bScore + m] = bestScores[m];
		for (int i = 0; i < stats.Count; i++) PlayerPrefs.SetFloat("stat_" + i, stats[i]);
		for (int c = 0; c < caughtColumns.Count; c++)
			PlayerPrefs.SetString("caughtColumn_" + (c + 1), string.Join(",", caughtColumns[c].Select(s => s.specieType + "," + s.row + "," + s.column).ToArray()));
		PlayerPrefs.SetString("bugCoinsActives", string.Join(",", bugCoinsActives.Select(a => a.ToString()).ToArray()));
		PlayerPrefs.SetString("ownedItems", string.Join(",", ownedItems.Select(v => (int)v.x + "," + (int)v.y).ToArray()));
		PlayerPrefs.SetString("gainedItems", string.Join(",", gainedItems.Select(v => (int)v.x + "," + (int)v.y).ToArray()));
		for (int m = 1; m <= customSavedSkins_Ints.Count; m++){
			string savedMonster = "SavedMonster" + m.ToString("00");
			PlayerPrefs.SetInt(savedMonster + "CustomSkin", customSavedSkins_Ints[m - 1]);
			PlayerPrefs.SetInt(savedMonster + "Custom1Color", customSavedColors_1_Ints[m - 1]);
			PlayerPrefs.SetInt(savedMonster + "Custom2Color", customSavedColors_2_Ints[m - 1]);
			PlayerPrefs.SetInt(savedMonster + "Custom3Color", customSavedColors_3_Ints[m - 1]);
			PlayerPrefs.SetInt(savedMonster + "CustomEyesColor", customSavedColors_Eyes_Ints[m - 1]);
		}
		PlayerPrefs.SetString("boughtSkins", string.Join(",", CustomizationSkins.customSkins.Where(s => s.isBought).Select(s => s.skinIndex.ToString()).ToArray()));
		List<CustomColor>[] colorGroups = ColorGroups();
		for (int g = 0; g < colorGroups.Length; g++)
			PlayerPrefs.SetString("boughtColors_" + (g + 1), string.Join(",", colorGroups[g].Where(cc => cc.isBought).Select(cc => cc.colorIndex.ToString()).ToArray()));
		PlayerPrefs.Save();
	}
	
	// Dresses the monster of loadedMonster and sets up the round; HideAndSeek.SetBugs comes next.
	public void SetLoadedMonster()
	{
		monster = monsterDefs[loadedMonster - 1];
		bugsDoneInPlaythrough = 0;
		Statics.bugTypes.Clear();
		Statics.bugTypes.AddRange(monster.bugTypes);
		Statics.monsterAudioDef = monster.audioDef;
		Statics.bestScore = bestScores[loadedMonster - 1];
		GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().bugFlyingSpeed = monster.bugFlyingSpeedAndroid;
		
		MonsterController monsterController = GameObject.Find("__MonsterController").GetComponent<MonsterController>();
		monsterController.StartCoroutine(monsterController.SetMonsterMtl(monsterMtl, monster.environment, monster.usedMesh, monster.hasTail, monster.eyes.Count));
		monsterController.SetMonsterEyelidMtl(monsterEyelidsMtl);
		monsterController.SetMonsterEyeMtl(monsterEyeMtl);
		monsterEyeMtl.SetColor("_Color", monster.irisColor);
		monsterController.SetMonsterEyeStates(monster.eyes);
		monsterController.SetMonsterTeeth(monster.teeth);
		monsterController.SetPolypHats(monster.polypHatMesh, monster.polypHatOffset, monster.polypHatMat);
		monsterController.StartCoroutine(monsterController.SetMonsterPolypDynamics(monster.polypDynamics, monster.headLocalOffset, monster.polypsGrowth));
		monsterController.SetGrowth(monster.growth, monster.armsGrowth, monster.feetGrowth, monster.trunkGrowth);
		monsterController.SetupAnimNodes(monster.hasTail);
		// CheckForCustomSkin reads the saved customization keys next, so they must be current
		SaveStats();
	}
	
	public static void BugCaught(BugSpecies species)
	{
		caughtInPlaythrough.Add(species);
		caughtInPlaythroughNo++;
		BugHuntOver(species, true);
	}
	
	public static void BugEscaped(BugSpecies species)
	{
		BugHuntOver(species, false);
	}
	
	// Marks the bug's icon in the hidden row; the round ends once every hidden bug is caught or gone.
	// The totals (AddToTotalBugs) are counted when the finish screen awards the caught bugs.
	static void BugHuntOver(BugSpecies species, bool caught)
	{
		int hiddenIndex = hiddenSpecies.IndexOf(species);
		if (hiddenIndex >= 0 && hiddenIndex < hiddenGuiBugs.Count && hiddenGuiBugs[hiddenIndex])
			hiddenGuiBugs[hiddenIndex].GetComponent<Bug>().Iconize(caught);
		bool gameFinished = ++bugsDoneInPlaythrough >= hiddenSpecies.Count && !Statics.finishedPlay;
		GameObject.Find("__MonsterController").GetComponent<MonsterController>().BugHuntEnded(caught, gameFinished);
		if (gameFinished){
			GUI_Control guiControl = GameObject.Find("UI Root").GetComponent<GUI_Control>();
			guiControl.StartCoroutine(guiControl.FinishPlay(caughtInPlaythrough));
		}
	}
	
	public static void AddToTotalBugs(BugSpecies species)
	{
		stats[(int)Stat.totalBugsHunted]++;
		if (species.specieType == 1) stats[(int)Stat.totalOrangeBugsHunted]++;
		else if (species.specieType == 2) stats[(int)Stat.totalPurpleBugsHunted]++;
		else if (species.specieType == 3) stats[(int)Stat.totalBlueBugsHunted]++;
		else if (species.specieType == 4) stats[(int)Stat.totalRedBugsHunted]++;
		else if (species.specieType == 5) stats[(int)Stat.totalGreenBugsHunted]++;
	}
	
	public static void AddToSmallestColumn(BugSpecies species)
	{
		List<BugSpecies> smallest = caughtColumn_1;
		foreach (List<BugSpecies> caughtColumn in caughtColumns)
			if (caughtColumn.Count < smallest.Count) smallest = caughtColumn;
		smallest.Add(species);
	}
	
	public static void IndexCaughtSpecies()
	{
		for (int i = 0; i < caughtSpecies.Count; i++) caughtSpecies[i].caughtIndex = i;
	}
	
	public static int FindLargestColumnSize()
	{
		int largest = 0;
		foreach (List<BugSpecies> caughtColumn in caughtColumns) largest = Mathf.Max(largest, caughtColumn.Count);
		return largest;
	}
	
	public static void RemoveCollected()
	{
		caughtSpecies.RemoveAll(species => species.collected);
		foreach (List<BugSpecies> caughtColumn in caughtColumns) caughtColumn.RemoveAll(species => species.collected);
	}
	
	// Same merge as the gained items: an item already owned gets the amount added.
	public static void AddToOwnedItems(Vector2 item)
	{
		for (int i = 0; i < ownedItems.Count; i++)
			if (ownedItems[i].x == item.x){
				ownedItems[i] = new Vector2(item.x, ownedItems[i].y + item.y);
				return;
			}
		ownedItems.Add(item);
	}
	
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayerRecursively(child.gameObject, layer);
	}
	
	//settings: 0 = on, -1 = off; kept at once
	public static void TurnMusic(bool on)
	{
		stats[(int)Stat.musicOn] = on ? 0 : -1;
		SaveStats();
		AudioSource music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
		music.volume = maxMusicVolume;
		if (!on) music.Stop();
		else if (!music.isPlaying) music.Play();
	}
	
	public static void TurnSfx(bool on)
	{
		stats[(int)Stat.sfxOn] = on ? 0 : -1;
		SaveStats();
		SoundManager.SetSFXOn(on);
	}
	
	public static void SetMusicAndSfx()
	{
		TurnMusic(stats[(int)Stat.musicOn] == 0);
		TurnSfx(stats[(int)Stat.sfxOn] == 0);
	}
	
	// There is no device to measure, so every device gets the high textures. Then the same steps
	// as GUI_Control.MonsterReady takes when the quality is known.
	public IEnumerator CheckQuality()
	{
		GUI_Control.quality = "High";
		stats[(int)Stat.quality] = 1;
		SetLoadedMonster();
		GameObject.Find("__Gameplay").GetComponent<HideAndSeek>().SetBugs();
		yield return new WaitForSeconds(1);
		GUI_Control guiControl = GameObject.Find("UI Root").GetComponent<GUI_Control>();
		yield return guiControl.StartCoroutine(guiControl.RemoveQualityMenu());
	}
	
	// The settings switch: High and Low take turns; the textures follow at the next monster load.
	public void ArbitraryQuality()
	{
		GUI_Control.quality = GUI_Control.quality == "High" ? "Low" : "High";
		stats[(int)Stat.quality] = GUI_Control.quality == "High" ? 1 : 2;
		SaveStats();
	}
	
	// Channels 1 to 3 tint the custom skin, 4 the eyes. Only a bought colour becomes the current
	// one, which the colour cooldown and the skin buttons go back to.
	public void SetCustomColor(int channel, Color color, bool isBought)
	{
		if (channel == 4){
			monsterEyeMtl.SetColor("_Color", color);
			if (isBought) currentEyeClr = color;
			return;
		}
		string channelName = channel == 1 ? "_ChanelRed" : channel == 2 ? "_ChanelGreen" : "_ChanelBlue";
		monsterCustomMtl.SetColor(channelName, color);
		monsterCustomEyelidsMtl.SetColor(channelName, color);
		if (isBought){
			if (channel == 1) currentColor_1 = color;
			else if (channel == 2) currentColor_2 = color;
			else currentColor_3 = color;
		}
	}
	
	// Buttons Nm1 to Nm5: nothing in the game says what they set.
	public void SetNm1() {}
	public void SetNm2() {}
	public void SetNm3() {}
	public void SetNm4() {}
	public void SetNm5() {}
}
