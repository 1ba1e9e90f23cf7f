// The round: in level 2 where the monster's parts and hiding places sit before the camera, the
// input planes that drags run on and the bugs' flight paths; in UI Root the finished menu with its
// stars, clock and best score.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Puts the child at the path at the given offset in the world from its parent.</summary>
	static void At(Transform parent, string path, float x, float y, float z = 0f) { Path(parent, path).transform.position = parent.position + new Vector3(x, y, z); }

	/// <summary>A view the camera moves to: it looks at the parent from the front.</summary>
	static Transform View(Transform parent) { StaticCamTarget view = Get<StaticCamTarget>(Path(parent, "StaticCamTarget")); view.speed = 2f; return view.transform; }

	/// <summary>The rig stands as the bones' axes say: the spine runs up along -x, the face looks
	/// along +z toward the camera (the head's up, MonsterController.headUp, is the world's left).
	/// The parts spread before the camera, each hiding place but the eyes' 2 in front of its part;
	/// the targets the head and eyes follow are in front of the face.</summary>
	static void Round(MonsterController m, HideAndSeek hs)
	{
		m.belly.parent.rotation = Quaternion.LookRotation(-Vector3.forward, Vector3.left);
		m.blinkingSpeed = 5f;
		m.eyeSpringSpeed = 3f;
		m.headBobSpeed = 2f;
		// The targets stand two thirds of the way to the camera, which the player's targets follow
		// (PlayerTargetFollow): HeadTarget mirrors the eyes' target through the front one, and from
		// the camera's depth the mirror then lands in front of the face, not level with the head.
		foreach (string target in new[] { "EyeTarget", "StaticTargetFront", "FingerEyeTarget", "HeadTarget", "Head-Eye_Target", "Head-Eye_OffsetTarget", "Browse_Room_1", "Browse_Room_2", "Browse_Ceiling_1", "Browse_Ceiling_2", "PlayerHeadTarget", "PlayerEyesTarget" })
			At(m.transform, target, target.EndsWith("_1") ? -5f : target.EndsWith("_2") ? 5f : 0f, target.StartsWith("Browse_Ceiling") ? 9f : 4f, -20f);
		for (int i = 1; i <= 7; i++)
		{
			At(m.upperLipsParent, "Lip_" + i, 1.5f * i - 6f, -2.5f);
			At(m.lowerLipsParent, "Lip_" + i, 1.5f * i - 6f, -2.5f);
		}
		for (int i = 1; i <= 3; i++)
			At(m.head, "Mouth/HidingPlace_Mouth_" + i, 1.5f * i - 3f, -2.5f, -2f);
		foreach (Eye eye in m.eyesParent.GetComponentsInChildren<Eye>())
		{
			At(m.eyesParent, eye.name, eye.eyeSide == "Left" ? -2f : eye.eyeSide == "Right" ? 2f : 0f, 2f);
			// The eye's place sits in the front of the eye, and comes out with the upper lid as it is
			// stretched.
			HidingPlace_Eye place = Get<HidingPlace_Eye>(eye.transform.Find("HidingPlace_Eye").gameObject);
			place.eye = eye.transform;
			place.eyelidNode = eye.eyelidStretcherUp;
			place.bias = 1f;
			place.positionAdjustment = new Vector3(0f, 0f, 1.2f);
		}
		for (int i = 1; i <= 6; i++)
		{
			At(m.head, "Polyps/PolypBase_" + i, 1.2f * i - 4.2f, 4.5f);
			At(m.head, "Polyps/PolypBase_" + i + "/Polyp/HidingPlace_Polyp", 1.2f * i - 4.2f, 4.5f, -2f);
		}
		foreach (FootInfo foot in m.belly.GetComponentsInChildren<FootInfo>())
		{
			At(m.belly, foot.name, foot.side == "L" ? -3f : 3f, -5f);
			foot.myCamStaticTarget = View(foot.transform);
			for (int i = 1; i <= 3; i++)
			{
				At(foot.transform, "Toe_" + i, 1.2f * i - 2.4f, -1.5f);
				At(foot.transform, "Toe_" + i + "/HidingPlace_Toe", 1.2f * i - 2.4f, -1.5f, -2f);
			}
		}
		m.staticCamTargets = new[] { View(m.transform), View(m.head) };
		At(m.transform, "PlayerZLimit", 20f, 4f, -10f);
		At(m.belly, "Arm_L", -7f, -1f);
		At(m.belly, "Arm_R", 7f, -1f);
		At(m.head, "Tongue", -7f, -2f);
		At(m.belly, "Bn_Tail_05", 7f, -5f);
		foreach (AnimatedNode node in m.GetComponentsInChildren<AnimatedNode>())
		{
			node.myHidingPlaces[0].transform.position = node.transform.position + new Vector3(0f, 0f, -2f);
			node.myAnimation.wrapMode = WrapMode.ClampForever;
			m.monster.animation.AddClip(node.myAnimation, node.myAnimation.name);
		}

		// A catch may make the monster laugh; a touch that stops the laugh samples the start poses.
		foreach (LaughingAnimation laugh in new[] { m.laugh_S, m.laugh_M, m.laugh_L, m.laugh_XL })
			laugh.laughAnim = new AnimationClip { name = "laugh" };
		m.startupAnimations = Enumerable.Range(1, 3).Select(i => new AnimationClip { name = "startup_" + i }).ToArray();

		// The polyps' podest opens the head view, the feet returner (the floor) leaves a foot view.
		At(m.head, "Podest", 0f, 4.5f, 1f);
		GameObject podest = m.head.Find("Podest").gameObject;
		podest.AddComponent<BoxCollider>().size = new Vector3(1.5f, 8f, 1f);
		podest.layer = (int)Layers.Podest;
		m.rotationColliders = new[] { podest };
		// In the head view a swipe behind the polyps turns the view, and a tap there leaves it.
		At(m.head, "HeadSwiper", 0f, 3f, 1f);
		MeshCollider swiper = Get<MeshCollider>(m.head.Find("HeadSwiper").gameObject);
		swiper.transform.localScale = new Vector3(12f, 12f, 0.1f);
		swiper.gameObject.layer = (int)Layers.Head_Search;
		m.headSwipers = new[] { swiper };
		m.feetReturner.gameObject.layer = (int)Layers.FeetReturner;

		// The input planes are __Gameplay itself and the local one of the polyps and toes.
		GameObject play = hs.gameObject;
		play.layer = (int)Layers.InputPln;
		play.GetComponent<BoxCollider>().size = GameObject.Find("LocalInputPlane").GetComponent<BoxCollider>().size = new Vector3(200f, 200f, 0.01f);

		// The flight paths, in rows above the monster, each one's clips on its Animation.
		Transform[] paths = hs.mouthBugAnimParents.Concat(hs.eyeBugAnimParents).Concat(hs.feetBugAnimParents).Concat(hs.polypBugAnimParents).ToArray();
		for (int i = 0; i < paths.Length; i++)
		{
			paths[i].position = new Vector3(3f * (i % 8) - 10f, 12f - 3f * (i / 8), -3f);
			foreach (AnimationClip clip in hs.bugPathAnimations)
				paths[i].animation.AddClip(clip, clip.name);
		}
		foreach (AnimationClip clip in hs.bugPathAnimations)
			clip.length = 4f;
		// A found bug comes out once its place is held open for a second; the tutorial's hint nudge
		// of the arm shows the bug for less than that, and it hides again.
		hs.bugActivationTime = 1f;
		hs.bugToStorageCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		hs.GetComponent<TutorialManager>().inputBlocker = Path(hs.transform, "InputBlocker").transform;
	}

	/// <summary>A star of the finished menu: its sprite, glow and particles, found by name.</summary>
	static GUI_Star Star(Transform parent, int starNo)
	{
		GUI_Star star = Get<GUI_Star>(Path(parent, "Star_" + starNo));
		star.starNo = starNo;
		Path(star.transform, "Sprt_Star", typeof(UISprite), typeof(TweenScale), typeof(TweenAlpha), typeof(UIPlayTween));
		Path(star.transform, "ScoreGlow");
		Path(star.transform, "StarParticle", typeof(ParticleSystem));
		return star;
	}

	/// <summary>The round's part of UI Root: the storage icon's particles and the finished menu
	/// (caught count, clock, best score, the five stars and the storage the bugs fly to).</summary>
	static void Finished(GUI_Control gui)
	{
		gui.storageParticles = Path(gui.storageIcon.transform, "Prt_Storage", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		Transform f = gui.menuContainers[(int)Containers.Finished].transform;
		gui.finishedScoreParent = Path(f, "Score");
		gui.caughtBugsLabel = Label(f, "Score/Lbl_CaughtBugs");
		GUI_TimeCounter clock = gui.timeCounter = Get<GUI_TimeCounter>(Path(f, "Score/Clock", typeof(UIPlayTween)));
		clock.timeLabel = Label(clock.transform, "Lbl_Time");
		clock.clockHand = Path(clock.transform, "Hand").transform;
		clock.clockTweener = clock.GetComponent<UIPlayTween>();
		GUI_BestScore best = gui.bestScore = Get<GUI_BestScore>(Path(f, "Score/BestScore"));
		best.bestScoreLabel = Text(best.transform, "Lbl_Best", LabelText.Best, false).gameObject;
		best.bestScoreNoLabel = Label(best.transform, "Lbl_BestNo");
		best.newBestParent = Path(best.transform, "NewBest", typeof(UIPlayTween));
		best.newBestTweener = best.newBestParent.GetComponent<UIPlayTween>();
		best.newBestPrt_1 = Path(best.newBestParent.transform, "Prt_1", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		best.newBestPrt_2 = Path(best.newBestParent.transform, "Prt_2", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		gui.caughtBugsSpawner = Path(f, "CaughtBugs", typeof(GUI_Star));
		gui.finishedStars = Enumerable.Range(1, 5).Select(n => Star(f, n)).ToArray();
		gui.finishButtons = new[] { Path(f, "Buttons") };
		Button(f, "Buttons/Btn_Storage", "Storage");
		Button(f, "Buttons/Btn_Restart", "Restart");
		Button(f, "Buttons/Btn_Home", "Home");
		gui.storageAtFinished = Path(f, "Sprt_Storage", typeof(UISprite), typeof(TweenColor), typeof(UIPlayTween)).transform;
		gui.storageLblAtFinished = StorageLabel(gui.storageAtFinished, "Lbl_Storage");
		// What a bug flies into when the storage is full: each rejecter plays its clip (blank) once.
		gui.bugRejectersFinished = Enumerable.Range(1, 3).Select(n => Path(f, "BugRejecter_" + n, typeof(Animation))).ToArray();
		foreach (GameObject rejecter in gui.bugRejectersFinished)
		{
			rejecter.animation.clip = new AnimationClip { name = "bug_reject", length = 1f };
			rejecter.animation.playAutomatically = false;
		}
		gui.storageTutHand = Path(f, "Tut_StorageHand");
		// The monster's picture, from the art of each monster (blank placeholders).
		Path(f, "Txtr_Monster", typeof(UITexture), typeof(GUI_MonsterFinishTexture));
		foreach (MonsterDef monster in gui.transform.Find("__UberManager").GetComponent<UberManager>().monsterDefs)
			Resources.assets["MonsterButtons_SD/MenuSelect_" + monster.name] = Resources.assets["MonsterFinishImages_SD/MenuSelect_" + monster.name] = new Texture2D(2, 2);
		gui.guiBugsLookAt = Path(f, "BugsLookAt").transform;

		// The hand the tutorials point at a flying bug with.
		GUI_AllTutorials tuts = gui.tutorialSwitch;
		tuts.tutBug = Path(tuts.transform, "Tut_Bug");
		gui.bugTutHand = Path(tuts.tutBug.transform, "Sprt_Hand", typeof(UISprite), typeof(GUI_TutorialCircle)).GetComponent<GUI_TutorialCircle>();
		gui.bugTutHand.tutParent = TutParent.None;
		tuts.tutBug.SetActive(false);
	}
}
