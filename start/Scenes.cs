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

	static UILabel Label(Transform parent, string path) { return Get<UILabel>(Path(parent, path)); }

	static void UiRoot()
	{
		GameObject root = Obj("UI Root", null);
		Transform r = root.transform;
		GameObject uber = Obj("__UberManager", r, typeof(UberManager), typeof(BugsManager), typeof(Statics), typeof(ConsumableItems), typeof(CustomizationSkins), typeof(CustomizationColors), typeof(GUI_LabelReader));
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
		Resources.assets["SpriteManager_HD"] = Resources.assets["SpriteManager_SD"] = Prefab("SpriteManager", typeof(MySpriteManager));

		foreach (Containers c in Enum.GetValues(typeof(Containers)))
		{
			GameObject container = Obj("Container_" + c, r, typeof(GUI_Container), typeof(UIPlayTween), typeof(TweenPosition));
			container.GetComponent<TweenPosition>().duration = 0.5f;
			container.GetComponent<UIPlayTween>().tweenTarget = container;
			gui.menuContainers.Add(container);
		}
		Transform background = gui.menuContainers[(int)Containers.Background].transform;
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
	}

	static void MenuWorld()
	{
		Obj("_Camera_Main", null, typeof(Camera)).tag = "MainCamera";
	}

	static void MonsterWorld()
	{
		MenuWorld();
	}
}
