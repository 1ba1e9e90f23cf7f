/*
 * Hides bugs at random spots on the creature and runs the search-and-catch loop for them. SetBugs
 * has DistributeBugs split totalBugsNumber across five spot groups, then spawns hidden bugs under
 * the chosen hiding places and links each one to its place through a HidingPlace component. Each
 * frame, Update casts rays from the main camera toward the places of whichever search modes the
 * shared Statics flags report; a hit reveals a bug, and holding it in view for bugActivationTime
 * activates it. An activated bug flies to a reserved animation parent and plays a path clip. It
 * then ends in BugCaught, where it was tapped and flies to the storage icon, or in BugEscaped,
 * where the clip ran out; polyp bugs can also jump between polyp places when nudged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HideAndSeek : MonoBehaviour {
	
	/// <summary>
	/// Bugs that DistributeBugs spreads over the five groups; once every group is full, later
	/// iterations add nothing, so the total actually placed is capped by the number of hiding
	/// places.
	/// </summary>
	public int totalBugsNumber;
	
	// Mouth bugs
	public int mouthBugsNumber = 1;
	/// <summary>
	/// SetMouthBugs hides and disables every entry, then turns the collider back on only for the
	/// places it picks into usedMouthPlaces.
	/// </summary>
	public GameObject[] mouthHidingPlaces;
	/// <summary>
	/// Mouth places given a bug at setup and searched by Update while the mouth is stretched;
	/// nothing in this class removes entries when a bug leaves, so FindBug checks myBug before
	/// counting a hit.
	/// </summary>
	public List<GameObject> usedMouthPlaces = new List<GameObject>();
	Transform bugAnimParent;
	/// <summary>
	/// Target scale for the flight in BugToAnimation; Update sets it from the region's scale just
	/// before each search, and AllBugsOut sets it for mouth releases.
	/// </summary>
	float bugAnimScale; // real-time
	/// <summary>
	/// Parents reserved by ChooseAnimParent and released at the end of BugHunt, so two flying bugs
	/// never pick the same parent.
	/// </summary>
	public List<Transform> chosenAnimParents = new List<Transform>();
	/// <summary>
	/// Path clips for flying bugs; random picks start at index 1, and index 0 is used only in the
	/// scripted tutorial.
	/// </summary>
	public List<AnimationClip> bugPathAnimations = new List<AnimationClip>();
	/// <summary>
	/// Each parent needs an Animation component and a first child that carries the bug along the
	/// path and holds a BugCollider.
	/// </summary>
	public Transform[] mouthBugAnimParents;
	/// <summary>
	/// Also used for bugs in anim places and for anim-node searches.
	/// </summary>
	public float mouthBugScale = 1;
	
	// Eye bugs
	public int eyeBugsNumber = 1;
	public List<GameObject> eyeHidingPlaces = new List<GameObject>();
	public List<GameObject> usedEyePlaces = new List<GameObject>();
	public Transform[] eyeBugAnimParents;
	public float eyeBugScale = 1;
	
	// Feet bugs
	public int feetBugsNumber = 1;
	public List<GameObject> feetHidingPlaces = new List<GameObject>();
	/// <summary>
	/// Filled by SetFeetBugs; toe searches in Update do not read this list but aim at the first
	/// child of the stretched node.
	/// </summary>
	public List<GameObject> usedFootPlaces = new List<GameObject>();
	public Transform[] feetBugAnimParents;
	public float feetBugScale = 1;
	
	// Polyp bugs
	public int polypBugsNumber = 1;
	/// <summary>
	/// SetPolypBugs moves every entry into availablePolypPlaces before picking which ones get bugs.
	/// </summary>
	public List<GameObject> polypHidingPlaces = new List<GameObject>();
	/// <summary>
	/// Polyp places that currently hold a bug; PolypNudged, TutBugPolypJump and AllBugsOut move
	/// entries between this list and availablePolypPlaces as bugs jump or leave.
	/// </summary>
	public List<GameObject> usedPolypPlaces = new List<GameObject>();
	/// <summary>
	/// Free polyp places a nudged bug can jump into; setup leaves at least one here whenever any
	/// polyp place exists.
	/// </summary>
	public List<GameObject> availablePolypPlaces = new List<GameObject>();
	public Transform[] polypBugAnimParents;
	public float polypBugScale = 1;
	/// <summary>
	/// Passed to PolypBug.JumpFromTo; AllBugsOut doubles it.
	/// </summary>
	public float bugJumpSpeed = 1.0f;
	/// <summary>
	/// Per-axis curves handed to JumpFromTo to shape the jump path.
	/// </summary>
	public AnimationCurve bugJumpX;
	public AnimationCurve bugJumpY;
	public AnimationCurve bugJumpZ;
	
	// Anim bugs
	public int animBugsNumber = 1;
	public List<GameObject> animHidingPlaces = new List<GameObject>();
	/// <summary>
	/// Filled by SetAnimBugs; places tagged "Tongue" mark their bug as hidden at "Mouth", all
	/// others as "Arms".
	/// </summary>
	public List<GameObject> usedAnimPlaces = new List<GameObject>();
	/// <summary>
	/// Searched in Update during anim-node search; this class only reads it.
	/// </summary>
	public List<GameObject> activeAnimPlaces = new List<GameObject>();
	
	/// <summary>
	/// Seconds the found bug must stay in line of sight before BugActivationSequence activates it.
	/// </summary>
	public float bugActivationTime;
	/// <summary>
	/// Playback speed of the path clip; BugHunt scales it by 0.85 in the scripted tutorial and by
	/// Statics.freezeSlowdownFactor while freeze is on.
	/// </summary>
	public float bugFlyingSpeed = 1;
	/// <summary>
	/// Compared with PolypBug.timesJumped in PolypNudged: below this value a nudged bug hops to
	/// another polyp, at or above it the bug leaves to hunt.
	/// </summary>
	public int polypBugsJumps = 3;
	/// <summary>
	/// Lerp rate of BugToAnimation; at 1 the flight takes about one second, at 2 about half a
	/// second.
	/// </summary>
	public float bugToAnimSpeed = 1;
	/// <summary>
	/// Multiplies timer before bugScaleAnimCurve is sampled while the found bug grows during
	/// activation.
	/// </summary>
	public float bugScaleSpeed = 1;
	public AnimationCurve bugScaleAnimCurve;
	/// <summary>
	/// Lerp rate of the flight to the storage icon in BugCaught, shaped by bugToStorageCurve.
	/// </summary>
	public float bugToStorageSpeed = 1;
	public AnimationCurve bugToStorageCurve;
	/// <summary>
	/// Lerp rate of the squash played when a bug is caught; bugTremorCurve sets how far each axis
	/// moves toward half size.
	/// </summary>
	public float bugTremorSpeed = 1;
	public AnimationCurve bugTremorCurve;
	public float bugRejectSpeed = 1;
	public AnimationCurve rejectCurveX;
	public AnimationCurve rejectCurveY;
	public GameObject bugRejecter;
	
	/// <summary>
	/// Bugs currently on a path; once it is empty, BugCaught and BugEscaped may clear
	/// Statics.pauseBehaviours.
	/// </summary>
	public List<GameObject> bugsFlying = new List<GameObject>();
	
	/// <summary>
	/// When false, Start hides debugIndicator; when true, Update paints it onDebugMat while a
	/// search runs and offDebugMat otherwise.
	/// </summary>
	public bool debug;
	public GameObject debugIndicator;
	public Material onDebugMat;
	public Material offDebugMat;
	
	/// <summary>
	/// Bug revealed by the last successful FindBug; Update drops it when the search stops before
	/// activation.
	/// </summary>
	public GameObject foundBug; // get
	/// <summary>
	/// Set when the activation timer runs out and cleared by BugCaught or BugEscaped; while it and
	/// bugFound are both true, Update neither searches nor runs activation.
	/// </summary>
	bool bugActivated; // get
	/// <summary>
	/// True from a reveal until the search ends unactivated or the bug's hunt ends; while true,
	/// Update stops searching and runs the activation check instead.
	/// </summary>
	bool bugFound; // get
	
	Ray ray;
	/// <summary>
	/// Includes the body layers as well as HidingPlaces so those parts can stop a ray first; a find
	/// counts only when the first collider hit is on the HidingPlaces layer.
	/// </summary>
	int rCastMask;
	RaycastHit hit;
	/// <summary>
	/// Seconds the current found bug has been in view; reset when a find is dropped, caught or
	/// escapes.
	/// </summary>
	float timer;
	
	BugsManager bugsManager;
	
	/// <summary>
	/// Its position, converted to world space by GUI_Control.NguiToWorld at depth 3, is where
	/// caught bugs fly.
	/// </summary>
	public GameObject storageIcon;
	/// <summary>
	/// Notified when a hunt starts and when a bug is caught.
	/// </summary>
	public MonsterController monsterController;
	
	/// <summary>
	/// Builds the search mask and looks up BugsManager; it has to run before the first search
	/// because every raycast reads rCastMask.
	/// </summary>
	public virtual void Start() {
		timer = 0;
		
		// --- Searching ---
		int mouthMask = 1 << (int)Layers.Mouth;
		int eyesMask = 1 << (int)Layers.Eyes;
		
		int podestMask = 1 << (int)Layers.Podest;
		int animNodeMask = 1 << (int)Layers.AnimNode; 
		int headMask = 1 << (int)Layers.Head;
		int polypMask = 1 << (int)Layers.Polyps;
		
		int footMask = 1 << (int)Layers.FootSearch;
		int toeMask = 1 << (int)Layers.Toes;
		
		int hidingPlaceMask = 1 << (int)Layers.HidingPlaces;
		
		// for searching
		rCastMask = hidingPlaceMask | mouthMask | eyesMask | podestMask | animNodeMask | headMask | polypMask | footMask | toeMask;
		
		// debugIndicator has to be assigned even with debug off, since it is deactivated here.
		if (!debug) debugIndicator.SetActive(false);
		
		// -------------------
		bugsManager = (BugsManager) GameObject.Find("__UberManager").GetComponent(typeof(BugsManager));
		
		// Drops reservations left in the serialized list so ChooseAnimParent starts with every
		// parent free.
		chosenAnimParents.Clear(); // just in case
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Search for the bug.
		if (Statics.mouthStretched || Statics.eyeStretched || Statics.toeStretched || Statics.animNodeSearch) {
			// During a mouth release sequence the search block is skipped; the reset below also
			// does not run because a search flag is still set, so a found bug stays found.
			if (!Statics.mouthReleaseSequenceInProgress) {
				// Several flags can be true at once; every matching search runs in this order in
				// the same frame, and the last one sets bugAnimScale.
				if (!bugFound) {
					if (Statics.mouthStretched) {
						bugAnimScale = mouthBugScale;
						FindBug(usedMouthPlaces);
					}
					
					if (Statics.eyeStretched) {
						bugAnimScale = eyeBugScale;
						FindBug(usedEyePlaces);
					}
					
					if (Statics.toeStretched) {
						bugAnimScale = feetBugScale;
						// Toe search aims only at the first child of the stretched node, through
						// the single-object overload of FindBug.
						FindBug(Statics.nodeStretched.transform.GetChild(0).gameObject);
					}
					
					if (Statics.animNodeSearch) {
						// Anim-node search reuses the mouth scale.
						bugAnimScale = mouthBugScale;
						FindBug(activeAnimPlaces);
					}
				}
				// Bug found, wait for player to activate it or search continue.
				else if (!bugActivated) BugActivationSequence(); // end_1
			
				// debug indicator
				if (debug)
					debugIndicator.renderer.material = onDebugMat;
				
				// Returning here skips the repaint to offDebugMat at the end of Update.
				return;
			}
		}
		
		// go below if both are false
		if (!Statics.mouthStretched && !Statics.eyeStretched && !Statics.toeStretched && !Statics.animNodeSearch) {
			// All is well. If bug isn't activated, deactivate it, and reset timer. If it is activated, let it be.
			if (bugFound && !bugActivated) { // onMouthReleased +2 ends
				// Undoes the reveal: the bug is hidden again and the timer restarts, so the next
				// find is counted from zero.
				bugFound = false;
				foundBug.GetComponent<Bug>().Visibility(false);
				foundBug = null;
				timer = 0;
			}
		}
		
		// debug indicator
		if (debug && debugIndicator.renderer.material != offDebugMat)
			debugIndicator.renderer.material = offDebugMat;
	}
	
	// w:1 s:1
	public virtual void FindBug(GameObject hidingPlaceToSearch) {
		// Aims from the camera at the single place; body layers in rCastMask that lie in front
		// block the find.
		ray = new Ray(Camera.main.transform.position, hidingPlaceToSearch.transform.position - Camera.main.transform.position);
		
		Debug.DrawRay(Camera.main.transform.position, (hidingPlaceToSearch.transform.position - Camera.main.transform.position), Color.green); //works
		
		// Happens to parent
		if (Physics.Raycast(ray, out hit, 100, rCastMask) && hit.collider.gameObject.layer == (int)Layers.HidingPlaces) {
			GameObject hiddenAt = hit.collider.gameObject;
			
			// check if the mouth is holding a bug. if 'falls out' or destroyed, deregister.
			if (hiddenAt.GetComponent<HidingPlace>().myBug) { // could do HIDINGINFO w/ hit.collider.gameObject
				// This overload reads the bug from the collider that was actually hit, which can
				// be a different hiding place from the one aimed at.
				foundBug = hiddenAt.GetComponent<HidingPlace>().myBug;
				foundBug.GetComponent<Bug>().Visibility(true);
				
				// make it appear smaller than actual size.
				foundBug.transform.localScale = Vector3.one * 0.05f;
				
				// Pitch varies between 0.9 and 1.1 on each find.
				float randomPitch = Random.Range(0.9f, 1.1f);
				SoundManager.PlaySFX(SoundManager.Load("slide_59_bugFound"), 1, randomPitch);
				
				// From the next Update on, BugActivationSequence runs in place of searching.
				bugFound = true;
			}
		}
	}
	
	// w:1 s:4
	public virtual void FindBug(List<GameObject> usedPlaces) {
		// Tries each place in list order and stops at the first whose own HidingPlace holds a bug
		// and whose ray first meets a hiding-place collider.
		foreach (GameObject usedPlace in usedPlaces) {
			ray = new Ray(Camera.main.transform.position, usedPlace.transform.position - Camera.main.transform.position);
			
			Debug.DrawRay(Camera.main.transform.position, (usedPlace.transform.position - Camera.main.transform.position), Color.green); //works
			
			// Happens to parent
			if (Physics.Raycast(ray, out hit, 100, rCastMask) && hit.collider.gameObject.layer == (int)Layers.HidingPlaces) {
				GameObject hiddenAt = hit.collider.gameObject;
				
				// check if the mouth is holding a bug. if 'falls out' or destroyed, deregister.
				if (usedPlace.GetComponent<HidingPlace>().myBug) { // could do HIDINGINFO w/ hit.collider.gameObject
					// Unlike the single-object overload, the bug comes from the place aimed at,
					// not from the collider hit.
					foundBug = usedPlace.GetComponent<HidingPlace>().myBug;
					foundBug.GetComponent<Bug>().Visibility(true); // visible
					
					// make it appear smaller than actual size.
					foundBug.transform.localScale = Vector3.one * 0.05f;
					
					float randomPitch = Random.Range(0.9f, 1.1f);
					SoundManager.PlaySFX(SoundManager.Load("slide_59_bugFound"), 1, randomPitch);
					
					bugFound = true;
					// Stops at the first match so foundBug is not replaced by a later place.
					break;
				}
			}
		}
	}
	
	// w:4 s:4
	public virtual void BugActivationSequence() {
		// Activation closes the customization menu if it is open.
		if (Statics.inCustomizationMenu)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ToggleCustomizationMenu();
		
		// Aims at the bug itself; timer only advances on frames whose first hit is a hiding place,
		// so looking away pauses the count without resetting it.
		ray = new Ray(Camera.main.transform.position, foundBug.transform.position - Camera.main.transform.position);
		
		Debug.DrawRay(Camera.main.transform.position, (foundBug.transform.position - Camera.main.transform.position), Color.green); //works
		
		// Happens to parent
		if (Physics.Raycast(ray, out hit, 100, rCastMask) && hit.collider.gameObject.layer == (int)Layers.HidingPlaces) {
		
			timer += Time.deltaTime;
			
			// Grows from 0.6 toward full size along bugScaleAnimCurve; with bugScaleSpeed 2 the
			// curve reaches its input of 1 after half a second.
			foundBug.transform.localScale = Vector3.Slerp(Vector3.one * 0.6f, Vector3.one * 1, bugScaleAnimCurve.Evaluate(timer*bugScaleSpeed));
			
			// Strict comparison: with bugActivationTime 1, activation happens on the first frame
			// timer passes one second.
			if (timer > bugActivationTime) { // end_2
				// Bug found and revealed, release it to Neeko's face.
				foundBug.transform.localScale = Vector3.one;
				bugActivated = true;
				
				// The bug's own place, its parent, is cleared, whatever is in front along the ray.
				foundBug.transform.parent.GetComponent<HidingPlace>().myBug = null;
				// hiddenAt, set at spawn time, names the group ChooseAnimParent draws from.
				Transform animParent = ChooseAnimParent(foundBug.GetComponent<Bug>().hiddenAt);
				// bugActivated is already true when the coroutine starts, so Update does not enter
				// this method again for the same bug.
				StartCoroutine(BugToAnimation(foundBug, animParent));
			}
		}
	}
	
	// w:4 s:3
	public virtual IEnumerator BugToAnimation(GameObject activeBug, Transform animParent) {
		// Scripted tutorial special actions
		if (Statics.scriptedTutorialActive) {
			// The first tutorial find marks the armpit bug; the second marks the head bug and
			// clears the GUI view.
			if (!Statics.foundArmpitTutBug)
				Statics.foundArmpitTutBug = true;
			else if (Statics.foundArmpitTutBug && !Statics.foundHeadTutBug) {
				Statics.foundHeadTutBug = true;
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).SwitchGuiViewToNone();
			}
		}
		
		// Poses the parent at the clip's first frame before the flight, so GetChild(0) sits at the
		// path start the bug flies to.
		AnimationClip chosenAnimation = PreparePathAnimation(animParent);
		
		float randomPitch = Random.Range(1f, 1.4f);
			SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1, randomPitch);
		
		// Frees the bug from its hiding place so the flight below moves it in world space.
		activeBug.transform.parent = null; // becomes child of AnimParent
		
		activeBug.GetComponent<Bug>().Fly(); // Sparkle trail. Smaller?
		
		// move from mouth to anim parent
		Vector3 initialPos = activeBug.transform.position;
		// The flight scales from the activation size to bugAnimScale.
		Vector3 initialScale = activeBug.transform.localScale;
		float lerp = 0;
		// If Statics.stopWhiles is set, the flight stops early and no hunt is started.
		while (lerp < 1 && !Statics.stopWhiles) { // BUGFIX
			// Frame-time lerp: at bugToAnimSpeed 1 and 60 fps each frame adds about 0.0167, so the
			// flight takes about 60 frames.
			lerp += Time.deltaTime * bugToAnimSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			// The target is read every frame, so the bug follows the path start if it moves.
			activeBug.transform.position = Vector3.Slerp(initialPos, animParent.GetChild(0).position, lerp);
			activeBug.transform.localScale = Vector3.Slerp(initialScale, Vector3.one * bugAnimScale, lerp);
			
			yield return null;
		}
		
		if (!Statics.stopWhiles)
			StartCoroutine(BugHunt(activeBug, chosenAnimation, animParent));
	}
	
	// w:4 s:3
	public virtual AnimationClip PreparePathAnimation(Transform animParent) {
		// Retrieve a random animation.
		AnimationClip chosenAnimation = bugPathAnimations[Random.Range(1, bugPathAnimations.Count)];
		
		// Scripted tutorial special actions
		if (Statics.scriptedTutorialActive) {
			// The scripted tutorial always uses clip 0, replacing the random pick.
			chosenAnimation = bugPathAnimations[0];
		}
		
		// Sample chosen animation to first frame.
		animParent.animation.Stop(); // Stop animations. This has to be here so the samples are accurate.
		// Poses animParent at time 0 so its first child sits at the path start.
		animParent.gameObject.SampleAnimation(chosenAnimation, 0);
		animParent.animation[chosenAnimation.name].normalizedTime = 0; // Keeps the sample from jumping from the end of the lerp to the end of bug_idle_loop, helps keeping movement smooth.
		
		return chosenAnimation;
	}
	
	// w:4 s:7
	public virtual IEnumerator BugHunt(GameObject activeBug, AnimationClip chosenAnimation, Transform animParent) {
		// Bug tutorial special actions
		if (Statics.tutorialActive || Statics.scriptedTutorialActive)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).StartBugTut(activeBug);
		
		// More data.
		bugsFlying.Add(activeBug);
		// Statics.currentFlyingBug points at the bug whose hunt started most recently.
		Statics.currentFlyingBug = activeBug.transform;
		
		monsterController.BugHuntStarted();
		
		Bug activeBugScript = activeBug.GetComponent<Bug>();
		
		// The bug rides on the clip-animated first child; that child's BugCollider is given the
		// bug and its collider is enabled until BugCaught or BugEscaped disarms it.
		Transform animTransform = animParent.GetChild(0);
		activeBug.transform.parent = animTransform;
		animTransform.gameObject.GetComponent<BugCollider>().myBug = activeBug;
		animTransform.gameObject.collider.enabled = true;
		
		// Play animation.
		animParent.animation.Play(chosenAnimation.name);
		// Example: bugFlyingSpeed 1 plays at 0.85 in the scripted tutorial, at 1 normally, and at
		// 0.5 under freeze with freezeSlowdownFactor 0.5, where the bug is also frozen.
		if (Statics.scriptedTutorialActive) animParent.animation[chosenAnimation.name].speed = bugFlyingSpeed*0.85f;
		else if (!Statics.freeze) animParent.animation[chosenAnimation.name].speed = bugFlyingSpeed;
		else {
			animParent.animation[chosenAnimation.name].speed = bugFlyingSpeed * Statics.freezeSlowdownFactor;
			activeBugScript.Freeze(true);
		}
		
		// Bug tapping ready. Wheeeee!! ^_^ :D ~~~~~ (m_m)~~
		activeBug.collider.enabled = true;
		
		// BugEscaped decrements this right away; BugCaught decrements it after the tremor.
		Statics.bugHunt ++; // increment
		
		// Bug caught check
		// wait until animation finished OR bug caught (first checks, then waits)
		
		if (activeBugScript.packaged) {		
			// A tap on a packaged bug only unpacks it, as BugTapped shows; this loop waits for
			// that tap or for the clip to end.
			while (animParent.animation.IsPlaying(chosenAnimation.name) && !Statics.stopWhiles && activeBugScript.packaged) {
				yield return null;
			}
			// if bug unpacked at the end of animation, snap it open
			if(animParent.animation.IsPlaying(chosenAnimation.name)) {
				float randomPitch = Random.Range(0.9f, 1.1f);
				SoundManager.PlaySFX(SoundManager.Load("PackageRipOpen"), 0.8f, randomPitch);
				
				activeBugScript.Unpack();
			}
		}
		
		// Second wait: until the clip ends, a tap sets caught, or stopWhiles is set.
		while (animParent.animation.IsPlaying(chosenAnimation.name) && !Statics.stopWhiles && !activeBugScript.caught) {
			yield return null;
		}
		
		// Clip ended uncaught leads to an escape and a tap leads to the catch sequence; with
		// stopWhiles set, neither runs.
		if (!Statics.stopWhiles && !activeBugScript.caught) BugEscaped(activeBug);
		
		else if (!Statics.stopWhiles && activeBugScript.caught) {
			StartCoroutine( BugCaught(activeBug) );
			animParent.animation.Stop(); // Stop animations. This has to be here so the samples are accurate.
			// BugCaught runs up to its first yield inside StartCoroutine, so the bug is already
			// unparented before the parent is stopped and re-posed here.
			animParent.gameObject.SampleAnimation(chosenAnimation, 0);
		}
		
		// Releases the reservation on every exit, including when stopWhiles cuts the hunt short.
		chosenAnimParents.Remove(animParent);
	}
	
	// w:2 s:2
	public virtual void BugTapped(GameObject bugTapped) {
		// The first tap on a packaged bug removes the package; a later tap sets caught, which
		// BugHunt polls.
		Bug bug = bugTapped.GetComponent<Bug>();
		if (bug.packaged) bug.packaged = false;
		else bug.caught = true;
	}
	
	// w:4 s:5
	public virtual IEnumerator BugCaught(GameObject activeBug) {
		Bug activeBugScript = activeBug.GetComponent<Bug>();
		
		// Decremented for the whole catch sequence and incremented again at its end, even when
		// aborted.
		Statics.GUI_Controllable --;
		
		bugsFlying.Remove(activeBug);
		
		// Behaviours resume only when no bug is flying, the mouth is closed, and no search mode,
		// eye stretch or dance is active.
		if (bugsFlying.Count == 0 && !Statics.feetSearchMode && !Statics.headSearchMode && !Statics.animNodeBeganSearch && !Statics.eyeStretched && Statics.mouthClosed && !Statics.neekoDiscoDancing)
			Statics.pauseBehaviours = false;
		
		// Bug tutorial special actions
		if (Statics.tutorialActive || Statics.scriptedTutorialActive)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).StopBugTut();
		
		float randomPitch = Random.Range(0.9f, 1.1f);
		// A frozen bug plays a different sound when caught.
		if (!Statics.freeze) SoundManager.PlaySFX(SoundManager.Load("BugSqeak"), 0.8f, randomPitch);
		else SoundManager.PlaySFX(SoundManager.Load("Ice Cracking 05"), 1f, randomPitch);
		
		// disarm bug cache so nothing happens to the bug when tapped
		Transform animTransform = activeBug.transform.parent;
		animTransform.gameObject.GetComponent<BugCollider>().myBug = null;
		animTransform.gameObject.collider.enabled = false;
		
		// Unparent activeBug from animParent
		activeBug.transform.parent = null;
		activeBug.collider.enabled = false;
		
		// Clearing both flags lets Update search again while this bug is still on its way to
		// storage.
		bugActivated = false; // end_3
		bugFound = false;
		
		timer = 0;
		

		// Taken before the squash and reused as the start of the storage flight, since the squash
		// changes only scale.
		Vector3 initialPos = activeBug.transform.position;
		Vector3 initialScale = activeBug.transform.localScale;
		Vector3 adjustedScale = initialScale;
		
		// Caught tremor
		float lerp = 0;
		
		activeBugScript.Hunted();
		activeBugScript.OpenEyes();
		
		activeBug.animation.Stop();
		
		while (lerp < 1 && !Statics.stopWhiles) {
			lerp += Time.deltaTime * bugTremorSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			// Each axis moves toward half its size by the curve value, and the result is
			// multiplied by 1+lerp; at lerp 1 with a curve value of 1 that is half size times 2,
			// the starting size again.
			adjustedScale.x = Mathf.Lerp(initialScale.x, initialScale.x/2, bugTremorCurve.Evaluate(lerp));
			adjustedScale.y = Mathf.Lerp(initialScale.y, initialScale.y/2, bugTremorCurve.Evaluate(lerp));
			adjustedScale.z = Mathf.Lerp(initialScale.z, initialScale.z/2, bugTremorCurve.Evaluate(lerp));
			
			activeBug.transform.localScale = adjustedScale * (1+lerp);
			
			yield return null;
		}
		
		Statics.bugHunt --; // decrement
		
		// Bug to storage
		Vector3 bugStoragePos = GUI_Control.NguiToWorld(storageIcon.transform.position, 3f);
		// Re-read after the squash so the storage flight shrinks from where the squash ended.
		initialScale = activeBug.transform.localScale;
		lerp = 0;
		
		SoundManager.PlaySFX(SoundManager.Load("popup_open_31_bugToStorage"), 1, randomPitch);
		monsterController.BugCaught();
		
		while (lerp < 1 && !Statics.stopWhiles) { // BUGFIX
			lerp += Time.deltaTime * bugToStorageSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1);
			
			activeBug.transform.position = Vector3.Slerp(initialPos, bugStoragePos, bugToStorageCurve.Evaluate(lerp));
			// Shrinks to 0.05 as the bug reaches the icon.
			activeBug.transform.localScale = Vector3.Slerp(initialScale, Vector3.one * 0.05f, bugToStorageCurve.Evaluate(lerp));
			
			yield return null;
		}
		
		// Bug tutorial special actions
		if (Statics.tutorialActive || Statics.scriptedTutorialActive)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ReturnToPreviousTut();
		
		// The catch is registered and the bug destroyed only if the flight was not aborted.
		if (!Statics.stopWhiles) {
			timer = 0;
			
			UberManager.BugCaught(activeBugScript.mySpeciesDef);
			
			Destroy(activeBug); // BUGFIX
			
			GUI_Control.GuiEvent("ShakeStorage");
			SoundManager.PlaySFX(SoundManager.Load("popup_close_15_storage"), 1, randomPitch);
		}
		
		Statics.GUI_Controllable ++;
		
		// Marks the armpit bug as hunted in the scripted tutorial.
		if(Statics.scriptedTutorialActive && !Statics.stopWhiles)
			if(!Statics.huntedArmpitTutBug) Statics.huntedArmpitTutBug = true;
	}
	
	// w:3 s:3
	public virtual void BugEscaped(GameObject activeBug) {
		// Bug tutorial special actions
		if (Statics.tutorialActive || Statics.scriptedTutorialActive)
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ReturnToPreviousTut();
		
		// Balances the increment made in BugHunt.
		Statics.bugHunt --;
		
		bugActivated = false; // end_3
		bugFound = false;
		
		// disarm bug cache
		Transform animTransform = activeBug.transform.parent;
		// The bug is still a child of the path object here, so its parent is the object that holds
		// the BugCollider.
		animTransform.gameObject.GetComponent<BugCollider>().myBug = null;
		animTransform.gameObject.collider.enabled = false;
		
		timer = 0;
		
		bugsFlying.Remove(activeBug);
		// Same resume condition as in BugCaught.
		if (bugsFlying.Count == 0 && !Statics.feetSearchMode && !Statics.headSearchMode && !Statics.eyeStretched && !Statics.animNodeBeganSearch && Statics.mouthClosed && !Statics.neekoDiscoDancing)
			Statics.pauseBehaviours = false;
		
		UberManager.BugEscaped(activeBug.GetComponent<Bug>().mySpeciesDef);
		Debug.Log("Bug Escaped: " + activeBug.name);
		
		// Destroyed at once, while a caught bug is destroyed only after its storage flight.
		Destroy(activeBug);
	}
	
	/// <summary>
	/// Empties the given places and sends each held bug to hunt from a parent of the group named by
	/// animParents. Polyp bugs jump to the path start and the loop waits for each jump; other bugs
	/// fly through BugToAnimation with 0.3 seconds between starts.
	/// </summary>
	public virtual IEnumerator AllBugsOut(List<GameObject> fromHidingPlaces, string animParents) {
		foreach(GameObject fromHidingPlace in fromHidingPlaces) {
			bool isPolypBug = false;
			if(fromHidingPlace.GetComponent<HidingPlace>().myBug != null) {
				HidingPlace placeScript = fromHidingPlace.GetComponent<HidingPlace>();
				GameObject expelledBug = placeScript.myBug;
				if(expelledBug.GetComponent<PolypBug>()) isPolypBug = true;
				expelledBug.GetComponent<Bug>().Visibility(true);
				placeScript.myBug = null;
				// Freed polyp places go back to the free pool so later jumps can use them.
				if (usedPolypPlaces.Contains(fromHidingPlace)) {
					usedPolypPlaces.Remove(fromHidingPlace);
					availablePolypPlaces.Add(fromHidingPlace);
				}
				
				Transform animParent = ChooseAnimParent(animParents);
				
				// Only the mouth group sets bugAnimScale here; other groups keep the value left by
				// the last search.
				if (animParents == "Mouth") bugAnimScale = mouthBugScale;
				
				if(isPolypBug) {
					AnimationClip chosenAnimation = PreparePathAnimation(animParent);
					
					float randomPitch = Random.Range(1f, 1.4f);
						SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1, randomPitch);
					
					// PreparePathAnimation ran first, so the jump target, the parent's first
					// child, is already at the path start; the jump runs at double bugJumpSpeed.
					yield return StartCoroutine(expelledBug.GetComponent<PolypBug>().JumpFromTo(fromHidingPlace, animParent.GetChild(0).gameObject, bugJumpSpeed * 2, bugJumpX, bugJumpY, bugJumpZ, bugAnimScale));
					
					StartCoroutine(BugHunt(expelledBug, chosenAnimation, animParent));
				}
				else {
					StartCoroutine(BugToAnimation(expelledBug, animParent));
					// Only the starts are staggered; the flights themselves overlap.
					yield return new WaitForSeconds(0.3f);
				}
			}
		}
	}
	
	// w:4 s:6+
	public virtual IEnumerator PolypNudged(GameObject nudgedHidingPlace) {
		// Decremented for the whole coroutine and incremented again at the end, also when the
		// place holds no bug.
		Statics.canExitPolyps --;
		
		if(nudgedHidingPlace.GetComponent<HidingPlace>().myBug != null) {
			if (Statics.inCustomizationMenu)
				((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).ToggleCustomizationMenu();
			
			HidingPlace placeScript = nudgedHidingPlace.GetComponent<HidingPlace>();
			// Drawn before the nudged place returns to the pool, so the bug never jumps back into
			// the spot it is leaving.
			int randomIndex = Random.Range(0, availablePolypPlaces.Count);
			PolypBug polypBugScript = placeScript.myBug.GetComponent<PolypBug>();
			placeScript.myBug = null;
			
			Statics.bugJumping = true;
			
			float randomPitch = Random.Range(1f, 1.4f);
				SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1, randomPitch);
			
			// With polypBugsJumps 3, a timesJumped of 2 still hops to a free polyp and stays
			// hidden, while 3 sends the bug out to hunt.
			if(polypBugScript.timesJumped < polypBugsJumps) {
				GameObject toHidingPlace = availablePolypPlaces[randomIndex];
				
				// Swap: the target moves from free to used, and the nudged place from used to
				// free.
				usedPolypPlaces.Remove(nudgedHidingPlace);
				
				usedPolypPlaces.Add(availablePolypPlaces[randomIndex]);
				availablePolypPlaces.RemoveAt(randomIndex);
				availablePolypPlaces.Add(nudgedHidingPlace);
				
				float initialScaleX = polypBugScript.transform.lossyScale.x; // to keep the parent's growth factor in mind.
				
				yield return StartCoroutine(polypBugScript.JumpFromTo(nudgedHidingPlace, toHidingPlace, bugJumpSpeed, bugJumpX, bugJumpY, bugJumpZ, initialScaleX));
			}
			else {
				// The nudged place is freed without a replacement, so one fewer polyp holds a bug.
				usedPolypPlaces.Remove(nudgedHidingPlace);
				availablePolypPlaces.Add(nudgedHidingPlace);
				
				// Scripted tutorial special actions
				if(Statics.scriptedTutorialActive) {
					if (!Statics.foundArmpitTutBug)
						Statics.foundArmpitTutBug = true;
					else if (Statics.foundArmpitTutBug && !Statics.foundHeadTutBug) {
						Statics.foundHeadTutBug = true;
						((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).SwitchGuiViewToNone();
					}
				}
				
				Transform animParent = ChooseAnimParent("Polyps");
				
				AnimationClip chosenAnimation = PreparePathAnimation(animParent);
				
				// Jumps straight to the path start at polypBugScale, then hunts unless stopWhiles
				// was set during the jump.
				yield return StartCoroutine(polypBugScript.JumpFromTo(nudgedHidingPlace, animParent.GetChild(0).gameObject, bugJumpSpeed, bugJumpX, bugJumpY, bugJumpZ, polypBugScale));
				
				if (!Statics.stopWhiles)
					StartCoroutine(BugHunt(polypBugScript.gameObject, chosenAnimation, animParent));
			}
		}
		
		Statics.canExitPolyps ++;
	}
	
	// w:4 s:3 b:4+
	public virtual Transform ChooseAnimParent(string type) {
		// Picks the first parent that is idle and not already reserved. It returns null when none
		// is free, and the null is still added to the list. "Arms" draws from the mouth
		// parents. Any other string also yields null.
		Transform chosenParent = null;
		// Each case scans its group in array order, and the first idle parent not already reserved
		// wins. Example: with three mouth parents where the first is playing and the second is
		// reserved, the third is chosen.
		switch(type) {
			case "Mouth":
				foreach (Transform p in mouthBugAnimParents) {
					// if not currently playing an animation
					if (!p.animation.isPlaying && !chosenParent) {
						// and if there's an already-chosen animParent
						if (chosenAnimParents.Count > 0) {
							// and there's no instance of the current animParent on the chosenList
							if(!chosenAnimParents.Contains(p) && !chosenParent)
								chosenParent = p;
						} else chosenParent = p;
					}
				}
				break;
			case "Eyes":
				foreach (Transform p in eyeBugAnimParents) {
					// if not currently playing an animation
					if (!p.animation.isPlaying && !chosenParent) {
						// and if there's an already-chosen animParent
						if (chosenAnimParents.Count > 0) {
							// and there's no instance of the current animParent on the chosenList
							if(!chosenAnimParents.Contains(p) && !chosenParent)
								chosenParent = p;
						} else chosenParent = p;
					}
				}
				break;
			case "Arms":
				foreach (Transform p in mouthBugAnimParents) {
					if (!p.animation.isPlaying && !chosenParent) {
						if (chosenAnimParents.Count > 0) {
							if(!chosenAnimParents.Contains(p) && !chosenParent)
								chosenParent = p;
						} else chosenParent = p;
					}
				}
				break;
			case "Feet":
				foreach (Transform p in feetBugAnimParents) {
					if (!p.animation.isPlaying && !chosenParent) {
						if (chosenAnimParents.Count > 0) {
							if(!chosenAnimParents.Contains(p) && !chosenParent)
								chosenParent = p;
						} else chosenParent = p;
					}
				}
				break;
			case "Polyps":
				foreach (Transform p in polypBugAnimParents) {
					if (!p.animation.isPlaying && !chosenParent) {
						if(chosenAnimParents.Count > 0) {
							if (!chosenAnimParents.Contains(p) && !chosenParent)
								chosenParent = p;
						} else chosenParent = p;
					}
				}
				break;
		}
		
		chosenAnimParents.Add(chosenParent);
		
		return chosenParent;
	}
	
	/// <summary>
	/// Scripted-tutorial jump from the first used polyp place to free place 4, or to the last free
	/// place when direction is -1. The default direction needs at least five free places. The pool
	/// lists and the start place's myBug change only after a finished jump.
	/// </summary>
	public virtual IEnumerator TutBugPolypJump(int direction) {
		Statics.canExitPolyps --;
		
		GameObject fromHidingPlace = usedPolypPlaces[0];
		GameObject toHidingPlace = availablePolypPlaces[4];
		
		
		if(direction == -1) {
			fromHidingPlace = usedPolypPlaces[0];
			toHidingPlace = availablePolypPlaces[availablePolypPlaces.Count-1];
		}
		
		if(fromHidingPlace.GetComponent<HidingPlace>().myBug != null) {
			HidingPlace placeScript = fromHidingPlace.GetComponent<HidingPlace>();
			int randomIndex = Random.Range(0, availablePolypPlaces.Count);
			PolypBug polypBugScript = placeScript.myBug.GetComponent<PolypBug>();
			
			Statics.bugJumping = true;
			
			float randomPitch = Random.Range(1f, 1.4f);
				SoundManager.PlaySFX(SoundManager.Load("008610236-created-creature-small-b-yippi"), 1, randomPitch);
			
			// With timesJumped at 5, a later PolypNudged sends this bug out to hunt whenever
			// polypBugsJumps is 5 or less.
			polypBugScript.timesJumped = 5;
			
			float initialScaleX = polypBugScript.transform.lossyScale.x; // to keep the parent's growth factor in mind.
			
			yield return StartCoroutine(polypBugScript.JumpFromTo(fromHidingPlace, toHidingPlace, bugJumpSpeed, bugJumpX, bugJumpY, bugJumpZ, initialScaleX));
			
			if (!Statics.stopWhiles) {
				placeScript.myBug = null;
				
				usedPolypPlaces.Remove(fromHidingPlace);
				
				usedPolypPlaces.Add(toHidingPlace);
				availablePolypPlaces.Remove(toHidingPlace);
				availablePolypPlaces.Add(fromHidingPlace);
			}
		}
		
		Statics.canExitPolyps ++;
	}
	
	/// <summary>
	/// Resets the search flags, clears the hidden-species record, then sets the counts and spawns
	/// the bugs. DistributeBugs must run first because each spawning method reads the count it
	/// writes.
	/// </summary>
	public virtual void SetBugs() {
		bugFound = false; // reset bugfound
		bugActivated = false;
		
		UberManager.hiddenSpecies.Clear();
		
		DistributeBugs();
		
		SetMouthBugs();
		SetEyeBugs();
		SetFeetBugs();
		SetAnimBugs();
		SetPolypBugs();
	}
	
	/// <summary>
	/// Hides and disables every anim place, picks animBugsNumber of them at random, and spawns a
	/// hidden bug under each.
	/// </summary>
	public virtual void SetAnimBugs() {
		List<GameObject> availableAnimPlaces = new List<GameObject>();
		foreach(GameObject place in animHidingPlaces) {
			place.collider.enabled = false;
			// Radius 0.3 here and for feet places; mouth, eye and polyp places use 0.1.
			place.GetComponent<SphereCollider>().radius = 0.3f;
			place.renderer.enabled = false;
			place.layer = (int)Layers.HidingPlaces; // hiding places
			
			availableAnimPlaces.Add(place);
		}
		
		// The bound of Count+1 allows one more pass than there are places; the Count check inside
		// makes that extra pass add nothing.
		animBugsNumber = Mathf.Clamp(animBugsNumber, 0, animHidingPlaces.Count+1);
		for (int i=1; i<=animBugsNumber; i++) {
			if (availableAnimPlaces.Count > 0) {
				int randomIndex = Random.Range(0, availableAnimPlaces.Count);
				
				// Before the scripted tutorial has been seen, index 2 is forced, so the single
				// tutorial anim bug always goes to the third place.
				if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) randomIndex = 2;
				
				usedAnimPlaces.Add(availableAnimPlaces[randomIndex]);
				availableAnimPlaces.RemoveAt(randomIndex);
			}
		}
		
		foreach(GameObject usedAnimPlace in usedAnimPlaces) {
			// Only chosen places get their collider back, so rays stop only on places that hold a
			// bug.
			usedAnimPlace.collider.enabled = true;
			
			GameObject animBug;
			// Tutorial setups spawn a fixed species; otherwise the species is random.
			if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) animBug = BugsManager.CreateBug(usedAnimPlace.transform.position, new BugSpecies(3,0,0,0,false), false);
			else animBug = BugsManager.CreateRandomBug(usedAnimPlace.transform.position, false);
				
			// Parenting to the place lets BugActivationSequence reach the HidingPlace through
			// foundBug.transform.parent.
			animBug.transform.parent = usedAnimPlace.transform;
			
			animBug.transform.localScale = Vector3.one * mouthBugScale;
			// The bug's own collider stays off until BugHunt makes it tappable.
			animBug.collider.enabled = false;
				
			Bug bugScript = animBug.GetComponent<Bug>();
			
			// Each spawned species is recorded in UberManager.hiddenSpecies, which SetBugs clears
			// first.
			UberManager.hiddenSpecies.Add(bugScript.mySpeciesDef);
				
			bugScript.Visibility(false);
			bugScript.SetParticles(mouthBugScale);
			bugScript.GlowVisible(false);
			bugScript.SetAsGameBug();
			
			// Zero placement is a special case since it doesn't actually belong to Anim, it's part of head.
			if(usedAnimPlace.tag == "Tongue")
				bugScript.hiddenAt = "Mouth";
			else bugScript.hiddenAt = "Arms";
			
			// The HidingPlace links the place to its bug for FindBug, activation and the release
			// coroutines.
			usedAnimPlace.AddComponent(typeof(HidingPlace));
			
			((HidingPlace)usedAnimPlace.GetComponent(typeof(HidingPlace))).myBug = animBug;
			
		}
	}
	
	/// <summary>
	/// Same steps as SetAnimBugs applied to feet places, with bugs hidden at "Feet".
	/// </summary>
	public virtual void SetFeetBugs() {
		List<GameObject> availableFootPlaces = new List<GameObject>();
		foreach(GameObject place in feetHidingPlaces) {
			place.collider.enabled = false;
			place.GetComponent<SphereCollider>().radius = 0.3f;
			place.renderer.enabled = false;
			place.layer = (int)Layers.HidingPlaces; // hiding places
			
			availableFootPlaces.Add(place);
		}
		
		// At this point the pool size equals feetHidingPlaces.Count.
		feetBugsNumber = Mathf.Clamp(feetBugsNumber, 0, availableFootPlaces.Count+1);
		for (int i=1; i<=feetBugsNumber; i++) {
			if (availableFootPlaces.Count > 0) {
				int randomIndex = Random.Range(0, availableFootPlaces.Count);
				
				usedFootPlaces.Add(availableFootPlaces[randomIndex]);
				availableFootPlaces.RemoveAt(randomIndex);
			}
		}
		
		foreach(GameObject usedFootPlace in usedFootPlaces) {
			usedFootPlace.collider.enabled = true;
			
			GameObject footBug = BugsManager.CreateRandomBug(usedFootPlace.transform.position, false);
			footBug.transform.parent = usedFootPlace.transform;
			
			footBug.transform.localScale = Vector3.one * feetBugScale;
			footBug.collider.enabled = false;
			
			Bug bugScript = footBug.GetComponent<Bug>();
			
			UberManager.hiddenSpecies.Add(bugScript.mySpeciesDef);
			
			bugScript.Visibility(false);
			bugScript.SetParticles(feetBugScale);
			bugScript.GlowVisible(false);
			bugScript.SetAsGameBug();
			
			bugScript.hiddenAt = "Feet";
			
			usedFootPlace.AddComponent(typeof(HidingPlace));
			((HidingPlace)usedFootPlace.GetComponent(typeof(HidingPlace))).myBug = footBug;
		}
	}
	
	/// <summary>
	/// Same steps applied to eye places, with the smaller 0.1 radius and bugs hidden at "Eyes".
	/// </summary>
	public virtual void SetEyeBugs() {
		List<GameObject> availableEyePlaces = new List<GameObject>();
		foreach(GameObject place in eyeHidingPlaces) {
			place.collider.enabled = false;
			place.GetComponent<SphereCollider>().radius = 0.1f;
			place.renderer.enabled = false;
			place.layer = (int)Layers.HidingPlaces; // hiding places
			
			availableEyePlaces.Add(place);
		}
		
		eyeBugsNumber = Mathf.Clamp(eyeBugsNumber, 0, availableEyePlaces.Count+1);
		for (int i=1; i<=eyeBugsNumber; i++) {
			if (availableEyePlaces.Count > 0) {
				int randomIndex = Random.Range(0, availableEyePlaces.Count);
				
				usedEyePlaces.Add(availableEyePlaces[randomIndex]);
				availableEyePlaces.RemoveAt(randomIndex);
			}
		}
		
		foreach(GameObject usedEyePlace in usedEyePlaces) {
			usedEyePlace.collider.enabled = true;
			
			GameObject eyeBug = BugsManager.CreateRandomBug(usedEyePlace.transform.position, false);
			eyeBug.transform.parent = usedEyePlace.transform;
			
			eyeBug.transform.localScale = Vector3.one * eyeBugScale;
			eyeBug.collider.enabled = false;
			
			Bug bugScript = eyeBug.GetComponent<Bug>();

			UberManager.hiddenSpecies.Add(bugScript.mySpeciesDef);
			
			bugScript.Visibility(false);
			bugScript.SetParticles(eyeBugScale);
			bugScript.GlowVisible(false);
			bugScript.SetAsGameBug();
			
			bugScript.hiddenAt = "Eyes";
			
			usedEyePlace.AddComponent(typeof(HidingPlace));
			((HidingPlace)usedEyePlace.GetComponent(typeof(HidingPlace))).myBug = eyeBug;
		}
	}
	
	/// <summary>
	/// Prepares every polyp place, not only those that get a bug, since bugs later jump between
	/// them.
	/// </summary>
	public virtual void SetPolypBugs() {
		// Let's make the all available.
		foreach(GameObject place in polypHidingPlaces) {
			place.transform.localScale = Vector3.one;
			// Every polyp place gets a HidingPlace so any of them can receive a jumping bug.
			place.AddComponent(typeof(HidingPlace));
			place.GetComponent<SphereCollider>().enabled = false;
			place.GetComponent<SphereCollider>().radius = 0.1f;
			place.renderer.enabled = false;
			place.layer = (int)Layers.HidingPlaces; // hiding places
			
			// Turns each place to face opposite its parent's forward direction.
			place.transform.forward = -place.transform.parent.forward;
			availablePolypPlaces.Add(place);
		}
		
		// The bound of Count-1 keeps at least one place free for jumps; with 5 places at most 4
		// get a bug.
		polypBugsNumber = Mathf.Clamp(polypBugsNumber, 0, availablePolypPlaces.Count-1);
		for (int i=1; i<=polypBugsNumber; i++) {
			if (availablePolypPlaces.Count > 0) {
				int randomIndex = Random.Range(0, availablePolypPlaces.Count);
				
				// Before the scripted tutorial has been seen, the fourth free place is forced.
				if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) randomIndex = 3;
				
				usedPolypPlaces.Add(availablePolypPlaces[randomIndex]);
				availablePolypPlaces.RemoveAt(randomIndex);
			}
		}
		
		foreach(GameObject usedPolypPlace in usedPolypPlaces) {
			usedPolypPlace.collider.enabled = true;
			
			GameObject polypBug;
			if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) polypBug = BugsManager.CreateBug(usedPolypPlace.transform.position, new BugSpecies(1,0,0,0,false), false);
			else polypBug = BugsManager.CreateRandomBug(usedPolypPlace.transform.position, false);
			
			polypBug.transform.parent = usedPolypPlace.transform;
			
			polypBug.transform.localScale = Vector3.one * polypBugScale;
			polypBug.collider.enabled = false;
			
			Bug bugScript = polypBug.GetComponent<Bug>();
			
			UberManager.hiddenSpecies.Add(bugScript.mySpeciesDef);
			
			bugScript.Visibility(false);
			bugScript.SetParticles(polypBugScale);
			bugScript.GlowVisible(false);
			
			bugScript.SetAsGameBug();
			
			bugScript.hiddenAt = "Polyps";
			
			// Add script to polyp bug
			polypBug.AddComponent(typeof(PolypBug));
			
			((HidingPlace)usedPolypPlace.GetComponent(typeof(HidingPlace))).myBug = polypBug;
		}
	}
	
	/// <summary>
	/// Same steps applied to the fixed mouthHidingPlaces array, with bugs hidden at "Mouth".
	/// </summary>
	public virtual void SetMouthBugs() {
		List<GameObject> availableMouthPlaces = new List<GameObject>();
		foreach(GameObject place in mouthHidingPlaces) {
			place.collider.enabled = false;
			place.GetComponent<SphereCollider>().radius = 0.1f;
			place.renderer.enabled = false;
			place.layer = (int)Layers.HidingPlaces; // hiding places
			
			availableMouthPlaces.Add(place);
		}
		
		mouthBugsNumber = Mathf.Clamp(mouthBugsNumber, 0, availableMouthPlaces.Count+1);
		for (int i=1; i<=mouthBugsNumber; i++) {
			if (availableMouthPlaces.Count > 0) {
				int randomIndex = Random.Range(0, availableMouthPlaces.Count);
				usedMouthPlaces.Add(availableMouthPlaces[randomIndex]);
				availableMouthPlaces.RemoveAt(randomIndex);
			}
		}
		
		foreach(GameObject usedMouthPlace in usedMouthPlaces) {
			usedMouthPlace.collider.enabled = true;
			
			GameObject mouthBug = BugsManager.CreateRandomBug(usedMouthPlace.transform.position, false);
			mouthBug.transform.parent = usedMouthPlace.transform;
			
			mouthBug.transform.localScale = Vector3.one * mouthBugScale;
			mouthBug.collider.enabled = false;
			
			Bug bugScript = mouthBug.GetComponent<Bug>();
			
			UberManager.hiddenSpecies.Add(bugScript.mySpeciesDef);
			
			bugScript.Visibility(false);
			bugScript.SetParticles(mouthBugScale);
			bugScript.GlowVisible(false);
			bugScript.SetAsGameBug();
			
			bugScript.hiddenAt = "Mouth";
				
			usedMouthPlace.AddComponent(typeof(HidingPlace));
			((HidingPlace)usedMouthPlace.GetComponent(typeof(HidingPlace))).myBug = mouthBug;
		}
	}
	
	/// <summary>
	/// Splits totalBugsNumber among the mouth, eye, feet, polyp and anim groups one bug at a time,
	/// and writes the result into the per-group counts that the spawning methods read.
	/// </summary>
	public virtual void DistributeBugs() {
		int i=0;
		// create various plcaement options
		List<int> mouthSpots = new List<int>();
		List<int> eyeSpots = new List<int>();
		List<int> feetSpots = new List<int>();
		List<int> polypSpots = new List<int>();
		List<int> animSpots = new List<int>();

		// Fill list of lists
		List<List<int>> bugSpots = new List<List<int>>();
		bugSpots.Add(mouthSpots);
		bugSpots.Add(eyeSpots);
		bugSpots.Add(feetSpots);
		bugSpots.Add(polypSpots);
		bugSpots.Add(animSpots);
		
		// Each bug goes to a random group still in bugSpots, and a group leaves the pool once its
		// count equals its number of places. Example: with two mouth places and 10 bugs, mouth
		// gets at most 2 and the rest go to the other groups.
		for(i=1; i<=totalBugsNumber; i++) {
			// if available
			if(bugSpots.Count > 0) {
				// randomly, add a bug to that placement options
				int randomIndex = Random.Range(0, bugSpots.Count);
				// Only the list length matters; the value 1 is a tally mark.
				bugSpots[randomIndex].Add(1);
				
				// if it's max fill, remove it from the available options
				if(bugSpots[randomIndex] == mouthSpots) {
					if(mouthSpots.Count == mouthHidingPlaces.Length) bugSpots.Remove(mouthSpots);
				}
				else if(bugSpots[randomIndex] == eyeSpots) {
					if(eyeSpots.Count == eyeHidingPlaces.Count) bugSpots.Remove(eyeSpots);
				}
				else if(bugSpots[randomIndex] == feetSpots) {
					if(feetSpots.Count == feetHidingPlaces.Count) bugSpots.Remove(feetSpots);
				}
				else if(bugSpots[randomIndex] == polypSpots) {
					if(polypSpots.Count == polypHidingPlaces.Count) bugSpots.Remove(polypSpots);
				}
				else if(bugSpots[randomIndex] == animSpots) {
					if(animSpots.Count == animHidingPlaces.Count) bugSpots.Remove(animSpots);
				}
			}
		}
		
		// set bugs number
		mouthBugsNumber = mouthSpots.Count;
		eyeBugsNumber = eyeSpots.Count;
		feetBugsNumber = feetSpots.Count;
		polypBugsNumber = polypSpots.Count;
		animBugsNumber = animSpots.Count;
		
		// Before the scripted tutorial has been seen, fixed counts replace the random split: one
		// polyp bug, one anim bug, and none elsewhere.
		if(UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0) {
			mouthBugsNumber = 0;
			eyeBugsNumber = 0;
			feetBugsNumber = 0;
			polypBugsNumber = 1;
			animBugsNumber = 1;
		}
	}
}
