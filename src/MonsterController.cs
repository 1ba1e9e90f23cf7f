using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/*	MONSTER CONTROLLER
 *
 *	.Manages all monster parts (mechanical or material).
 *
 * ______ ^_^ NEW MONSTER VERSION INFO! ^_^ ______
 *
 * ++ HEAD ++
 * *Positions and setup are now made using a single parent,taking as reference the monster root.
 * *Initial Head Rotation is now set without need of a target to compare rotation.
 *
 * If some bug appear, check if is in the head! ^_^
 *
 * ++ Spine ++
 * *Spine Setup Fixed;
 * *Lift axis for spine rotation fixed.
 *
 * ++ FEET ++
 * *Feet setup fixed.
 *
 * ++ BODY ++
 * *Extra jnts setup fixed.
 * *Neck joints rotation fixed.
 * *Chest Lift rotation fixed.
 * *Eyes relocated.
 *
 * .Every time you make a change, in a chain of dependent events (other parts reacts to them), you must be carefully with it!
 */

[System.Serializable]
public partial class MonsterController  : MonoBehaviour {

	public GameObject monster;
	public Transform belly;
	public AnimationClip[] startupAnimations;
	public AnimationClip mouthOpenAnimation;
	public AnimationClip mouthCloseAnimation;
	public AnimationClip tongueIn_OutAnimation;
	public AnimationClip discoDanceAnimation;


	public float mouthOpenSpeed = 1; ///The value that will multiply the jawStates (set in behaviour) to make the cartoonish jaw movement.
	public int lipsInfluence = 5; //The amount of lips that will react to the jaw movement stated in jaw states (set in behaviour) way.

	//Lips Curve is READ ONLY! Automatic lips wont have effect if you use this curve!
	public AnimationCurve lipsCurve; ///The curve that smooths the mouth open/close animation.

	public float mouthSpringSpeed = 1;
	public AnimationCurve mouthSpringCurve;

	public float mouthNodeRotAmt = 1;

	//HEAD
	public Transform head;
	public MeshCollider[] headSwipers;
	public Transform headTgt;
	public Transform headTgtToFollow;
	public Transform head_eye_tgt;
	public Transform headEyeOffsetTgt;
	public float headDefaultOffset;
	public float headOffsetAmt;
	public Vector3 headUp = Vector3.left;

	//HEAD BOB SETTING
	public float headSwingInfluence;
	public float headBobSpeed;
	public float headBobintensity;
	public AnimationCurve headBobCurve;
	private float initialHeadOffset;
	private float initialHeadSwing;

	//BELLY ANIMATION VARS
	private float initialBellyPos; //Set on Reset()

	//JAW

	public Transform jaw;
	public Transform jawAnim;
	public Transform jawHeadClosed;
	public Transform jawHeadNormal;
	public Transform jawDriver;

	//LIPS
	public Transform lipsParent;
	public Transform upperLipsParent;
	public Transform lowerLipsParent;

	//Used Lips
	public List<Transform> lipsAutomatic = new List<Transform>();
	public List<Transform> lipsNodes = new List<Transform>();
	public List<Node> lipsNodeScripts = new List<Node>();
	List<Transform> upperLips = new List<Transform>();
	List<Transform> lowerLips = new List<Transform>();

	public AnimationCurve autoLipsCurve; //The curve that controls the auto lips amplitudes.

	public BoxCollider mouthCloser;
	public BoxCollider mouthOpener;

	//EYES

	public Transform eyesParent;
	public Material monsterEyeMtl;

	//OLD eyes and tgts --> every new eye will refer to this guys, instead of the ones on monster.
public Transform eyeTgt;
public Transform staticTargetFront;
public Transform playerHeadTarget;
public Transform playerEyesTarget;
public Transform fingerEyeTgt;

public int eyeBlinkRandomMax; //Controlls eyes blink random timing. Max number will be, at the moment, a chance of 1/20 to blink in new cycle.
public float blinkingSpeed;
public float eyelidNodeRotAmt;
public float eyeSpringSpeed;
public List<Eye> eyeScripts = new List<Eye>();
public List<Transform> eyes = new List<Transform>();
public List<Transform> eyeballs = new List<Transform>();
public List<Transform> eyeNodes = new List<Transform>();
public List<Node> eyeNodeScripts = new List<Node>();
Transform eyeball;

public AnimationCurve eyeWiggleX;
public AnimationCurve eyeWiggleY;
public Vector2 eyeNoiseRotMin; //Value that sets the random search for eye spots. Tibia will search randomly in front of him, froma initial plane (generated on Start) Go from here to MAX;
public Vector2 eyeNoiseRotMax;
Vector3 eyeTgtVelocity;
Transform eyeTgtFollow;
bool ignoreEyeRelease;  //Used when the player is to far away from the monster.

//COLLIDERS
public List<Transform> handColliders = new List<Transform>();
public List<Transform> mouthCavityColliders = new List<Transform>();
public List<Transform> bodyColliders = new List<Transform>();
public float animNodeBeginSearch = 0.5f; //Distance from where we start the raycast search.

//FEET

public List<Transform> feet = new List<Transform>();
public List<Transform> feetSearchs = new List<Transform>();
public List<Transform> toes = new List<Transform>();
public List<Node> toeNodeScripts = new List<Node>();
public AnimationCurve toeSpringCurve;
public float toeSpringSpeed = 1;
public float toeNodeRotAmt = 1;

//Auto leg references
public MeshCollider feetReturner;
public BoxCollider[] feetTrunkReturners;

//HEAD POLYP

//Head Polyps dynamics are parented by dynamic bone script. This script is a free one and is out of the pack. We skin authored the polyps and he does the rest. :D
public DynamicBone dynamicPolyp;
Vector3 defaultPolypForce; //Used to let the polyps keep stiff while the tongue is beeing pulled. Set at Start. This value is set as dynobone's  Vec3 Gravity internally, that value can change, so we store the defaut.

public List<Transform> polypParents = new List<Transform>(); //This Lists contains all parents of Polyps, needed to make the polyp Growth. This one we use the lists.
public List<Transform> polyps = new List<Transform>(); //This one is not in use.
public List<GameObject> polypHats = new List<GameObject>();
public List<Node> polypNodeScripts = new List<Node>();
public float polypSpringSpeed = 1;

//CAMERA TARGETS
//This is a very complex script, read carefully before change it.
public CamTarget camTarget;
public Transform[] staticCamTargets; //Static camera targets, just to measure distance from them and the CamTarget one. Note: it is made with external refeences, the array is set by the inspector.

//COLLIDERS TO CHANGE ON POINT 'N'
public GameObject[] rotationColliders; //15, 15b, 18, 22. All

//FINISH
public AnimationClip finishAnimation; //This animation is applied at the moment of the FinishgGame. This animation must be here and no on animations!
public AnimationCurve smoothCurve;
public AnimationCurve linearCurve;
public AnimationCurve hopCurve;

public bool realtimeAdjustment;

//Used for public methods. Avoid non-script references to privates vars. Cycle it around, we dont want LINKS! :D
private SkinnedMeshRenderer monsterSkinRenderer;
private Animation monsterAnimation;
private InputController inputController;
private HideAndSeek hideAndSeek;
int lipNodesCount;
int eyeNodesCount;
Transform headOffsetTgtToFollow;
Vector3 headOffsetTgtVelocity;
Vector3 headTgtVelocity;
Vector3 jawTgtVelocity;
public Transform jawTgtFollow;
float lastDragDistance;
MonsterAudio monsterAudio;
MonsterBehaviour monsterBehaviour;
GUI_Control guiControl;
[System.NonSerialized] public static bool monsterReady;

string laughLastPlayed;
float laughTimer;

//Laugh Low Profile
//We need to load all laughs because only one monster as XL laugh

//Laugh Profiles

public LaughingAnimation laugh_S, laugh_M, laugh_L, laugh_XL;

//Meshes set in inspector
public GameObject[] monsterMeshes;
public List<GameObject> skeletonMeshes = new List<GameObject>();
public GameObject tongueMesh;
List<GameObject> monsterEyelidMeshes = new List<GameObject>();
public GameObject[] teeth;
public Transform morpher_U;
public Transform morpher_Puke;


public int randomBugHuntLaugh = 3;

float openDanceTimer;

public bool playIdle;

//Pros menu debugging
public bool debuggingMouth;
public bool debuggingControl;
public bool debuggingBehaviourPlay;
public Material debugMat1;
public Material debugMat2;
public Material debugMat3;
GameObject debugControlSphere;
int canControlLastTime;
GameObject debugBhvSphere;
bool pauseBehavioursLastTime;

//Pros menu debugging END

//COLORS
GameObject usedMonsterMesh; //The mesh that we will assign our shared top color.

string textureRes;
private bool materialsInitialized = false;

Vector3 headPosLastFrame;
Quaternion headRotLastFrame;
Vector3 smoothVelocity;
float smoothTime = 0.01f;
public float posDampmaxSpeed;
public float angleDampmaxSpeed;
float yVelocity;
float xVelocity;
float zVelocity;

float blushStartAt = 0.3f;
float blushSpeed = 0.5f;
Material colorizedMtl;
Material colorizedEyelidMtl;
bool didColorizeCustom;
bool usingItem;
float mainLightIntensityWas;

public virtual void Start(){
	debugControlSphere = GameObject.Find("DebugCntrlSphere");
	debugBhvSphere = GameObject.Find("DebugBhvSphere");
	Reset();
}

//CHANGE ALL RIG NOW BITCH!
//CAUTION!:
//mesh must be set after polyp number! Or the rig will be reset. :(
//Note: We should chance eyeNodes to break eye animations problem. Then groups are not allowed.

public virtual IEnumerator SetMonsterMtl(Material toMaterial, string environment, string usedMesh, bool hasTail, int eyesCount){

	//Select mesh
	usedMonsterMesh = monster.transform.Find(usedMesh).gameObject;

	//Temp! Monster is a potato to apply changes to rest and scale. It will rise some bugs.
	dynamicPolyp.enabled = false;

	if(environment == "Christmas")GameObject.Find("_Camera_Main").transform.Find("prt_snow").gameObject.SetActive(true);
	else GameObject.Find("_Camera_Main").transform.Find("prt_snow").gameObject.SetActive(false);

	textureRes = "High";

	int resLimit =  GameObject.Find("UI Root").GetComponent<GUI_Control>().HDresLimit;

	// Screens at least HDresLimit pixels tall get the "High" set. For example, with a limit of
	// 720, a 720 pixel screen is High and a 719 pixel screen is Low.
	if(Screen.height >= resLimit){
		textureRes = "High";
	}else{
		textureRes = "Low";
	}

	// Any quality setting other than "Low" forces high textures, so the screen height check above
	// only matters when quality is "Low".
	if(GUI_Control.quality != "Low")textureRes = "High";

	//We use passed material to find the proper one. Pro sneaky.
	string dynamicMonsterName = UberManager.loadedMonster.ToString("00"); //Get monster name and store it in a string. Used to load monster texture every time.

	//NewBaking ------------ BS tho.
	string rscPath = "monster_" + dynamicMonsterName + "_clr_" + textureRes;
	// The name is built from the loaded monster number padded to two digits. For example, monster
	// 3 at low resolution loads "monster_03_clr_Low". If the resource is missing, the cast gives
	// null and the material loses its main texture.
	toMaterial.mainTexture = Resources.Load(rscPath) as Texture;
	// White keeps the tint from changing the loaded texture colours.
	toMaterial.color = Color.white;

	//Shows the used monster mesh and hides all others
	foreach(GameObject x in monsterMeshes) x.SetActive(x == usedMonsterMesh);

	//Select skeleton to hide/show -Skeleton will be auto set everytime you change mesh library (polyp number, specialy).
	skeletonMeshes.Clear();
	//Add standart rig
	skeletonMeshes.Add(monster.transform.Find("Monster_Skeleton").gameObject);
	//Do we have some tail?
	if(hasTail)skeletonMeshes.Add(monster.transform.Find("Monster_SkeletonTail").gameObject);

	//Is 1 eye or 2?
	if(eyesCount == 1)skeletonMeshes.Add(monster.transform.Find("Root/Bn_Belly/Bn_Head/Monster_Skull_1eye").gameObject);
	else skeletonMeshes.Add(monster.transform.Find("Root/Bn_Belly/Bn_Head/Monster_Skull_2eyes").gameObject);

	//Set objects references
	monsterSkinRenderer =  (SkinnedMeshRenderer) usedMonsterMesh.GetComponent(typeof(SkinnedMeshRenderer));

	//Set material to meshes
	usedMonsterMesh.renderer.material = toMaterial;
	tongueMesh.renderer.material = toMaterial;
	// SetCustomMtlTexture and ApplyProperMtls rely on this flag (or usedMonsterMesh) to know a
	// body mesh has been chosen.
	materialsInitialized = true;


	// Everything runs synchronously before this point; the empty enumerator only lets callers
	// treat the method as a coroutine, and it completes at once.
	return new object[0].GetEnumerator();
}

/// <summary>
/// Does nothing until monsterReady is set and a body mesh exists. It reads the textureRes field, so
/// the resolution chosen in the last SetMonsterMtl call decides which textures load here.
/// </summary>
public virtual void SetCustomMtlTexture(string skin, bool applyMaterial){

	//We also must ensure that this is running from Boot state.
	if(monsterReady && usedMonsterMesh) //usedMonsterMesh references could be empty, cause we call this function on angryPlayer() of behaviour
	{
		//We need anymore the monster mesh reference because we do it on "Action" layer (it will just happen when ready).
		UberManager uberM = GameObject.Find("__UberManager").GetComponent<UberManager>();

		// The shared base and channel textures are loaded only once per session through the static
		// flag; later calls change only the skin sample texture.
		if(Statics.customBaseTextureSet == false){

			uberM.monsterCustomMtl.SetTexture ("_MainTex", Resources.Load("monster_Clr_Custom_Base_" + textureRes) as Texture);
			uberM.monsterCustomMtl.SetTexture ("_ChanelTex", Resources.Load("monster_Clr_Custom_mainPair_" + textureRes) as Texture);
			uberM.monsterCustomEyelidsMtl.SetTexture("_MainTex", Resources.Load("eyelid_Clr_Custom_Base_" + textureRes) as Texture);
			uberM.monsterCustomEyelidsMtl.SetTexture("_ChanelTex", Resources.Load("eyelid_Clr_Custom_mainPair_" + textureRes) as Texture);
			uberM.monsterCustomEyelidsMtl.SetTexture("_SampleTex",Resources.Load("CustomSkins/eyelidSamplerDummy") as Texture);
			Statics.customBaseTextureSet = true;
		}
		// A null or empty skin keeps whatever sample texture the custom material already has.
		if(skin != null && skin != String.Empty)
		uberM.monsterCustomMtl.SetTexture("_SampleTex", Resources.Load("CustomSkins/" + skin + "_" + textureRes) as Texture);

		if(applyMaterial){
			// While x-ray is active the body and eyelid materials are left untouched, but the eye
			// colour is still updated.
			if(!Statics.xRayTrue)
			{
				// sharedMaterial puts the manager's material itself on the body, so later changes
				// to that material show without reassigning it.
				usedMonsterMesh.renderer.sharedMaterial = uberM.monsterCustomMtl;

				//this is a little bit heavy, cause every time you change, it does re apply the colors simultaneously. See a way to do just in the first time of base color.

				foreach(GameObject x in monsterEyelidMeshes) { x.renderer.material = uberM.monsterCustomEyelidsMtl; }
			}

			uberM.monsterEyeMtl.SetColor("_Color", UberManager.currentEyeClr);
		}
	}
}

public virtual void CheckForCustomSkin(){

	int chosenCustom = PlayerPrefs.GetInt("SavedMonster" + UberManager.loadedMonster.ToString("00") + "CustomSkin");

	// Index 0 and any index at or beyond the list count are treated as having no custom skin, so
	// nothing is changed.
	if(chosenCustom > 0 && chosenCustom < CustomizationSkins.customSkins.Count){

		Statics.usingCustomSkin = true;
		string customSkin = ((CustomSkin)CustomizationSkins.customSkins[chosenCustom]).skin;

		SetCustomMtlTexture(customSkin, true);

		UberManager uberM = GameObject.Find("__UberManager").GetComponent<UberManager>();

		int chosenCustomColor;
		CustomColor cc1;


		//Load custom colors
		chosenCustomColor = PlayerPrefs.GetInt("SavedMonster" + UberManager.loadedMonster.ToString("00") + "Custom1Color");
		// The saved colour indexes are used without a range check; GetInt returns 0 for a missing
		// key, so an unsaved colour selects the first entry.
		cc1 = ((CustomColor)(CustomizationColors.customColors[chosenCustomColor]));
		uberM.SetCustomColor(1, cc1.color, true);

		chosenCustomColor = PlayerPrefs.GetInt("SavedMonster" + UberManager.loadedMonster.ToString("00") + "Custom2Color");
		cc1 = ((CustomColor)(CustomizationColors.customColors_2[chosenCustomColor]));
		uberM.SetCustomColor(2, cc1.color, true);

		chosenCustomColor = PlayerPrefs.GetInt("SavedMonster" + UberManager.loadedMonster.ToString("00") + "Custom3Color");
		cc1 = ((CustomColor)(CustomizationColors.customColors_3[chosenCustomColor]));
		uberM.SetCustomColor(3, cc1.color, true);

		chosenCustomColor = PlayerPrefs.GetInt("SavedMonster" + UberManager.loadedMonster.ToString("00") + "CustomEyesColor");
		cc1 = ((CustomColor)(CustomizationColors.customColors_Eye[chosenCustomColor]));
		uberM.SetCustomColor(4, cc1.color, true);
	}
}

/// <summary>
/// Restores the standard manager materials and iris colour. It has no effect before SetMonsterMtl
/// has run, and under x-ray only the eye colour is set.
/// </summary>
public virtual void ApplyProperMtls(){
	if(materialsInitialized == true){

		UberManager uberM = GameObject.Find("__UberManager").GetComponent<UberManager>();

		//Make it react to XRayed item changes too!
		if(!Statics.xRayTrue)
		{
			usedMonsterMesh.renderer.sharedMaterial = uberM.monsterMtl;

			//this is a little bit heavy, cause every time you change, it does re apply the colors simultaneously. See a way to do just in the first time of base color.

			foreach(GameObject x in monsterEyelidMeshes){ x.renderer.material = uberM.monsterEyelidsMtl; }
		}

		uberM.monsterEyeMtl.SetColor("_Color", UberManager.monster.irisColor);
	}
}

//Currently makes all hats in currentHats geometry change to the new hat.
public virtual void SetPolypHats(Mesh polypHatMesh, float polypHatOffset, Material polypHatMat){


	foreach(GameObject currentHat in polypHats){

		// The exclusion is added on every call, so repeated calls add the same hat transforms to
		// m_Exclusions again.
		dynamicPolyp.m_Exclusions.Add(currentHat.transform);

		// A hat is shown only when both a mesh and a material are given; otherwise every hat is
		// hidden.
		if(polypHatMesh && polypHatMat){
			currentHat.SetActive(true);
			((MeshFilter)currentHat.GetComponent(typeof(MeshFilter))).mesh = polypHatMesh;
			currentHat.renderer.material = polypHatMat;
			((PolypHatOffset)currentHat.GetComponent(typeof(PolypHatOffset))).SetHatOffset(polypHatOffset);
		}else currentHat.SetActive(false);


	}
}

/// <summary>
/// Coroutine that scales every child of each polyp parent by polypsGrowth, copies stiffness and
/// gravity into the dynamic bone and places the head. It expects dynamicPolyp to be disabled
/// beforehand (SetMonsterMtl does this) and enables it again only at the end.
/// </summary>
public virtual IEnumerator SetMonsterPolypDynamics(PolypDynamics polypDynamics, Vector3 headLocalOffset, float polypsGrowth){

	//Grow base polyps
	if(polypParents.Count > 0){
		foreach(Transform polyParent in polypParents){

			//Grow it
			foreach(Transform polypRoot in polyParent)polypRoot.localScale = Vector3.one * polypsGrowth;


		}
	}

	//Before we setup dynBone, grow the bones. new monsters has been craped, since they must be ready every time that this function occurs.

	dynamicPolyp.m_Stiffness = polypDynamics.m_Stiffness;
	dynamicPolyp.m_Gravity = polypDynamics.m_Gravity;

	//HACK! If we move head off in x too, the monster comes off even on leg references, so we just pass a hardcoded number so it wont affect feet IK.
	head.localPosition = new Vector3(-3.77643F + headLocalOffset.x, head.localPosition.y, head.localPosition.z);
	//And here we accept to move 1 time per set. Just for initial pos.
	Statics.headLocalOffset = headLocalOffset;
	// Only y is taken directly from the offset, replacing the current height; z is kept as it is.
	head.localPosition = new Vector3(head.localPosition.x, headLocalOffset.y, head.localPosition.z);

	// Waits one frame so the polyp scaling above has taken effect before the dynamic bone builds
	// its particles; setting up particles in the same frame would capture the old rest pose and
	// scale.
	yield return null;//We nedd to wait a frame so scaling has done.

	//Initial monster setup
	dynamicPolyp.enabled = true;
	dynamicPolyp.SetupParticles();


	// Captured only after SetupParticles, so it holds the gravity copied from polypDynamics for
	// this monster and can be restored after being changed elsewhere.
	defaultPolypForce = dynamicPolyp.m_Gravity;
}


public virtual void SetMonsterEyelidMtl(Material toMaterial){


	//NewBaking
	//Lets split the mtl texturing and just replace the texture
	string textureRes = "High";

	// Uses the same resolution rule as SetMonsterMtl but with a local variable, so the textureRes
	// field is not changed here.
	int resLimit =  GameObject.Find("UI Root").GetComponent<GUI_Control>().HDresLimit;

	if(Screen.height >= resLimit){
		textureRes = "High";
	}else{
		textureRes = "Low";
	}

	if(GUI_Control.quality != "Low")textureRes = "High";


	//We use passed material to find the proper one. Pro sneaky.
	string dynamicMonsterName = UberManager.loadedMonster.ToString("00"); //Get monster name and store it in a string. Used to load monster texture every time.

	// For example, monster 3 at high resolution loads "eyelid_03_clr_High".
	string rscPath = "eyelid_" + dynamicMonsterName + "_clr_" + textureRes.ToString();
	toMaterial.mainTexture = Resources.Load(rscPath) as Texture;
	toMaterial.color = Color.white;

	//Apply all eyelids mtls
	foreach(GameObject e in monsterEyelidMeshes) e.renderer.material = toMaterial;//the rest will be shared by itself?
}

public virtual void SetMonsterEyeMtl(Material toMaterial){
	monsterEyeMtl = toMaterial;
	// Setting the material resets its dilation to 1.6 each time.
	monsterEyeMtl.SetFloat("_Dilation", 1.6F);
	// AutoDilate keeps its own static reference, so it must be pointed at the new material as
	// well.
	AutoDilate.monsterEyeMtl = toMaterial; //We need to acess the material from autodilate because its set only  in oneplace. So we signal for it that we changed monsterEyeMtl.

	//Apply eyeBalls mtl
	foreach(Transform t in eyeballs) t.gameObject.renderer.material = monsterEyeMtl;//the rest will be shared by itself?
}

public virtual void SetMonsterEyeStates(List<EyesDef> eyesDefs){
		//Lets turn off any eye gos and pick them at bootstrap.
	foreach(Eye e in eyeScripts)e.gameObject.SetActive(false);


	//The we set it up every time we call this function. (whenever u call random eye state);
	foreach(EyesDef eyesDef in eyesDefs){

		//Activate and grab proper eye
		foreach(Eye e in eyeScripts){
			//if then equals to eyesDef values
			if(e.eyeSide == eyesDef.eyeSide){

				//Turn it on
				e.gameObject.SetActive(true);

					//Set it with it's state (this makes eye "force" to setup it's monster eye and lids.)
				e.DefineDefaultState(eyesDef.eyeState);

				//Add eye to Default state.
				e.StartCoroutine(e.SetEyelidState("Default"));

				//Add eye places to hide and seek. Boooom, it was a little bit messy, but i didnt check for double times eye on same dif level. Dont do it PLEAAASE :D!
				foreach(GameObject hidingPlace in e.myHidingPlaces) hideAndSeek.eyeHidingPlaces.Add(hidingPlace);
			}
		}
	}
}


/// <summary>
/// teeth must hold at least ten objects: 0 to 3 are upper, 4 to 7 are lower, and 8 and 9 are both
/// driven by the fangs flag.
/// </summary>
public virtual void SetMonsterTeeth(TeethState m_teethState){

	//Reset all 
	foreach(GameObject x in teeth) x.SetActive(false);

	if(m_teethState.upper_1)  teeth[0].SetActive(true);
	if(m_teethState.upper_2)  teeth[1].SetActive(true);
	if(m_teethState.upper_3)  teeth[2].SetActive(true);
	if(m_teethState.upper_4)  teeth[3].SetActive(true);
	if(m_teethState.lower_1)  teeth[4].SetActive(true);
	if(m_teethState.lower_2)  teeth[5].SetActive(true);
	if(m_teethState.lower_3)  teeth[6].SetActive(true);
	if(m_teethState.lower_4)  teeth[7].SetActive(true);

	if(m_teethState.fangs) teeth[8].SetActive(true);
	if(m_teethState.fangs) teeth[9].SetActive(true);
}
}
