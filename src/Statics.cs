/*
 * Holds the game's global state as static fields that any script can read or write without a
 * reference to this component. Because they belong to the type, these values last for the whole
 * application run rather than for one scene. The instance fields are assigned in the inspector,
 * and Awake copies them into the matching statics. Most flags act as signals passed between
 * scripts.
 */
using UnityEngine;
using System.Collections.Generic;

using System;


[Serializable]
public class Statics : MonoBehaviour
{
	/// <summary>
	/// This field and the others ending in an underscore or Loc, plus thunderLightCurve, are read
	/// only by Awake. Changing them later at runtime does not update the statics.
	/// </summary>
	public AnimationCurve smoothCurve_;
	public AnimationCurve sharpCurve_;
	public AnimationCurve thunderLightCurve;
	public float freezeSlowdownFactorLoc;
	public Color[] gradientText_Loc;
	public Color[] lightGradientText_Loc;
	public static bool customBaseTextureSet;
	public static AnimationCurve thunderLightCurveStatic;
	public static bool neekoDiscoDancing;
	public static bool neekoDiscoPaused;
	public static bool xRayTrue;
	public static bool eatingPepper;
	public static bool raining;
	public static bool colorCooldownInProgress;
	public static bool thunderTrue;
	public static float secondsPlayed;
	public static float bestScore;
	public static bool freeze;
	public static float freezeSlowdownFactor;
	/// <summary>
	/// When this is true, PolypBug's jump loops exit on their next frame and skip the landing
	/// steps, so bugJumping and timesJumped stay unchanged.
	/// </summary>
	public static bool stopWhiles;
	public static int canControl;
	public static bool mouthStretched;
	public static bool mouthClosing;
	public static bool mouthOpening;
	public static bool blinking;
	public static bool eyeStateFinished;
	public static bool dragTriggered;
	public static bool dragging;
	public static int limitEyeRotationsX;
	public static int limitEyeRotationsY;
	public static Vector3 eyeNoiseRot;
	public static bool pauseEyeNoise;
	public static bool stopJawTgting;
	public static float headTgtOffset;
	public static bool eyeStretched;
	public static Transform eyeTgt;
	public static int releaseEyeStretchInProgress;
	public static bool mouthReleaseSequenceInProgress;
	public static bool anticipateReaction;
	public static float dragDistanceNormalized;
	public static bool eyesBrowsing;
	public static bool stopHeadDirTgting;
	public static int browseAways;
	public static bool dancing;
	public static string currentFace;
	public static string browsingFace;
	public static bool playingBehaviours;
	public static int pokedEyes;
	public static bool headIndependent;
	public static float CamInputHorizontal;
	public static bool rotateCam;
	public static bool rotateCamOnDemand;
	public static bool rotateCamToDefault;
	public static bool animatingNode;
	public static bool clickedNode;
	public static Transform raisingTarget_Eye;
	public static Transform guiItemTarget;
	public static Transform currentFlyingBug;
	public static Transform raisingTarget_Head;
	public static bool tongueIn;
	public static bool headSearchMode;
	public static bool feetSearchMode;
	public static bool toeStretched;
	public static int bugHunt;
	public static bool animNodeSearch;
	public static bool animNodeBeganSearch;
	public static bool aNodeTargetsChanged;
	/// <summary>
	/// PolypBug clears this at the end of a completed jump.
	/// </summary>
	public static bool bugJumping;
	public static GameObject nodeStretched;
	/// <summary>
	/// These static lists outlive scene loads, and Awake appends to them without clearing them.
	/// </summary>
	public static List<Color> gradientText = new List<Color>();
	public static List<Color> lightGradientText = new List<Color>();
	public static bool retargetingHeadY;
	public static Vector3 trueBugPos = Vector3.zero;
	public static Vector3 animgPos = Vector3.zero;
	public static Vector3 testingBugPos = Vector3.zero;
	public static float redLimit = 60;
	public static float orangeLimit = 30;
	public static float greenLimit = 15;
	public static bool inputEnabled = true;
	/// <summary>
	/// RainController.RainStopped sets this back to false only when bugHunt is 0, mouthClosed is
	/// true and no search, eye stretch or disco dance flag is set.
	/// </summary>
	public static bool pauseBehaviours;
	/// <summary>
	/// This starts true, and a false value keeps RainController from resuming behaviours.
	/// </summary>
	public static bool mouthClosed = true;
	public static bool doBlinking = true;
	public static bool stopHeadOffsetTgting = true;
	public static bool stopEyeTgting = true;
	public static float mirrorHeadRot = 1;
	public static List<Transform> browseEyeTgts = new List<Transform>();
	public static List<Transform> browseHeadTgts = new List<Transform>();
	public static bool headFollowEyes = true;
	public static bool stopHeadStraighteningUp = true;
	public static bool stopBlendLerp = true;
	public static bool stopHeadTgting = true;
	public static bool stopHeadSwingChange = true;
	public static bool stopDilatingPupils = true;
	public static bool stopAnimatingTongue = true;
	public static bool camAtDefaultPos = true;
	public static int GUI_Controllable;
	public static int storageLimit = 400;
	public static List<int> bugTypes = new List<int>();
	public static bool atBugsMenu;
	public static bool draggingBug;
	public static int movingBugs;
	public static int canExitPolyps;
	public static bool playingBugsDiscoDance;
	public static bool waitingForOpenDance;
	public static bool usingCustomSkin;
	public static bool tutorialActive;
	public static bool scriptedTutorialActive;
	public static bool foundArmpitTutBug;
	public static bool huntedArmpitTutBug;
	public static bool foundHeadTutBug;
	public static bool seenBugTut;
	public static bool bugTutActive;
	public static bool stopAwardBugsAnim;
	public static int greatReward;
	public static int awesomeReward;
	public static float totalAnimationLerp;
	public static float blinkAllowedDuringAnim;
	public static bool playingFullAnimation;
	public static bool playingLaughAnimation;
	public static bool stopFullAnimation;
	public static bool inCustomizationMenu;
	public static bool finishedPlay;
	public static bool finishedGuiSetup;
	public static bool promptedRating;
	public static List<BugSpecies> bugsStar_1 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_2 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_3 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_4 = new List<BugSpecies>();
	public static List<BugSpecies> bugsStar_5 = new List<BugSpecies>();
	public static Vector3 headLocalOffset = Vector3.zero;
	/// <summary>
	/// Static initializers like this run once per application run, when the type is first used, not
	/// once per scene.
	/// </summary>
	public static string monsterAudioDef = string.Empty;
	public static AnimationCurve sharpCurve;
	public static AnimationCurve smoothCurve;
	public static bool didEnterKamcord;

	/// <summary>
	/// Unity calls Awake once per component instance. Another script that reads sharpCurve,
	/// smoothCurve or the gradient lists in its own Awake may run before this one unless a script
	/// execution order is set, so Start or later is the point where these values are dependable.
	/// </summary>
	public void Awake ()
	{
		sharpCurve = sharpCurve_;
		smoothCurve = smoothCurve_;
		thunderLightCurveStatic = thunderLightCurve;
		freezeSlowdownFactor = freezeSlowdownFactorLoc;
		// This appends rather than replaces, so a second Statics instance or a reloaded scene adds
		// another copy of every inspector color to the shared list.
		foreach (Color val in gradientText_Loc)
		{
			gradientText.Add(val);
		}
		foreach (Color val2 in lightGradientText_Loc)
		{
			lightGradientText.Add(val2);
		}
	}
}
