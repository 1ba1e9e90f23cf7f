/*
 * Runs the game's scripted opening tutorial and manages the marker circles and icons that point at
 * body parts during it. BeginScriptedTutorial drives the sequence: it locks player and GUI
 * control, plays ShowArmpitBug, releases control until another script sets
 * Statics.huntedArmpitTutBug, then starts HeadBugJumps and switches the GUI to the head view.
 * Coordination with other scripts goes through shared Statics flags and counters. Each coroutine
 * step checks `this` and Statics.stopWhiles, so the sequence stops cleanly if the component is
 * destroyed or a global stop is raised. The Done* methods hide one marker each, and
 * ResetTutorialIcons shows them all again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialManager : MonoBehaviour {

	public Transform inputBlocker;
	public Transform mouthCircleParent;
	public Transform headCircleParent;
	public Transform footLCircleParent;
	public Transform footRCircleParent;
	public Transform armLCircleParent;
	public Transform armRCircleParent;
	public Transform eyeLCircleParent;
	public Transform eyeRCircleParent;
	public Transform toeRCircleParent;
	public Transform toeLCircleParent;
	public Transform fatRCircleParent;
	public Transform fatLCircleParent;
	public Transform polypRCircleParent;
	public Transform polypCCircleParent;
	public Transform bellyCircleParent;

	public GameObject mouthCircle;
	public GameObject headCircle;
	public GameObject footLCircle;
	public GameObject footRCircle;
	public GameObject armLCircle;
	public GameObject armRCircle;
	public GameObject eyeLCircle;
	public GameObject eyeRCircle;
	public GameObject toeRCircle;
	public GameObject toeLCircle;
	public GameObject fatRCircle;
	public GameObject fatLCircle;
	public GameObject polypRCircle;
	public GameObject polypCCircle;
	public GameObject bellyCircle;

	public GameObject tongueIcon;
	public GameObject trunkIcon;
	public GameObject mouthStretchIcon;
	public GameObject mouthCloseIcon;
	public GameObject trunkFootLIcon;
	public GameObject trunkFootRIcon;
	public GameObject headRotIcon;
	public GameObject polypIcon;
	public GameObject eyeLStretchIcon;
	public GameObject eyeRStretchIcon;

	public AnimationCurve annoyingStartScaleCurve;
	public AnimationCurve armPitBugScaleCurve;
	public Transform armpitHidingPlace;
	public AnimatedNode armNode;
	/// <summary>
	/// Starts at 1 and is set to -1 after the first jump, so the first TutBugPolypJump gets 1 and
	/// every later one gets -1.
	/// </summary>
	private int polypTutBugDirection=1;

	public void Start () {
	}
	
	/// <summary>
	/// canControl and GUI_Controllable are treated as counters, not flags: each decrement here is
	/// paired with a later increment, so control returns to the value it had before the tutorial.
	/// </summary>
	public IEnumerator BeginScriptedTutorial(){
		Statics.foundArmpitTutBug=false;
		Statics.huntedArmpitTutBug=false;
		Statics.foundHeadTutBug=false;
		Statics.scriptedTutorialActive=true;
		Statics.canControl--;
		Statics.GUI_Controllable--;
		yield return new WaitForSeconds(1f);
		if(this){ yield return StartCoroutine(ShowArmpitBug()); }
		if(this){
			Statics.canControl++;
			Statics.GUI_Controllable++;
		}
		// Polls once per frame; the flag is only set elsewhere, when the player catches the armpit
		// bug.
		while(!Statics.huntedArmpitTutBug && !Statics.stopWhiles && this){ yield return null; }

		if(this){
			Statics.canControl--;
			Statics.GUI_Controllable--;
			// pauseBehaviours is left true when this coroutine ends; it is not cleared anywhere in
			// this class.
			Statics.pauseBehaviours=true;
			yield return new WaitForSeconds(0.5f);
		}
		if(this){
			// The monster controller is looked up by its scene name, so a GameObject called
			// "__MonsterController" with a MonsterBehaviour must exist.
			MonsterBehaviour MB=(MonsterBehaviour)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterBehaviour));
			if(MB.currentBehaviour!="Idle_01"){
				MB.SetBehaviour("Idle_01");
			}
			// Not yielded, so the head bug keeps jumping while the GUI switch below happens about
			// one second later.
			StartCoroutine( HeadBugJumps() );
		}
		if(this){
			yield return new WaitForSeconds(1f);
		}
		if(this){
			// Switch on demand!
			((GUI_Control)GameObject.Find("UI Root").GetComponent(typeof(GUI_Control))).SwitchGuiViewToScriptedHead();
			Statics.canControl++;
			Statics.GUI_Controllable++;
		}
	}

	public IEnumerator HeadBugJumps(){
		// Jumps once every 1.5 seconds until the head bug is found, head search mode starts, or a
		// global stop is raised.
		while(!Statics.foundHeadTutBug && !Statics.headSearchMode && !Statics.stopWhiles && this){
			HeadBugJump();

			if(this){ yield return new WaitForSeconds(1.5f); }
		}
	}

	public void HeadBugJump(){//JUMP HERE WHEN HE FIRST FINDS HIS HEAD( tutorial only )
		// Needs a HideAndSeek component on the same GameObject.
		StartCoroutine(((HideAndSeek)gameObject.GetComponent(typeof(HideAndSeek))).TutBugPolypJump(polypTutBugDirection));
		polypTutBugDirection=-1;
	}

	/// <summary>
	/// Runs in phases: the bug grows out of its GUI icon, flies to the mouth animation parent,
	/// rides that path animation for 10 seconds, flies back to the armpit while shrinking, then the
	/// arm is nudged and the bug destroyed. armpitHidingPlace must have a first child with a Bug
	/// component whose species is listed in UberManager.hiddenSpecies.
	/// </summary>
	public IEnumerator ShowArmpitBug(){
		Transform armpitBug = armpitHidingPlace.GetChild(0);

		// Memorize gui icon and bug to create
		BugSpecies armpitSpecie = ((Bug)armpitBug.gameObject.GetComponent(typeof(Bug))).mySpeciesDef;
		int bugHiddenIndex=UberManager.hiddenSpecies.IndexOf(armpitSpecie);
		GameObject armpitBugIcon = UberManager.hiddenGuiBugs[ bugHiddenIndex ];

		// Show a bug coming out from his awesome insect scrapbook.
		Vector3 bugIconPos = GUI_Control.NguiToWorld(armpitBugIcon.transform.position, 1f);
		// The icon stays hidden while the flying bug stands in for it, and is shown again once the
		// grow phase ends.
		armpitBugIcon.SetActive(false); // Hide it for now
		
		GameObject annoyingBug=BugsManager.CreateBug( bugIconPos , armpitSpecie , false );
		annoyingBug.transform.localScale=	Vector3.one*0.5f;

		Bug annoyingBugScript=(Bug)annoyingBug.GetComponent(typeof(Bug));
		annoyingBugScript.GuiIndicatorBug(false);
		annoyingBugScript.SetAsGameBug();
		annoyingBugScript.SetParticles(2);
		annoyingBugScript.Fly();

		Vector3 armPitPosition=armpitHidingPlace.transform.position;
		Vector3 initialPosition=annoyingBug.transform.position;
		Vector3 initialScale=annoyingBug.transform.localScale;

		float bugAnimScale=((HideAndSeek)gameObject.GetComponent(typeof(HideAndSeek))).mouthBugScale;
		Transform bugAnimParent=((HideAndSeek)gameObject.GetComponent(typeof(HideAndSeek))).mouthBugAnimParents[0] as Transform;
		AnimationClip chosenAnimation=null;

		chosenAnimation=((HideAndSeek)gameObject.GetComponent(typeof(HideAndSeek))).bugPathAnimations[0] as AnimationClip;

		bugAnimParent.animation[chosenAnimation.name].speed=1;
		Statics.currentFlyingBug=annoyingBug.transform;

		MonsterBehaviour MB=(MonsterBehaviour)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterBehaviour));
		MB.SetBehaviour("BugHuntBhv");

		SoundManager.PlaySFX( SoundManager.Load("slide_59_bugFound") , 1, 1 );
		float lerp=0;

		// Double grow
		while(lerp<=0.5f && !Statics.stopWhiles && this){
			// Dividing by 4 makes each half of the grow take about 2 seconds. For example, lerp
			// goes from 0 to 0.5 in 2 seconds, and the curve output scales the bug toward 1.8
			// times its start size. The sound in between marks the halfway point.
			lerp+=Time.deltaTime/4;
			annoyingBug.transform.localScale=Vector3.Slerp(initialScale,initialScale*1.8f,annoyingStartScaleCurve.Evaluate(lerp));
			yield return null;
		}
		if(this){ SoundManager.PlaySFX( SoundManager.Load("slide_59_bugFound") , 1, 1 ); }

		while(lerp<=1 && !Statics.stopWhiles && this){
			lerp+=Time.deltaTime/4;
			annoyingBug.transform.localScale=Vector3.Slerp(initialScale,initialScale*1.8f,annoyingStartScaleCurve.Evaluate(lerp));
			yield return null;
		}
		if(this){
			SoundManager.PlaySFX( SoundManager.Load("008610236-created-creature-small-b-yippi") , 1, 1 );
			armpitBugIcon.SetActive(true);
			lerp=0;
			initialScale=annoyingBug.transform.localScale;
		}

		// Without the /4, this flight takes about one second. It starts from the spawn position,
		// which the grow phases never changed.
		while(lerp<=1  && !Statics.stopWhiles && this){
			lerp+=Time.deltaTime;
			annoyingBug.transform.position=Vector3.Slerp(initialPosition,bugAnimParent.position,lerp);
			annoyingBug.transform.localScale=Vector3.Slerp(initialScale,Vector3.one*bugAnimScale,armPitBugScaleCurve.Evaluate(lerp));
			yield return null;
		}

		//Toggle armPit animation on ease in.
		if(this){
			// Stopping, sampling frame 0 and resetting normalizedTime puts the path at its start
			// before the bug is attached. Otherwise the bug would jump to wherever a previous play
			// left off.
			bugAnimParent.animation.Stop();
			bugAnimParent.gameObject.SampleAnimation( chosenAnimation, 0 );
			bugAnimParent.animation[ chosenAnimation.name ].normalizedTime = 0;

			// Parenting to the first child makes the bug follow the animated path. Its collider is
			// disabled so it can't be clicked while it rides.
			annoyingBug.transform.parent = bugAnimParent.GetChild(0);
			bugAnimParent.animation.Play(chosenAnimation.name);
			annoyingBug.collider.enabled=false;
			lerp=0;
		}

		// Lets the path animation carry the bug for about 10 seconds.
		while(lerp<=10 && !Statics.stopWhiles && this){
			lerp+=Time.deltaTime;
			// Keep minature here and animate.
			yield return null;
		}
		if(this){
			SoundManager.PlaySFX( SoundManager.Load("008610236-created-creature-small-b-yippi") , 1, 1 );
			// linger animation and then go back in your hole
			annoyingBug.transform.parent=null;
			initialPosition=annoyingBug.transform.position;
			initialScale=annoyingBug.transform.localScale;
			lerp=0;
		}
		while(lerp<=1 && !Statics.stopWhiles && this){
			lerp+=Time.deltaTime;
			// About one second back to the armpit, shrinking to half of the scale it had when it
			// left the path.
			annoyingBug.transform.position=Vector3.Slerp(initialPosition,armPitPosition,lerp);
			annoyingBug.transform.localScale=Vector3.Slerp(initialScale,initialScale/2,armPitBugScaleCurve.Evaluate(lerp));
			yield return null;
		}


		// Wicked Nudge!
		if(!Statics.stopWhiles && this){	yield return StartCoroutine( ((MonsterController)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterController))).NudgeAnimatedNode(armNode, 0.5f) ); }

		// then destroy
		if(this){	Destroy(annoyingBug); }
	}

	/// <summary>
	/// Each Done* method hides its one marker and does no null check, so the marker must be
	/// assigned.
	/// </summary>
	public void DoneLaughTut(){
		bellyCircle.SetActive(false);
	}
	
	public void DoneArmLTut(){
		armLCircle.SetActive(false);
	}

	public void DoneArmRTut(){
		armRCircle.SetActive(false);
	}

	public void DoneTongueTut(){
		tongueIcon.SetActive(false);
	}

	public void DoneHeadTut(){
		headCircle.SetActive(false);
	}

	public void DoneMouthTut(){
		mouthCircle.SetActive(false);
	}

	public void DoneFootLTut(){
		footLCircle.SetActive(false);
	}

	public void DoneFootRTut(){
		footRCircle.SetActive(false);
	}

	public void DoneTrunkTut(){
		trunkIcon.SetActive(false);
	}

	public void DoneMouthStretchTut(){
		mouthStretchIcon.SetActive(false);
	}

	public void DoneMouthCloseTut(){
		mouthCloseIcon.SetActive(false);
	}
	
	public void DoneHeadRotTut(){
		headRotIcon.SetActive(false);
	}

	public void DoneFootTrunkLTut(){
		trunkFootLIcon.SetActive(false);
	}

	public void DoneFootTrunkRTut(){
		trunkFootRIcon.SetActive(false);
	}

	public void DonePolypTut(){
		polypIcon.SetActive(false);
	}
	
	/// <summary>
	/// Matches the moved node against the four toe and fat parents by transform identity. A node
	/// that matches none of them changes nothing.
	/// </summary>
	public void DoneToesTut(GameObject movedNode){
		if(toeRCircleParent==movedNode.transform){
			toeRCircle.SetActive(false);
		}else if(toeLCircleParent==movedNode.transform){
			toeLCircle.SetActive(false);
		}else if(fatRCircleParent==movedNode.transform){
			fatRCircle.SetActive(false);
		}else if(fatLCircleParent==movedNode.transform){
			fatLCircle.SetActive(false);
		}
	}

	public void DoneEyeTut(GameObject eyeGo){
		if(eyeLCircleParent==eyeGo.transform){
			eyeLCircle.SetActive(false);
		}else if(eyeRCircleParent==eyeGo.transform){
			eyeRCircle.SetActive(false);
		}
	}

	/// <summary>
	/// Uses the same eye parents as DoneEyeTut but hides the stretch icons instead of the circles.
	/// </summary>
	public void DoneEyeStretchTut(GameObject eyeGo){
		if(eyeLCircleParent==eyeGo.transform){
			eyeLStretchIcon.SetActive(false);
		}else if(eyeRCircleParent==eyeGo.transform){
			eyeRStretchIcon.SetActive(false);
		}
	}

	/// <summary>
	/// Unity's implicit bool skips references that are unassigned or already destroyed, so a partly
	/// configured scene does not throw here.
	/// </summary>
	public void ResetTutorialIcons(){
		if(armLCircle ){	armLCircle.SetActive(true); }
		if(armRCircle ){	armRCircle.SetActive(true); }
		if(tongueIcon ){	tongueIcon.SetActive(true); }
		if(headCircle ){	headCircle.SetActive(true); }
		if(mouthCircle ){	mouthCircle.SetActive(true); }
		if(bellyCircle ){	bellyCircle.SetActive(true); }
		if(footLCircle ){	footLCircle.SetActive(true); }
		if(footRCircle ){	footRCircle.SetActive(true); }
		if(trunkIcon ){	trunkIcon.SetActive(true); }
		if(mouthStretchIcon ){	mouthStretchIcon.SetActive(true); }
		if(mouthCloseIcon ){	mouthCloseIcon.SetActive(true); }
		if(headRotIcon ){	headRotIcon.SetActive(true); }
		if(trunkFootLIcon ){	trunkFootLIcon.SetActive(true); }
		if(trunkFootRIcon ){	trunkFootRIcon.SetActive(true); }
		if(polypIcon ){	polypIcon.SetActive(true); }
		if(toeRCircle ){	toeRCircle.SetActive(true); }
		if(toeLCircle ){	toeLCircle.SetActive(true); }
		if(fatRCircle ){	fatRCircle.SetActive(true); }
		if(fatLCircle ){	fatLCircle.SetActive(true); }
		if(eyeLCircle ){	eyeLCircle.SetActive(true); }
		if(eyeRCircle ){	eyeRCircle.SetActive(true); }
		if(eyeLStretchIcon ){	eyeLStretchIcon.SetActive(true); }
		if(eyeRStretchIcon ){	eyeRStretchIcon.SetActive(true); }
	}

}
