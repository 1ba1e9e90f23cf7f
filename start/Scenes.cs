// What the scenes hold: the objects the scripts find by name, with their real components and the
// inspector fields their jobs read. Art is a blank placeholder. Level 0 is the first scene: the
// "UI Root" (kept across loads by GUI_Control) with the managers under it, the lights (kept too),
// and the menu's world; level 1 is the menu's world again, level 2 the monster's.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static void Boot()
	{
		Engine.levels[1] = MenuWorld;
		Engine.levels[2] = MonsterWorld;
		"Mouth InputPln Eyes Eyelids Podest AnimNode Head Polyps LocalInput InputBlocker FootSearch Toes HidingPlaces Bugs MouthCloser NGUI GuiBugs FeetReturner Belly".Split(' ').CopyTo(LayerMask.names, 8);	// the project's layers (Layers)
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

	/// <summary>A child at the path under parent with the components, each made where missing.</summary>
	static GameObject Path(Transform parent, string path, params Type[] components)
	{
		foreach (string part in path.Split('/'))
			parent = parent.Find(part) ?? Obj(part, parent).transform;
		foreach (Type t in components)
			if (!parent.GetComponent(t))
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

	/// <summary>A label that shows its LabelText line (or, with set false, what the code writes).</summary>
	static GUI_Label Text(Transform parent, string path, LabelText text, bool set = true)
	{
		GUI_Label l = Get<GUI_Label>(Label(parent, path).gameObject);
		l.label = text;
		l.doSetText_ = set;
		return l;
	}

	/// <summary>Hidden until its play tween shows it; played back, it hides again.</summary>
	static GameObject Popup(Transform parent, string path, params Type[] components)
	{
		GameObject p = Path(parent, path, components.Concat(new[] { typeof(UIPlayTween) }).ToArray());
		p.GetComponent<UIPlayTween>().disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
		p.SetActive(false);
		return p;
	}

	/// <summary>A button: its click sends the event through GUI_Control.GuiEvent.</summary>
	static GUI_ButtonEvent Button(Transform parent, string path, string ev, params Type[] components)
	{
		GUI_ButtonEvent b = Path(parent, path, components.Concat(new[] { typeof(UISprite), typeof(BoxCollider), typeof(GUI_ButtonEvent) }).ToArray()).GetComponent<GUI_ButtonEvent>();
		b.@event = ev;
		return b;
	}

	static void UiRoot()
	{
		GameObject root = Obj("UI Root", null);
		Transform r = root.transform;
		GameObject uber = Obj("__UberManager", r, typeof(UberManager), typeof(BugsManager), typeof(Statics), typeof(ConsumableItems), typeof(CustomizationSkins), typeof(CustomizationColors), typeof(GUI_LabelReader));
		BugsManager bugs = uber.GetComponent<BugsManager>();
		bugs.defaultBugPrefab = BugPrefab();
		bugs.bugPrefab = BugPrefab();
		bugs.bugPrefab.GetComponent<Bug>().packaged = true;	// the monster's bugs hide and fly in a package
		uber.GetComponent<ConsumableItems>().consumableItems = Items();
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
		// The lights outlive level loads: a round hangs them on its camera, and each load first
		// takes them off it.
		GameObject.DontDestroyOnLoad(Obj("_Lights", null, typeof(Light)));

		Camera guiCam = Obj("Camera", r, typeof(Camera), typeof(UICamera)).GetComponent<Camera>();
		guiCam.gameObject.layer = (int)Layers.NGUI;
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
		sprites.itemSprites_ = itemNames.Select(n => new Sprite { name = n }).ToArray();
		Resources.assets["SpriteManager_HD"] = Resources.assets["SpriteManager_SD"] = sprites.gameObject;

		foreach (Containers c in Enum.GetValues(typeof(Containers)))
		{
			GameObject container = Obj("Container_" + c, r, typeof(GUI_Container), typeof(UIPlayTween), typeof(TweenPosition));
			container.GetComponent<TweenPosition>().duration = 0.5f;
			container.GetComponent<UIPlayTween>().tweenTarget = container;
			gui.menuContainers.Add(container);
		}
		// The background shows with the main menu from the start; a round shows the monster instead.
		Transform background = (gui.backgroundContainer = gui.menuContainers[(int)Containers.Background]).transform;
		background.GetComponent<GUI_Container>().deactivateAtStart = false;
		gui.menuContainers[(int)Containers.InGame].GetComponent<GUI_Container>().displayBackground = false;
		GUI_Background bg = Get<GUI_Background>(background.gameObject);
		bg.logo = Path(background, "Logo", typeof(UITexture), typeof(TweenAlpha));
		// The menus' background fills the screen: NGUI finds it under a touch that no button takes.
		bg.mainBackground = Path(background, "MainBackground", typeof(UITexture), typeof(BoxCollider));
		bg.mainBackground.layer = (int)Layers.NGUI;
		bg.mainBackground.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.1f);
		bg.storageBackground = Path(background, "StorageBackground", typeof(UITexture));
		gui.dimmer = Path(r, "Dimmer", typeof(UIPlayTween)).GetComponent<UIPlayTween>();
		Path(gui.dimmer.transform, "Panel_Dimmer/Txtr_Logo", typeof(UITexture));
		Path(gui.dimmer.transform, "Panel_Dimmer/Txtr_Background", typeof(UITexture));
		// The monsters' carousel, as the main menu's; the Monsters menu shows its hint until it is swiped.
		Transform monsters = gui.menuContainers[(int)Containers.Monsters].transform;
		GUI_Carousel carousel = MenuCarousel(Path(monsters, "Panel_Monsters").transform, "Carousel", "Btn_Monster_1", typeof(UITexture), typeof(GUI_MonsterBtnTex));
		gui.monsterSelectBtns = Enumerable.Range(1, 6).Select(m =>
		{
			GUI_ButtonEvent b = Button(carousel.carrier, "Btn_Monster_" + m, "Monster", typeof(UITexture), typeof(GUI_MonsterBtnTex), typeof(GUI_CarouselBtn));
			b.sendArgument = true;
			b.argument = m;
			if (m > 1)
				carousel.orderedButtons.Add(b.gameObject);
			return b.GetComponent<GUI_MonsterBtnTex>();
		}).ToArray();
		GUI_CarouselTut carouselTut = Get<GUI_CarouselTut>(monsters.gameObject);
		carouselTut.carouselTut = Path(monsters, "Tut_Carousel", typeof(UISprite));
		carouselTut.carouselTut.SetActive(false);
		GUI_Container inGame = gui.menuContainers[(int)Containers.InGame].GetComponent<GUI_Container>();
		inGame.myPanels = new[] { Path(inGame.transform, "Panel_InGame"), Path(inGame.transform, "Panel_Help") };
		gui.tutorialSwitch = Path(r, "Panel_Tutorial", typeof(GUI_AllTutorials)).GetComponent<GUI_AllTutorials>();
		gui.tutorialSwitch.tutMain = Path(gui.tutorialSwitch.transform, "Tut_Main");
		InGame(gui, inGame.myPanels[0].transform);
		StoragePanel(gui);
		GemStore(gui, r);
		Shops(gui, r);
		Menus(gui, r);
		Finished(gui);
		Tutorials(gui, inGame);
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
		go.layer = (int)Layers.Bugs;
		Transform t = go.transform;
		Bug bug = go.GetComponent<Bug>();
		bug.smallBombRadius = 1;
		bug.bigBombRadius = 2;
		bug.bugBody = Path(t, "Body", typeof(SpriteRenderer));
		bug.bugPackage = Path(t, "Package");
		bug.glow = Path(t, "Glow");
		bug.iceCube = Path(t, "IceCube");
		bug.bugsConnection = Path(t, "Connection");
		bug.wings = new[] { Path(t, "Wing_L", typeof(MeshRenderer)), Path(t, "Wing_R", typeof(MeshRenderer)) };
		bug.bugMtls = Enumerable.Range(0, 6).Select(i => Mtl("Bug_" + i)).ToArray();
		bug.flyingAnim = new AnimationClip { name = "bug_fly" };
		bug.flyingPtSmall = bug.flyingPtMedium = bug.flyingPtLarge = bug.hitPtSmall = bug.hitPtMedium = bug.hitPtLarge = bug.icePtSmall = bug.icePtMedium = bug.icePtLarge = bug.unpackPtSmall = bug.unpackPtMedium = bug.unpackPtLarge = Prefab("Particles", typeof(ParticleSystem), typeof(ParticleAutoDestruct));
		return Engine.Asset(go);
	}

	static void MenuWorld()
	{
		MainCamera();
		BombEffects();
	}
}

