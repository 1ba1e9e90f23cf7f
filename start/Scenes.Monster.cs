// Level 2: the monster's world.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A hiding place: a sphere collider and a renderer, as HideAndSeek sets them up.</summary>
	static GameObject Place(Transform parent, string path) { return Path(parent, path, typeof(SphereCollider), typeof(MeshRenderer)); }

	/// <summary>A bug's flight path: an animated parent whose first child carries the bug.</summary>
	static Transform[] BugPaths(Transform parent, string name, int count)
	{
		// Builds name_1 to name_count, each with an Animation, and returns their transforms in
		// that order; BugPaths(play, "EyeBugPath", 2) gives EyeBugPath_1 and EyeBugPath_2. ToArray
		// runs the lazy query, so every path and its bug exist once this returns.
		return Enumerable.Range(1, count).Select(i => Path(parent, name + "_" + i, typeof(Animation))).Select(p =>
		{
			// Each path's child Bug carries the colliders on the Bugs layer; the path's transform
			// is returned, not the bug's.
			Path(p.transform, "Bug", typeof(BugCollider), typeof(SphereCollider)).layer = (int)Layers.Bugs;
			return p.transform;
		}).ToArray();
	}

	/// <summary>
	/// Every behaviour gets the same eyelids, eyelid speed 5 and blinking on, and its browsing face
	/// equals its face. Bhv("SmileBhv", face: BehaviourData.Face.Smile) keeps the default eyes
	/// AtFront and head FollowSightStraight and sets both faces to Smile.
	/// </summary>
	static BehaviourData Bhv(string name, BehaviourData.Eyes eyes = BehaviourData.Eyes.AtFront, BehaviourData.Head head = BehaviourData.Head.FollowSightStraight, BehaviourData.Face face = BehaviourData.Face.Default, bool dancing = false)
	{
		return new BehaviourData { name = name, eyes = eyes, head = head, face = face, browsingFace = face, eyelids = BehaviourData.Eyelids.Default, eyelidSpeed = 5f, blinking = true, dancing = dancing };
	}

	/// <summary>Level 2: the monster's world.</summary>
	static void MonsterWorld()
	{
		GameObject cam = MainCamera();
		// The snow particles' object hangs under the camera, so it moves with the camera.
		Path(cam.transform, "prt_snow", typeof(ParticleSystem));
		CameraControl camControl = Get<CameraControl>(cam);
		Obj("Quad_Background", null, typeof(MeshRenderer));
		Obj("Trunk", null, typeof(MeshRenderer));
		BombEffects();
		Obj("GUI_EyeTarget", null);
		// Round finds this plane by name to give it the same 200 by 200 size as __Gameplay, so its
		// name must stay.
		Obj("LocalInputPlane", null, typeof(BoxCollider)).layer = (int)Layers.LocalInput;
		// The limiters bound a drag around the held part; each is off until a drag takes it.
		foreach (string limit in new[] { "Limit_Mouth", "Limit_Eyes_L", "Limit_Eyes_S", "Limit_Polyps", "Limit_Toes" })
		{
			GameObject l = Obj(limit, null, typeof(SphereCollider));
			l.tag = "Limit";
			l.layer = (int)Layers.InputPln;
			// Limit_Mouth gets radius 3, the two Limit_Eyes ones 2.5, and the polyps and toes
			// limits 1.5.
			l.GetComponent<SphereCollider>().radius = limit == "Limit_Mouth" ? 3f : limit.StartsWith("Limit_Eyes") ? 2.5f : 1.5f;
			l.collider.enabled = false;
		}
		Obj("DebugCntrlSphere", null, typeof(MeshRenderer));
		Obj("DebugBhvSphere", null, typeof(MeshRenderer));

		// One object carries the controller and the components it works with; the lookups below
		// take them from it.
		Transform mc = Obj("__MonsterController", null, typeof(MonsterController), typeof(MonsterBehaviour), typeof(MonsterAudio), typeof(MonsterDance), typeof(DynamicBone)).transform;
		MonsterController m = mc.GetComponent<MonsterController>();
		m.dynamicPolyp = mc.GetComponent<DynamicBone>();
		m.eyeTgt = Path(mc, "EyeTarget").transform;
		m.staticTargetFront = Path(mc, "StaticTargetFront").transform;
		// The player's targets follow the camera round the monster; turned past the z limit, they hold
		// at the limit on its side.
		m.playerHeadTarget = Path(mc, "PlayerHeadTarget", typeof(PlayerTargetFollow)).transform;
		m.playerEyesTarget = Path(mc, "PlayerEyesTarget", typeof(PlayerTargetFollow)).transform;
		// Both follow components share one PlayerZLimit, which Round places at 20, 4, -10 from the
		// controller.
		m.playerHeadTarget.GetComponent<PlayerTargetFollow>().zLimit = m.playerEyesTarget.GetComponent<PlayerTargetFollow>().zLimit = Path(mc, "PlayerZLimit").transform;
		m.fingerEyeTgt = Path(mc, "FingerEyeTarget").transform;
		m.headTgt = Path(mc, "HeadTarget").transform;
		m.head_eye_tgt = Path(mc, "Head-Eye_Target", typeof(HeadTarget)).transform;
		m.headEyeOffsetTgt = Path(mc, "Head-Eye_OffsetTarget").transform;
		m.camTarget = Path(mc, "CamTarget", typeof(CamTarget)).GetComponent<CamTarget>();
		// The camera target and the CameraControl point at each other, and the camera's reaction
		// limit is one more child of the controller.
		m.camTarget.cam = camControl;
		camControl.target = m.camTarget.transform;
		camControl.camReactionLimit = Path(mc, "CamReactionLimit").transform;
		// These clips are empty and only named.
		m.mouthOpenAnimation = new AnimationClip { name = "mouth_open" };
		m.mouthCloseAnimation = new AnimationClip { name = "mouth_close" };
		m.tongueIn_OutAnimation = new AnimationClip { name = "tongue_in_out" };
		m.discoDanceAnimation = new AnimationClip { name = "disco_dance" };
		m.finishAnimation = new AnimationClip { name = "finish" };

		// The monster: one body mesh per monster, the skeletons, and the bones the code looks up.
		Transform body = Path(mc, "Monster", typeof(Animation)).transform;
		m.monster = body.gameObject;
		// Six body meshes, monster_01_mesh to monster_06_mesh.
		m.monsterMeshes = Enumerable.Range(1, 6).Select(i => Path(body, "monster_0" + i + "_mesh", typeof(SkinnedMeshRenderer))).ToArray();
		Path(body, "Monster_Skeleton", typeof(MeshRenderer));
		Path(body, "Monster_SkeletonTail", typeof(MeshRenderer));
		m.tongueMesh = Path(body, "Tongue", typeof(SkinnedMeshRenderer));
		m.belly = Path(body, "Root/Bn_Belly", typeof(BoxCollider)).transform;
		// MonsterDance gets the same belly transform as the controller.
		mc.GetComponent<MonsterDance>().belly = m.belly;
		m.head = Path(m.belly, "Bn_Head", typeof(BoxCollider)).transform;
		m.head.gameObject.layer = (int)Layers.Head;
		Path(m.head, "Monster_Skull_1eye", typeof(MeshRenderer));
		Path(m.head, "Monster_Skull_2eyes", typeof(MeshRenderer));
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
		// Ten teeth, Tooth_1 to Tooth_10, under the head.
		m.teeth = Enumerable.Range(1, 10).Select(i => Path(m.head, "Tooth_" + i, typeof(MeshRenderer))).ToArray();

		// Lips: each auto lip holds its node two levels down and pairs with an upper and a lower lip.
		m.lipsParent = Path(m.head, "Lips").transform;
		m.upperLipsParent = Path(m.head, "UpperLips").transform;
		m.lowerLipsParent = Path(m.head, "LowerLips").transform;
		for (int i = 1; i <= 7; i++)
		{
			// The seven lips share numbers across the three groups, so Lip_3 exists under Lips,
			// UpperLips and LowerLips; Round places the upper and lower ones by these names.
			Path(m.lipsParent, "Lip_" + i + "/Offset/Node");
			Path(m.upperLipsParent, "Lip_" + i);
			Path(m.lowerLipsParent, "Lip_" + i);
		}

		// Eyes: one per side, each with its lids, stretchers and a hiding place.
		m.eyesParent = Path(m.head, "Eyes").transform;
		// There are three eyes, Left, Right and Center. Round spreads them by eyeSide at x -2, 2
		// and 0, and finds each one's HidingPlace_Eye by name to add its component.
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
		// polypParents holds just the one Polyps transform, and the six bases sit under it.
		m.polypParents.Add(polyps);
		for (int i = 1; i <= 6; i++)
		{
			// Round positions this place by the full path
			// Polyps/PolypBase_i/Polyp/HidingPlace_Polyp, so these names must match that path.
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
			// The same foot transform goes into both feetSearchs and feet.
			m.feetSearchs.Add(foot.transform);
			m.feet.Add(foot.transform);
			for (int i = 1; i <= 3; i++)
			{
				Transform toe = Path(foot.transform, "Toe_" + i, typeof(BoxCollider), typeof(Node)).transform;
				toe.gameObject.layer = (int)Layers.Toes;
				// The toe and its place are added together, so indexes 0 to 2 of myColliders and
				// myHidingPlaces refer to the same toe.
				foot.myColliders.Add(toe);
				foot.myHidingPlaces.Add(Place(toe, "HidingPlace_Toe"));
			}
		}

		// The animated nodes (arms, tongue, tail) with their places, found by name; the tongue's is
		// tagged so. The tail and its helper collider are on only for a monster with a tail.
		foreach (string n in new[] { "Arm_L", "Arm_R", "Tongue", "Tail" })
		{
			// The tongue hangs under the head and the rest under the belly, and the tail's node is
			// the bone Bn_Tail_05. For Arm_L the action name is ArmL, the behaviour name
			// ArmSearchBhv (the name of the arm search behaviour set below), the clip arm_l_pull
			// and the place HidingPlace_Arm_L. The tongue gets an empty behaviour name.
			AnimatedNode node = Path(n == "Tongue" ? m.head : m.belly, n == "Tail" ? "Bn_Tail_05" : n, typeof(AnimatedNode), typeof(BoxCollider)).GetComponent<AnimatedNode>();
			node.gameObject.layer = (int)Layers.AnimNode;
			node.actionName = n.Replace("_", "");
			node.behaviourName = n == "Tongue" ? "" : "ArmSearchBhv";
			node.myAnimation = new AnimationClip { name = n.ToLower() + "_pull" };
			// The node is its own eye target and its own head target.
			node.myTargetEye = node.myTargetHead = node.transform;
			node.myHidingPlaces.Add(Place(node.transform, "HidingPlace_" + n));
			if (n.StartsWith("Arm"))
				m.handColliders.Add(node.transform);
		}
		// GameObject.Find searches the scene by name and finds only active objects;
		// HidingPlace_Tongue is the only place of that name made above.
		GameObject.Find("HidingPlace_Tongue").tag = "Tongue";
		// The tail bone was made as a direct child of the belly, which is where Transform.Find
		// with a plain name looks.
		m.belly.Find("Bn_Tail_05").collider.enabled = false;
		Path(m.belly, "HelperColliderTail", typeof(BoxCollider)).collider.enabled = false;

		// Behaviours by the names the code sets them by; the face clips and browse targets they use.
		MonsterBehaviour mb = mc.GetComponent<MonsterBehaviour>();
		mb.faceAnimations = new[] { "default", "smile", "sad", "uu", "meh" }.Select(f => new AnimationClip { name = "face_" + f }).ToArray();
		// One array serves as both the eye and the head browse targets, in the order
		// Browse_Ceiling_1, Browse_Ceiling_2, Browse_Room_1, Browse_Room_2.
		mb.allBrowseEyeTgts = mb.allBrowseHeadTgts = new[] { "Ceiling_1", "Ceiling_2", "Room_1", "Room_2" }.Select(n => Path(mc, "Browse_" + n).transform).ToArray();
		// Take(2) gives the two ceiling targets, again as one array for both eyes and head.
		mb.upperBrowseEyeTgts = mb.upperBrowseHeadTgts = mb.allBrowseEyeTgts.Take(2).ToArray();
		// Only Idle_02 dances, and it browses the upper targets; Idle_01 browses all four.
		mb.idleBehaviours.Add(Bhv("Idle_01", BehaviourData.Eyes.Browse));
		mb.idleBehaviours.Add(Bhv("Idle_02", BehaviourData.Eyes.UpperBrowse, dancing: true));
		mb.defaultBehaviour = Bhv("DefaultBhv");
		mb.mouthSearchBehaviour = Bhv("MouthSearchBhv", face: BehaviourData.Face.Opened);
		mb.eyeSearchBehaviour = Bhv("EyeSearchBhv", BehaviourData.Eyes.Poked, BehaviourData.Head.AtFront_Direct);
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
		// The mouth paths are made from this count, so changing it changes how many there are.
		// With 10 mouth paths and 2 each for the eyes, feet and polyps, Round lays out 16 paths,
		// eight to a row.
		hs.totalBugsNumber = 10;
		// Three mouth places, Mouth/HidingPlace_Mouth_1 to Mouth/HidingPlace_Mouth_3, sit under
		// the head; Round positions them by these paths.
		hs.mouthHidingPlaces = Enumerable.Range(1, 3).Select(i => Place(m.head, "Mouth/HidingPlace_Mouth_" + i)).ToArray();
		hs.mouthBugAnimParents = BugPaths(play, "MouthBugPath", hs.totalBugsNumber);	// items send out every bug through these
		hs.eyeBugAnimParents = BugPaths(play, "EyeBugPath", 2);
		hs.feetBugAnimParents = BugPaths(play, "FeetBugPath", 2);
		hs.polypBugAnimParents = BugPaths(play, "PolypBugPath", 2);
		// These are the clips bug_path_0 to bug_path_2; Round adds each one to every path's
		// Animation and sets its length to 4.
		hs.bugPathAnimations.AddRange(Enumerable.Range(0, 3).Select(i => new AnimationClip { name = "bug_path_" + i }));
		hs.debugIndicator = Path(play, "DebugIndicator", typeof(MeshRenderer));
		TutorialManager tut = play.GetComponent<TutorialManager>();
		// Both lookups find by name what the loop over the animated nodes made; GameObject.Find
		// would miss them if they were inactive.
		tut.armpitHidingPlace = GameObject.Find("HidingPlace_Arm_R").transform;
		tut.armNode = GameObject.Find("Arm_R").GetComponent<AnimatedNode>();
		// Round places the parts made above by their names and paths, so it must run after them;
		// Reactions then sets the belly's layer and collider and the monster's sounds.
		Round(m, hs);
		Reactions(m);
		TutorialParts(m, tut);
	}
}
