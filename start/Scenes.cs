// What the scenes hold: the objects the scripts find by name, with their real components and the
// inspector fields their jobs read. Art is a blank placeholder. Level 0 is the first scene: the
// "UI Root" (kept across loads by GUI_Control) with the managers under it, and the menu's world;
// level 1 is the menu's world again, level 2 the monster's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static void Boot()
	{
		Engine.levels[1] = MenuWorld;
		Engine.levels[2] = MonsterWorld;
		Engine.Load(() =>
		{
			UiRoot();
			MenuWorld();
		});
	}

	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent;
		return go;
	}

	static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	static GameObject Prefab(string name, params Type[] components) { return Engine.Asset(new GameObject(name, components)); }

	/// <summary>A child at the path under parent, made where missing.</summary>
	static GameObject Path(Transform parent, string path, params Type[] components)
	{
		foreach (string part in path.Split('/'))
			parent = parent.Find(part) ?? Obj(part, parent).transform;
		foreach (Type t in components)
			parent.gameObject.AddComponent(t);
		return parent.gameObject;
	}

	/// <summary>A colour group of the customization: the first colour is free.</summary>
	static CustomColor[] Colors(int group)
	{
		return new[] { Color.white, Color.red, Color.green, Color.yellow }.Select((c, i) => new CustomColor { colorIndex = i, color = c, colorGroup = group, isBought = i == 0, coinPrice = 100 * i, fvCoinPrice = 50 * i, gemPrice = i }).ToArray();
	}

	static Material Mtl(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }

	static UILabel Label(Transform parent, string path) { return Get<UILabel>(Path(parent, path)); }

	static void UiRoot()
	{
		GameObject root = Obj("UI Root", null);
		Transform r = root.transform;
		GameObject uber = Obj("__UberManager", r, typeof(UberManager), typeof(BugsManager), typeof(Statics), typeof(ConsumableItems), typeof(CustomizationSkins), typeof(CustomizationColors), typeof(GUI_LabelReader));
		BugsManager bugs = uber.GetComponent<BugsManager>();
		bugs.bugPrefab = bugs.defaultBugPrefab = BugPrefab();
		uber.GetComponent<ConsumableItems>().consumableItems = Enum.GetNames(typeof(ItemNames)).Select(n => new ConsumableItem { name = n }).ToArray();
		CustomizationColors colors = uber.GetComponent<CustomizationColors>();
		colors.customColors_ = Colors(1);
		colors.customColors_2_ = Colors(2);
		colors.customColors_3_ = Colors(3);
		colors.customColors_Eye_ = Colors(4);
		uber.GetComponent<CustomizationSkins>().customSkins_ = Enumerable.Range(0, 3).Select(i => new CustomSkin { skinIndex = i, skin = "skin_0" + i, isBought = i == 0, coinPrice = 500 * i, fvCoinPrice = 250 * i, gemPrice = 5 * i }).ToArray();
		UberManager um = uber.GetComponent<UberManager>();
		um.mainLight = Obj("MainLight", uber.transform, typeof(Light)).GetComponent<Light>();
		um.monsterMtl = Mtl("Monster");
		um.monsterEyelidsMtl = Mtl("MonsterEyelids");
		um.monsterEyeMtl = Mtl("MonsterEye");
		um.monsterCustomMtl = Mtl("MonsterCustom");
		um.monsterCustomEyelidsMtl = Mtl("MonsterCustomEyelids");
		um.trunkMtl = Mtl("Trunk");
		um.bkgndMtl = Mtl("Background");
		Obj("MusicManager", r, typeof(AudioSource), typeof(MusicPlayer));
		Obj("AdManager", r, typeof(AdManager));
		Obj("KamcordPrefab", r, typeof(Kamcord));
		Obj("UnibillManager", r, typeof(UnibillManager));
		Obj("Focuser", r);

		Camera guiCam = Obj("Camera", r, typeof(Camera)).GetComponent<Camera>();
		guiCam.orthographic = true;
		guiCam.orthographicSize = 1f;
		GUI_Control gui = root.AddComponent<GUI_Control>();
		root.AddComponent<InputController>();
		gui.nGuiCam_ = guiCam;
		gui.referenceAtlas = Obj("ReferenceAtlas", r, typeof(UIAtlas)).GetComponent<UIAtlas>();
		Resources.assets["Atlas_HD"] = Resources.assets["Atlas_SD"] = Prefab("Atlas", typeof(UIAtlas));
		MySpriteManager sprites = Prefab("SpriteManager", typeof(MySpriteManager)).GetComponent<MySpriteManager>();
		sprites.bugSprites_ = Enumerable.Range(0, 14 * 5).Select(i => new Sprite()).ToArray();
		sprites.indicatorSprites_ = new[] { new Sprite(), new Sprite() };
		sprites.itemSprites_ = Enum.GetNames(typeof(ItemNames)).Select(n => new Sprite { name = n }).ToArray();
		Resources.assets["SpriteManager_HD"] = Resources.assets["SpriteManager_SD"] = sprites.gameObject;

		foreach (Containers c in Enum.GetValues(typeof(Containers)))
		{
			GameObject container = Obj("Container_" + c, r, typeof(GUI_Container), typeof(UIPlayTween), typeof(TweenPosition));
			container.GetComponent<TweenPosition>().duration = 0.5f;
			container.GetComponent<UIPlayTween>().tweenTarget = container;
			gui.menuContainers.Add(container);
		}
		Transform background = (gui.backgroundContainer = gui.menuContainers[(int)Containers.Background]).transform;
		GUI_Background bg = Get<GUI_Background>(background.gameObject);
		bg.logo = Path(background, "Logo", typeof(UITexture), typeof(TweenAlpha));
		bg.mainBackground = Path(background, "MainBackground", typeof(UITexture));
		bg.storageBackground = Path(background, "StorageBackground", typeof(UITexture));
		gui.dimmer = Path(r, "Dimmer", typeof(UIPlayTween)).GetComponent<UIPlayTween>();
		Path(gui.dimmer.transform, "Panel_Dimmer/Txtr_Logo", typeof(UITexture));
		Path(gui.dimmer.transform, "Panel_Dimmer/Txtr_Background", typeof(UITexture));
		gui.monsterSelectBtns = Enumerable.Range(1, 6).Select(m => Path(gui.menuContainers[(int)Containers.Monsters].transform, "Btn_Monster_" + m, typeof(UITexture), typeof(GUI_MonsterBtnTex)).GetComponent<GUI_MonsterBtnTex>()).ToArray();
		gui.qualitySwitch = Path(r, "Lbl_Quality", typeof(UILabel), typeof(GUI_QualitySwitch)).GetComponent<GUI_QualitySwitch>();
		Path(gui.menuContainers[(int)Containers.MainMenu].transform, "Panel_MainMenu/Btn_Rate");
		GUI_Container inGame = gui.menuContainers[(int)Containers.InGame].GetComponent<GUI_Container>();
		inGame.myPanels = new[] { Path(inGame.transform, "Panel_InGame"), Path(inGame.transform, "Panel_Help") };
		gui.tutorialSwitch = Path(r, "Panel_Tutorial", typeof(GUI_AllTutorials)).GetComponent<GUI_AllTutorials>();
		gui.tutorialSwitch.tutMain = Path(gui.tutorialSwitch.transform, "Tut_Main");
		InGame(gui, inGame.myPanels[0].transform);
	}

	/// <summary>A carousel: the panel with GUI_Carousel and its tween, the Carrier, and the first button.</summary>
	static GameObject Carousel(Transform parent, string name, string button, params Type[] components)
	{
		GameObject btn = Path(parent, name + "/Carrier/" + button, components.Concat(new[] { typeof(UISprite), typeof(BoxCollider), typeof(GUI_CarouselBtn) }).ToArray());
		GUI_Carousel c = Path(parent, name, typeof(GUI_Carousel), typeof(TweenPosition)).GetComponent<GUI_Carousel>();
		c.carrier = btn.transform.parent;
		c.orderedButtons.Add(btn);
		c.sideBtnsOffset = 100f;
		c.centralBtnScale = 1f;
		c.sideBtnsScale = c.sideBtnsAlpha = 0.5f;
		return c.gameObject;
	}

	/// <summary>The price tag of a skin or colour button.</summary>
	static void Price(Transform btn, out GameObject parent, out GameObject coin, out GameObject gem, out UILabel label)
	{
		parent = Path(btn, "Price");
		coin = Path(btn, "Price/Sprt_Coin");
		gem = Path(btn, "Price/Sprt_Gem");
		label = Label(btn, "Price/Lbl_Price");
	}

	/// <summary>The in-game panel: buttons, and the item, skin and colour carousels.</summary>
	static void InGame(GUI_Control gui, Transform panel)
	{
		GUI_IngameBtnsSetter set = Get<GUI_IngameBtnsSetter>(panel.gameObject);
		set.helpBtn = Path(panel, "Btn_Help");
		set.kamcordButton = Path(panel, "Btn_Kamcord");
		set.storageBtn = gui.storageIcon = Path(panel, "Btn_Storage", typeof(TweenColor), typeof(UIPlayTween));
		gui.tutorialHand = Path(panel, "Tut_Hand/Sprt_Hand");
		Path(panel, "Confetti - Stars PS", typeof(ParticleSystem));
		Path(panel, "XrayGraphics", typeof(GUI_Xray));
		gui.tutorialLbl = Label(panel, "Lbl_Tutorial").gameObject;
		gui.hiddenBugsHolder = Path(panel, "HiddenBugs").transform;
		gui.bugCell = Prefab("BugCell", typeof(GUI_BugCell));
		GUI_BugTransformer transformer = new GameObject("BugTransformer", typeof(GUI_BugTransformer)).GetComponent<GUI_BugTransformer>();
		transformer.visibilator = Path(transformer.transform, "Visibility", typeof(GUI_BugVisibility)).GetComponent<GUI_BugVisibility>();
		transformer.visibilator.myTransformer = transformer;
		gui.bugTransformer = Engine.Asset(transformer.gameObject);
		set.customizeBtn = Path(panel, "Btn_Customize", typeof(UISprite));
		set.skinsBtn = Path(panel, "Btn_Skins");
		set.skinSelectionIndicator = Path(panel, "Sprt_SkinSelection");
		set.skinTutSelect = Path(panel, "Tut_SkinSelect");
		set.message = Path(panel, "Message", typeof(UIPlayTween), typeof(TweenScale));
		Path(set.message.transform, "Lbl_Message", typeof(UILabel), typeof(GUI_Label));
		Path(set.message.transform, "Btn_Yes", typeof(GUI_ButtonEvent), typeof(GUI_ItemConfirmPchsButton));
		set.message.SetActive(false);
		set.coinsLabel = Label(panel, "Lbl_Coins").gameObject;
		set.gemsLabel = Label(panel, "Lbl_Gems").gameObject;
		set.topLeftHolderTwn = Path(panel, "TopLeft", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.topRightHolderTwn = Path(panel, "TopRight", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.coinsTwn = Path(panel, "Coins", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.bottomLeftHolderTwn = Path(panel, "BottomLeft", typeof(TweenPosition)).GetComponent<TweenPosition>();
		set.selectionIndicator = Path(panel, "SelectionIndicator", typeof(TweenPosition)).GetComponent<TweenPosition>();
		gui.itemCarousel = Carousel(panel, "Carousel_Items", "Item_01", typeof(GUI_ItemSprite), typeof(UI2DSprite));
		Path(gui.itemCarousel.transform, "Carrier/Item_Default", typeof(UI2DSprite), typeof(BoxCollider), typeof(GUI_CarouselBtn), typeof(GUI_ItemSprite)).SetActive(false);
		foreach (string item in new[] { "Item_01", "Item_Default" })
		{
			Path(gui.itemCarousel.transform, "Carrier/" + item + "/Sprt_ItemAmtBkgnd", typeof(UISprite));
			Label(gui.itemCarousel.transform, "Carrier/" + item + "/Lbl_ItemAmt");
		}
		set.itemCarouselTween = gui.itemCarousel.GetComponent<TweenPosition>();
		gui.skins_Carousel = Carousel(panel, "Carousel_Skins", "Skin_01", typeof(GUI_SkinBtn));
		set.skinCarouselTwn = gui.skins_Carousel.GetComponent<TweenPosition>();
		GUI_SkinBtn skin = gui.skins_Carousel.GetComponentInChildren<GUI_SkinBtn>();
		skin.mySkinSprite = skin.GetComponent<UISprite>();
		skin.myPanel = set;
		Price(skin.transform, out skin.myPriceParent, out skin.myCoinIcon, out skin.myGemIcon, out skin.myPriceLbl);
		GameObject[] carousels = new GameObject[4], buttons = new GameObject[4];
		for (int g = 1; g <= 4; g++)
		{
			string n = g < 4 ? "_0" + g : "_Eye";
			carousels[g - 1] = Carousel(panel, "Carousel_Color" + n, "Color_01", typeof(GUI_ColorBtn));
			GUI_ColorBtn color = carousels[g - 1].GetComponentInChildren<GUI_ColorBtn>();
			color.colorGroup = g;
			color.applyTo = (ApplyTo)(g - 1);
			color.myColorSprite = color.GetComponent<UISprite>();
			color.myPanel = set;
			Price(color.transform, out color.myPriceParent, out color.myCoinIcon, out color.myGemIcon, out color.myPriceLbl);
			buttons[g - 1] = Path(panel, "Btn_Color" + n, typeof(GUI_ButtonEvent), typeof(UIPlaySound));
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
		set.colorSelectTuts = Enumerable.Range(1, 4).Select(g => Path(panel, "Tut_ColorSelect_" + g)).ToArray();
	}

	static GameObject MainCamera()
	{
		GameObject cam = Obj("_Camera_Main", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -30f);
		return cam;
	}

	/// <summary>The bug: body, package, wings and glow, with particle prefabs for each size.</summary>
	static GameObject BugPrefab()
	{
		GameObject go = new GameObject("Bug", typeof(Bug), typeof(Animation), typeof(SphereCollider));
		Transform t = go.transform;
		Bug bug = go.GetComponent<Bug>();
		bug.bugBody = Path(t, "Body", typeof(SpriteRenderer));
		bug.bugPackage = Path(t, "Package");
		bug.glow = Path(t, "Glow");
		bug.iceCube = Path(t, "IceCube");
		bug.bugsConnection = Path(t, "Connection");
		bug.wings = new[] { Path(t, "Wing_L", typeof(MeshRenderer)), Path(t, "Wing_R", typeof(MeshRenderer)) };
		bug.bugMtls = Enumerable.Range(0, 6).Select(i => Mtl("Bug_" + i)).ToArray();
		bug.flyingAnim = new AnimationClip { name = "bug_fly" };
		bug.flyingPtSmall = bug.flyingPtMedium = bug.flyingPtLarge = bug.hitPtSmall = bug.hitPtMedium = bug.hitPtLarge = bug.icePtSmall = bug.icePtMedium = bug.icePtLarge = bug.unpackPtSmall = bug.unpackPtMedium = bug.unpackPtLarge = Prefab("Particles", typeof(ParticleSystem));
		return Engine.Asset(go);
	}

	static void MenuWorld()
	{
		MainCamera();
	}

	/// <summary>A hiding place: a sphere collider and a renderer, as HideAndSeek sets them up.</summary>
	static GameObject Place(Transform parent, string path) { return Path(parent, path, typeof(SphereCollider), typeof(MeshRenderer)); }

	/// <summary>A bug's flight path: an animated parent whose first child carries the bug.</summary>
	static Transform[] BugPaths(Transform parent, string name, int count)
	{
		return Enumerable.Range(1, count).Select(i => Path(parent, name + "_" + i, typeof(Animation))).Select(p =>
		{
			Path(p.transform, "Bug", typeof(BugCollider), typeof(SphereCollider)).layer = (int)Layers.Bugs;
			return p.transform;
		}).ToArray();
	}

	static BehaviourData Bhv(string name, BehaviourData.Eyes eyes = BehaviourData.Eyes.AtFront, BehaviourData.Head head = BehaviourData.Head.FollowSightStraight, BehaviourData.Face face = BehaviourData.Face.Default, bool dancing = false)
	{
		return new BehaviourData { name = name, eyes = eyes, head = head, face = face, browsingFace = face, eyelids = BehaviourData.Eyelids.Default, eyelidSpeed = 5f, blinking = true, dancing = dancing };
	}

	/// <summary>Level 2: the monster's world.</summary>
	static void MonsterWorld()
	{
		GameObject cam = MainCamera();
		Path(cam.transform, "prt_snow", typeof(ParticleSystem));
		CameraControl camControl = Get<CameraControl>(cam);
		Obj("_Lights", null, typeof(Light));
		Obj("Quad_Background", null, typeof(MeshRenderer));
		Obj("Trunk", null, typeof(MeshRenderer));
		Obj("BugExtraEffects", null, typeof(GUI_BugExtraEffects));
		Obj("GUI_EyeTarget", null);
		Obj("LocalInputPlane", null, typeof(BoxCollider)).layer = (int)Layers.LocalInput;
		foreach (string limit in new[] { "Limit_Mouth", "Limit_Eyes_L", "Limit_Eyes_S", "Limit_Polyps", "Limit_Toes" })
			Obj(limit, null);
		Obj("DebugCntrlSphere", null, typeof(MeshRenderer));
		Obj("DebugBhvSphere", null, typeof(MeshRenderer));

		Transform mc = Obj("__MonsterController", null, typeof(MonsterController), typeof(MonsterBehaviour), typeof(MonsterAudio), typeof(MonsterDance), typeof(DynamicBone)).transform;
		MonsterController m = mc.GetComponent<MonsterController>();
		m.dynamicPolyp = mc.GetComponent<DynamicBone>();
		m.eyeTgt = Path(mc, "EyeTarget").transform;
		m.staticTargetFront = Path(mc, "StaticTargetFront").transform;
		m.staticTargetFront.position = new Vector3(0f, 0f, -10f);
		m.playerHeadTarget = Path(mc, "PlayerHeadTarget").transform;
		m.playerEyesTarget = Path(mc, "PlayerEyesTarget").transform;
		m.fingerEyeTgt = Path(mc, "FingerEyeTarget").transform;
		m.headTgt = Path(mc, "HeadTarget").transform;
		m.head_eye_tgt = Path(mc, "Head-Eye_Target", typeof(HeadTarget)).transform;
		m.headEyeOffsetTgt = Path(mc, "Head-Eye_OffsetTarget").transform;
		m.camTarget = Path(mc, "CamTarget", typeof(CamTarget)).GetComponent<CamTarget>();
		m.camTarget.cam = camControl;
		camControl.target = m.camTarget.transform;
		camControl.camReactionLimit = Path(mc, "CamReactionLimit").transform;
		m.mouthOpenAnimation = new AnimationClip { name = "mouth_open" };
		m.mouthCloseAnimation = new AnimationClip { name = "mouth_close" };
		m.tongueIn_OutAnimation = new AnimationClip { name = "tongue_in_out" };
		m.discoDanceAnimation = new AnimationClip { name = "disco_dance" };
		m.finishAnimation = new AnimationClip { name = "finish" };

		// The monster: one body mesh per monster, the skeletons, and the bones the code looks up.
		Transform body = Path(mc, "Monster", typeof(Animation)).transform;
		m.monster = body.gameObject;
		m.monsterMeshes = Enumerable.Range(1, 6).Select(i => Path(body, "monster_0" + i + "_mesh", typeof(SkinnedMeshRenderer))).ToArray();
		Path(body, "Monster_Skeleton");
		Path(body, "Monster_SkeletonTail");
		m.tongueMesh = Path(body, "Tongue", typeof(SkinnedMeshRenderer));
		m.belly = Path(body, "Root/Bn_Belly", typeof(BoxCollider)).transform;
		mc.GetComponent<MonsterDance>().belly = m.belly;
		m.head = Path(m.belly, "Bn_Head", typeof(BoxCollider)).transform;
		m.head.gameObject.layer = (int)Layers.Head;
		Path(m.head, "Monster_Skull_1eye");
		Path(m.head, "Monster_Skull_2eyes");
		m.jaw = Path(m.head, "Jaw").transform;
		m.jawAnim = Path(m.head, "JawAnim").transform;
		m.jawHeadClosed = Path(m.head, "JawClosed").transform;
		m.jawHeadNormal = Path(m.head, "JawNormal").transform;
		m.jawDriver = Path(m.head, "JawDriver").transform;
		m.morpher_U = Path(m.head, "Morpher_U").transform;
		m.morpher_Puke = Path(m.head, "Morpher_Puke").transform;
		m.mouthCloser = Path(m.head, "MouthCloser", typeof(BoxCollider)).GetComponent<BoxCollider>();
		m.mouthOpener = Path(m.head, "MouthOpener", typeof(BoxCollider)).GetComponent<BoxCollider>();
		m.feetReturner = Path(body, "FeetReturner", typeof(MeshCollider)).GetComponent<MeshCollider>();
		m.teeth = Enumerable.Range(1, 10).Select(i => Path(m.head, "Tooth_" + i)).ToArray();

		// Lips: each auto lip holds its node two levels down and pairs with an upper and a lower lip.
		m.lipsParent = Path(m.head, "Lips").transform;
		m.upperLipsParent = Path(m.head, "UpperLips").transform;
		m.lowerLipsParent = Path(m.head, "LowerLips").transform;
		for (int i = 1; i <= 7; i++)
		{
			Path(m.lipsParent, "Lip_" + i + "/Offset/Node");
			Path(m.upperLipsParent, "Lip_" + i);
			Path(m.lowerLipsParent, "Lip_" + i);
		}

		// Eyes: one per side, each with its lids, stretchers and a hiding place.
		m.eyesParent = Path(m.head, "Eyes").transform;
		foreach (string side in new[] { "Left", "Right", "Center" })
		{
			Eye eye = Path(m.eyesParent, "Eye_" + side, typeof(Eye)).GetComponent<Eye>();
			eye.eyeSide = side;
			eye.eyeball = Path(eye.transform, "Eyeball", typeof(MeshRenderer)).transform;
			eye.eyelidUp = Path(eye.transform, "EyelidUp").transform;
			eye.eyelidDown = Path(eye.transform, "EyelidDown").transform;
			eye.eyelidStretcherUp = Path(eye.transform, "EyelidStretcherUp").transform;
			eye.eyelidStretcherDown = Path(eye.transform, "EyelidStretcherDown").transform;
			eye.eyelidMeshes = new[] { Path(eye.transform, "EyelidMesh", typeof(SkinnedMeshRenderer)) };
			eye.myHidingPlaces.Add(Place(eye.transform, "HidingPlace_Eye"));
		}

		// Polyps: each base holds the polyp, whose children are its hiding place and its hat.
		Transform polyps = Path(m.head, "Polyps").transform;
		m.polypParents.Add(polyps);
		for (int i = 1; i <= 6; i++)
		{
			Transform polyp = Path(polyps, "PolypBase_" + i + "/Polyp").transform;
			Place(polyp, "HidingPlace_Polyp");
			Path(polyp, "Hat", typeof(MeshFilter), typeof(MeshRenderer), typeof(PolypHatOffset));
		}

		// Feet: each with its toes (nodes) and a hiding place per toe.
		foreach (string side in new[] { "L", "R" })
		{
			FootInfo foot = Path(m.belly, "Foot_" + side, typeof(FootInfo), typeof(BoxCollider)).GetComponent<FootInfo>();
			foot.gameObject.layer = (int)Layers.FootSearch;
			foot.side = side;
			m.feetSearchs.Add(foot.transform);
			m.feet.Add(foot.transform);
			for (int i = 1; i <= 3; i++)
			{
				Transform toe = Path(foot.transform, "Toe_" + i, typeof(BoxCollider), typeof(Node)).transform;
				toe.gameObject.layer = (int)Layers.Toes;
				foot.myColliders.Add(toe);
				foot.myHidingPlaces.Add(Place(toe, "HidingPlace_Toe"));
			}
		}

		// The animated nodes (arms, tongue) with their places, found by name; the tongue's is tagged so.
		foreach (string n in new[] { "Arm_L", "Arm_R", "Tongue" })
		{
			AnimatedNode node = Path(n == "Tongue" ? m.head : m.belly, n, typeof(AnimatedNode), typeof(BoxCollider)).GetComponent<AnimatedNode>();
			node.gameObject.layer = (int)Layers.AnimNode;
			node.actionName = n.Replace("_", "");
			node.behaviourName = n == "Tongue" ? "" : "ArmSearchBhv";
			node.myAnimation = new AnimationClip { name = n.ToLower() + "_pull" };
			node.myTargetEye = node.myTargetHead = node.transform;
			node.myHidingPlaces.Add(Place(node.transform, "HidingPlace_" + n));
			if (n != "Tongue")
				m.handColliders.Add(node.transform);
		}
		GameObject.Find("HidingPlace_Tongue").tag = "Tongue";
		Place(m.belly, "Bn_Tail_05/HidingPlace_Tail");
		Path(m.belly, "Bn_Tail_05", typeof(BoxCollider));
		Path(m.belly, "HelperColliderTail", typeof(BoxCollider));

		// Behaviours by the names the code sets them by; the face clips and browse targets they use.
		MonsterBehaviour mb = mc.GetComponent<MonsterBehaviour>();
		mb.faceAnimations = new[] { "default", "smile", "sad", "uu", "meh" }.Select(f => new AnimationClip { name = "face_" + f }).ToArray();
		mb.allBrowseEyeTgts = mb.allBrowseHeadTgts = new[] { "Ceiling_1", "Ceiling_2", "Room_1", "Room_2" }.Select(n => Path(mc, "Browse_" + n).transform).ToArray();
		mb.upperBrowseEyeTgts = mb.upperBrowseHeadTgts = mb.allBrowseEyeTgts.Take(2).ToArray();
		mb.idleBehaviours.Add(Bhv("Idle_01", BehaviourData.Eyes.Browse));
		mb.idleBehaviours.Add(Bhv("Idle_02", BehaviourData.Eyes.UpperBrowse, dancing: true));
		mb.defaultBehaviour = Bhv("DefaultBhv");
		mb.mouthSearchBehaviour = Bhv("MouthSearchBhv", face: BehaviourData.Face.Opened);
		mb.eyeSearchBehaviour = Bhv("EyeSearchBhv", BehaviourData.Eyes.AtRaisingTarget, BehaviourData.Head.AtRaisingTarget);
		mb.armSearchBehaviour = Bhv("ArmSearchBhv", BehaviourData.Eyes.AtRaisingTarget, BehaviourData.Head.AtRaisingTarget);
		mb.camRotateBehaviour = Bhv("CamRotateBhv", BehaviourData.Eyes.AtPlayer, BehaviourData.Head.AtPlayer_Direct);
		mb.headSearchBhv = Bhv("HeadSearchBhv", BehaviourData.Eyes.AtPlayer);
		mb.footSearchBhv = Bhv("FootSearchBhv", BehaviourData.Eyes.Room_1, BehaviourData.Head.Room_1);
		mb.bugHuntBhv = Bhv("BugHuntBhv", BehaviourData.Eyes.Bug);
		mb.bugHuntMopenBhv = Bhv("BugHuntMopenBhv", BehaviourData.Eyes.Bug, face: BehaviourData.Face.Opened);
		mb.smileBhv = Bhv("SmileBhv", face: BehaviourData.Face.Smile);
		mb.fartBhv = Bhv("FartBhv", face: BehaviourData.Face.Uu);
		m.playIdle = true;

		Transform play = Obj("__Gameplay", null, typeof(HideAndSeek), typeof(TutorialManager), typeof(BoxCollider)).transform;
		HideAndSeek hs = play.GetComponent<HideAndSeek>();
		hs.totalBugsNumber = 5;
		hs.mouthHidingPlaces = Enumerable.Range(1, 3).Select(i => Place(m.head, "Mouth/HidingPlace_Mouth_" + i)).ToArray();
		hs.mouthBugAnimParents = BugPaths(play, "MouthBugPath", 2);
		hs.eyeBugAnimParents = BugPaths(play, "EyeBugPath", 2);
		hs.feetBugAnimParents = BugPaths(play, "FeetBugPath", 2);
		hs.polypBugAnimParents = BugPaths(play, "PolypBugPath", 2);
		hs.bugPathAnimations.AddRange(Enumerable.Range(0, 3).Select(i => new AnimationClip { name = "bug_path_" + i }));
		hs.debugIndicator = Path(play, "DebugIndicator", typeof(MeshRenderer));
		hs.bugRejecter = Path(play, "BugRejecter");
		TutorialManager tut = play.GetComponent<TutorialManager>();
		tut.armpitHidingPlace = GameObject.Find("HidingPlace_Arm_R").transform;
		tut.armNode = GameObject.Find("Arm_R").GetComponent<AnimatedNode>();
	}
}
