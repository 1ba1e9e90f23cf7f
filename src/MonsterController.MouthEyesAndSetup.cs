/*
 * Animates and sets up the monster's face: coroutines bob the belly, move the eye and head-offset
 * targets, open and close the mouth, poke and release eyes and dilate pupils, and setup methods
 * fill the lists of lips, eyes and polyps with added colliders and Node components. The coroutines
 * coordinate through shared flags on Statics. Statics.stopWhiles ends most loops early, and a
 * cancelled run skips its final state changes. Statics.canControl is decremented when an
 * interactive sequence starts and incremented when it ends normally. Runtime methods such as
 * ReleaseEyeStretch and OpenPokedEyes iterate eyeScripts, which SetupEyes fills.
 */
using UnityEngine;
using System.Collections;

public partial class MonsterController : MonoBehaviour {
	
	/// <summary>
	/// Scales the belly's local x from its starting value out along smoothCurve and back. Each half
	/// takes 1/speed seconds. With a start x of 2, strength 0.3 and a curve value of 1 at lerp 1, x
	/// peaks at 2 * 1.3 = 2.6.
	/// </summary>
	public virtual IEnumerator  BellyBob ( float strength  ,   float speed  )   {
        var initialBellyPos = belly.localPosition.x;
        float  lerp  =  0;
        while(lerp < 1 && !Statics.stopWhiles){
            lerp += Time.deltaTime * speed;
            lerp = Mathf.Clamp(lerp, 0,1) ;
            var bellyPos = belly.localPosition;
            bellyPos.x = initialBellyPos * (1.0f + smoothCurve.Evaluate(lerp)*strength);
            belly.localPosition = bellyPos;
            yield return null;
        }
        // Runs the same curve in reverse from the peak back to lerp 0.
        while(lerp > 0 && !Statics.stopWhiles){
            lerp -= Time.deltaTime * speed;
            lerp = Mathf.Clamp(lerp, 0,1) ;
            var bellyPos = belly.localPosition;
            bellyPos.x = initialBellyPos * (1.0f + smoothCurve.Evaluate(lerp)*strength);
            belly.localPosition = bellyPos;
            yield return null;			
        }
        // Snaps x back to the exact start value, because smoothCurve(0) need not be zero. This is
        // skipped on abort.
        if(!Statics.stopWhiles){
            var bellyPos = belly.localPosition;
            bellyPos.x = initialBellyPos ;
            belly.localPosition = bellyPos;
        }
	}
	
	/// <summary>
	/// Springs back the eyes that are poked, closes the rest, then waits until Statics.eyeStretched
	/// is cleared before giving control back.
	/// </summary>
	public virtual IEnumerator  ReleaseEyeStretch (  )   {
		// Paired with the increment below. If stopWhiles aborts the wait, control stays reduced.
		Statics.canControl --;
		foreach (Eye pokedEye  in  eyeScripts ) {
			if(pokedEye.eyePoked){
				pokedEye.ReleaseEyeStretch(eyeSpringSpeed);	
				if(Statics.tutorialActive){GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeStretchTut(pokedEye.gameObject);}
			}
			else{StartCoroutine(pokedEye.CloseEye(blinkingSpeed));}
		}
		monsterAudio.PlaySlap();
		StartCoroutine(ChangeEyeTarget(staticTargetFront, 0.05f, 2));
		// This method never clears eyeStretched itself, so it waits on whatever code clears the
		// flag.
		while (Statics.eyeStretched && !Statics.stopWhiles) {yield return null;}
		if(!Statics.stopWhiles){
			Statics.canControl ++;
			// The head bob must finish before the eyelids return to Default.
			yield return  StartCoroutine(HeadBob(0.5f, false));
			foreach (Eye eye  in  eyeScripts ) {
				if(eye.gameObject.activeSelf){
					StartCoroutine(eye.SetEyelidState("Default", blinkingSpeed));
				}
			}
			if(Statics.bugHunt > 0){BugHuntStarted();}
		}
	}
	


	/// <summary>
	/// Setting stopEyeTgting and yielding one frame lets any earlier run of this coroutine see the
	/// flag and exit. Clearing it afterwards lets this run proceed.
	/// </summary>
	public virtual IEnumerator  ChangeEyeTarget (Transform toTarget , float time, float speed  )   {
		Statics.stopEyeTgting = true;
		yield return null;
		// Random.Range with int arguments excludes the upper bound, so this blinks 1 or 2 times.
		if(!Statics.eyeStretched){Blink(Random.Range(1, 3));}
		eyeTgtFollow = null ;
		Statics.stopEyeTgting = false ;
        float  lerp  =  0;
		// Slerp starts from the already moved position each frame, so the motion eases and
		// compounds. It lands on the target once the curve reaches 1. With speed 2, that takes 0.5
		// s.
		while(lerp < 1 && !Statics.stopEyeTgting && !Statics.stopWhiles && toTarget != null) {
            lerp += (Time.deltaTime * speed);
            lerp = Mathf.Clamp(lerp, 0, 1);
            eyeTgt.position = Vector3.Slerp(eyeTgt.position, toTarget.position, smoothCurve.Evaluate(lerp));
            yield return null;
        }
		// The continuous follow target is handed over only if this run was not interrupted.
		if(!Statics.stopEyeTgting && !Statics.stopWhiles){eyeTgtFollow = toTarget;}
	}
	


	/// <summary>
	/// Uses the same one-frame cancel handshake as ChangeEyeTarget, then SmoothDamps toward the
	/// target with smooth time `time`.
	/// </summary>
	public virtual IEnumerator  ChangeHeadOffsetTgt (Transform toTarget , float time  )   {
        Statics.stopHeadOffsetTgting = true;
        yield return null;
		headOffsetTgtToFollow = null ;
        Statics.stopHeadOffsetTgting = false;
        
		// Unity's Vector3 == is approximate, so the loop ends once SmoothDamp gets within a tiny
		// distance of the target.
		while(!Statics.stopHeadOffsetTgting && headEyeOffsetTgt.position != toTarget.position  && !Statics.stopWhiles){
			 headEyeOffsetTgt.position = Vector3.SmoothDamp(headEyeOffsetTgt.position, toTarget.position, ref headOffsetTgtVelocity, time);
			yield return null;
		}
		if(!Statics.stopHeadOffsetTgting && headEyeOffsetTgt.position == toTarget.position && !Statics.stopWhiles){
			headOffsetTgtToFollow = toTarget;
		}
	}
	
	/// <summary>
	/// Toggles the mouth based on Statics.mouthClosed. The closed branch reopens poked eyes, starts
	/// mouth searching and disables the belly collider. The open branch closes the mouth and
	/// re-enables the collider.
	/// </summary>
	public virtual IEnumerator  MouthOpenClose (  )   {
		Statics.canControl --;
		if(Statics.mouthClosed){
			OpenPokedEyes();
			monsterBehaviour.SetBehaviour("MouthSearchBhv");
			Statics.pauseBehaviours = true;
			EnableBellyCollider(false);
			if(Statics.tutorialActive){GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthTut();}
		}
		else{
			StartCoroutine(CloseMouth());
			EnableBellyCollider(true);
		}
        // Waits while either mouth animation plays, so control returns only after the transition.
        while ((monsterAnimation.IsPlaying(mouthOpenAnimation.name) || monsterAnimation.IsPlaying(mouthCloseAnimation.name)) && !Statics.stopWhiles){yield return null;}
		if(!Statics.stopWhiles){
			// Behaviours resume only when the mouth ended closed, no eye is poked, and no camera
			// rotation or node animation is running.
			if(Statics.mouthClosed && Statics.pokedEyes == 0 && !Statics.rotateCam && !Statics.animatingNode){Statics.pauseBehaviours = false;}
			Statics.canControl ++;
		}
	}

    /// <summary>
    /// The mouthClosing guard stops a second close from overlapping a running one. Calling this
    /// while the mouth is already closed only resets the flag.
    /// </summary>
    public virtual IEnumerator  CloseMouth (  )   {
        if(!Statics.mouthClosing){			
            if(!Statics.mouthClosed){
                guiControl.SwitchGuiViewToMain();
                if(Statics.tutorialActive){GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneMouthCloseTut();}
                Statics.mouthClosing = true;
                // The close clip uses mouthOpenSpeed, so opening and closing play at the same
                // rate.
                monsterAnimation[mouthCloseAnimation.name].speed = mouthOpenSpeed;
                monsterAnimation.Play(mouthCloseAnimation.name);
                while (monsterAnimation.IsPlaying(mouthCloseAnimation.name) && !Statics.stopWhiles) {
                    // headTgtOffset falls from 1 to 0 as the clip's normalizedTime rises from 0 to
                    // 1, mirroring OpenMouth.
                    Statics.headTgtOffset = (1-monsterAnimation[mouthCloseAnimation.name].normalizedTime);
                    yield return null;
                }
                if(!Statics.stopWhiles){
                    Statics.mouthClosed = true;
                    mouthCloser.enabled = false;
                    mouthOpener.enabled = true;
                    EnableMouthCavityColliders(false);
                    if(monsterBehaviour.currentBehaviour == "MouthSearchBhv"){monsterBehaviour.SetBehaviour("DefaultBhv");}
                }
                else{monsterAnimation.Stop();}
            }
            Statics.mouthClosing = false;
        }
    }

	
	/// <summary>
	/// Disables mouthOpener at once so it cannot retrigger mid-animation. mouthCloser is only
	/// enabled after the open clip finishes. The pitch is randomised between 1.0 and 1.2.
	/// </summary>
	public virtual IEnumerator  OpenMouth (  )   {
		Statics.mouthOpening = true;
		var randomPitch = Random.Range(1.0f,1.2f);
		SoundManager.PlaySFX(SoundManager.Load(Statics.monsterAudioDef + "_Aaa"), 1 ,randomPitch );
		mouthOpener.enabled = false;
		Statics.pauseBehaviours = true;
		monsterAnimation[mouthOpenAnimation.name].speed = mouthOpenSpeed;
		monsterAnimation.CrossFade(mouthOpenAnimation.name, 0.2f);
		StartCoroutine(SetCamToDefault());
		StartCoroutine(BellyBob(0.3f, 5));
		while(monsterAnimation.IsPlaying(mouthOpenAnimation.name) && !Statics.stopWhiles){
			// headTgtOffset rises from 0 to 1 with the clip's progress.
			Statics.headTgtOffset = monsterAnimation[mouthOpenAnimation.name].normalizedTime;
			yield return null;
		}
		if(!Statics.stopWhiles){
			Statics.mouthOpening = false;
			Statics.mouthClosed = false;
			mouthCloser.enabled = true;
			SetMouthNodesOriginalPositions();
			EnableMouthCavityColliders(true);
			guiControl.SwitchGuiViewToMouth();
			StartCoroutine(WaitForOpenDance());
		}
		else{monsterAnimation.Stop();}	
	}


    /// <summary>
    /// Starts the dance once the mouth has stayed open for 5 seconds. Closing the mouth first, or
    /// stopWhiles, cancels it.
    /// </summary>
    public virtual IEnumerator  WaitForOpenDance (  )   {
		Statics.waitingForOpenDance = true;
		openDanceTimer = 0;
        while(openDanceTimer < 5 && !Statics.mouthClosed && !Statics.stopWhiles){
            openDanceTimer += Time.deltaTime;
			yield return null;
		}
        if(!Statics.mouthClosed && !Statics.stopWhiles){
			StartCoroutine(GetComponent<MonsterDance>().StartDance());
		}
		Statics.waitingForOpenDance = false;
	}

	

	
	public virtual void WiggleEyes ( float speed  ,   float amount  )   {
		foreach (Eye eye  in  eyeScripts ) {
			StartCoroutine(eye.WiggleEye(speed,amount));	
		}
	}
	
	/// <summary>
	/// Eye.PokeEye is the same call OpenPokedEye uses to reopen eyes. The branch below reads
	/// Statics.pokedEyes after that call to tell the first poke, the last release and further pokes
	/// apart.
	/// </summary>
	public virtual IEnumerator  PokeEye ( GameObject pokedEye  )   {
        var  pokedEyeScript  =  pokedEye.GetComponent<Eye>() ;
        if(pokedEyeScript != null){
            pokedEyeScript.PokeEye(blinkingSpeed);
            if(!Statics.mouthClosed){
                StartCoroutine(CloseMouth());
                EnableBellyCollider(true);
            }
        }	
        // The first poked eye switches to eye searching, pauses behaviours and recentres an
        // out-of-bounds camera.
        if(Statics.pokedEyes == 1){
            guiControl.SwitchGuiViewToEye(pokedEyeScript.myIndex);
            if(Statics.tutorialActive){GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);}
            Statics.pauseBehaviours=true;
            monsterBehaviour.SetBehaviour("EyeSearchBhv");
            if(CameraControl.CheckIfCamOutOfBounds()){StartCoroutine(SetCamToDefault());}
            StartCoroutine(pokedEyeScript.WiggleEye(2,0.3f));
            yield return StartCoroutine(HeadBob(0.5f, false));
        }
        else if(Statics.pokedEyes == 0){
            Blink(4);
            if(Statics.bugHunt == 0){Statics.pauseBehaviours = false;}
            guiControl.SwitchGuiViewToMain();
        }
        else if (Statics.pokedEyes > 1){
            guiControl.SwitchGuiViewToEye(pokedEyeScript.myIndex);
            if(Statics.tutorialActive){GameObject.Find("__Gameplay").GetComponent<TutorialManager>().DoneEyeTut(pokedEye);}
            // Later pokes wiggle harder (0.7) than the first one (0.3).
            StartCoroutine(pokedEyeScript.WiggleEye(2,0.7f));
            yield return StartCoroutine(HeadBob(0.5f, false));
        }
	}

	
	/// <summary>
	/// Reopens every poked eye except the one at draggedEyeIndex.
	/// </summary>
	public virtual void OpenOtherEyes ( int draggedEyeIndex  )   {
		for (var i = 0; i < (eyeScripts.Count); i++){
			if(i != draggedEyeIndex && eyeScripts[i].eyePoked){OpenPokedEye(eyeScripts[i].gameObject);}
		}
	}
	
	public virtual void OpenPokedEye ( GameObject pokedEye  )   {
        var  pokedEyeScript  =  pokedEye.GetComponent<Eye>() ;
        if(pokedEyeScript != null){
            pokedEyeScript.PokeEye(blinkingSpeed);
        }
	}
	
	public virtual void OpenPokedEyes (  )   {
        foreach (Eye eyeScript  in  eyeScripts ) {			
            if(eyeScript.eyePoked){eyeScript.PokeEye(blinkingSpeed);}
        }
	}
	
	/// <summary>
	/// Uses the same cancel handshake, then lerps AutoDilate.additiveDilation from its value at
	/// start to `to`. Mathf.Lerp clamps, so there is no overshoot. With speed 5 it takes 0.2 s.
	/// </summary>
	public virtual IEnumerator  DilatePupil ( float to  ,   float speed  )   {
		Statics.stopDilatingPupils = true;
		yield return null;
		Statics.stopDilatingPupils = false;
        var  currentAdditiveDilation  =  AutoDilate.additiveDilation ;
        float  lerp  =  0;
		while(!Statics.stopDilatingPupils && lerp < 1 && !Statics.stopWhiles){
            lerp += Time.deltaTime * speed;
            AutoDilate.additiveDilation = Mathf.Lerp(currentAdditiveDilation, to, lerp);
            yield return null;
        }
	}
	
	/// <summary>
	/// Dilates to 0.5 and then relaxes back to 0, unless a bug hunt is running.
	/// </summary>
	public virtual IEnumerator  WiggleDilation (  )   {
		if(Statics.bugHunt == 0){yield return StartCoroutine(DilatePupil(0.5f, 5));}
		yield return null;
		if(Statics.bugHunt == 0){StartCoroutine(DilatePupil(0f,5));}
	}
	
	public virtual void SetupMouth (  )   {
        var  nodesCount  =  lipsParent.childCount ;
        // nodesCount/2 is integer division. With 6 nodes the step is 1/3 and the influences run 0,
        // 1/3, 2/3, 1, 2/3, 1/3, peaking at the middle node. A single node divides by zero and
        // gives an infinite step.
        var  influenceStep  =  1.0f / (nodesCount/2) ;
        var  influence  =  -influenceStep;
        // Every lip child gets an AutoLips component. upperLipsParent and lowerLipsParent need at
        // least as many children, matched by index.
        foreach (Transform laChild  in  lipsParent ) {
            laChild.gameObject.AddComponent<AutoLips>();
            lipsAutomatic.Add(laChild);
        }
        foreach (Transform laUpper  in  upperLipsParent ) {
            upperLips.Add(laUpper);
        }
        foreach (Transform laLower  in  lowerLipsParent ) {
            lowerLips.Add(laLower);
        }
        for (var nodeNo = 0; nodeNo < nodesCount; nodeNo++) {
            if(nodeNo <= (nodesCount/2)){influence += influenceStep;}
            else{influence -= influenceStep;}
            // The grab node is the first grandchild of each lip child, reached through its first
            // child.
            var laNode  =  lipsAutomatic[nodeNo].GetChild(0).GetChild(0);
            lipsNodes.Add(laNode);
            lipsAutomatic[nodeNo].GetComponent<AutoLips>().upperPair = upperLips[nodeNo];
            lipsAutomatic[nodeNo].GetComponent<AutoLips>().lowerPair = lowerLips[nodeNo];
            lipsAutomatic[nodeNo].GetComponent<AutoLips>().followRatio = (autoLipsCurve.Evaluate(influence));
        }
        // Each node becomes a trigger box on the Mouth layer with a Node component. In debug mode
        // it also gets a visible helper cube and the three debug materials.
        foreach (Transform laNode  in  lipsNodes ) {
            laNode.gameObject.AddComponent<BoxCollider>();
            laNode.collider.isTrigger = true;
            laNode.gameObject.GetComponent<BoxCollider>().center = new Vector3((-0.41f),(0),(0.36f));
            laNode.gameObject.GetComponent<BoxCollider>().size = new Vector3((1.29f),(1),(0.8f));
            laNode.gameObject.AddComponent<Node>();
            laNode.gameObject.layer = (int)Layers.Mouth;
            if(debuggingMouth){
                laNode.gameObject.AddComponent<MeshFilter>();
                laNode.gameObject.AddComponent<MeshRenderer>();
                var  helperCube  =  (Resources.Load("HelperCube") as GameObject) ;
                laNode.gameObject.GetComponent<MeshFilter>().mesh = helperCube.GetComponent<MeshFilter>().sharedMesh;
                laNode.renderer.enabled = true;
                laNode.renderer.material = debugMat1;
                laNode.gameObject.GetComponent<Node>().debugging = true;
                laNode.gameObject.GetComponent<Node>().debugMat1 = debugMat1;
                laNode.gameObject.GetComponent<Node>().debugMat2 = debugMat2;
                laNode.gameObject.GetComponent<Node>().debugMat3 = debugMat3;
            }
            lipsNodeScripts.Add(laNode.gameObject.GetComponent<Node>());
        }
        lipNodesCount = lipsNodes.Count;
        // The mouth is treated as closed straight after setup.
        Statics.mouthClosed = true;
        if(realtimeAdjustment){StartCoroutine(AdjustMouth());}
	}
	
	/// <summary>
	/// Recomputes each followRatio every frame while realtimeAdjustment is on, so changes to
	/// autoLipsCurve take effect at runtime. It uses the same triangle as SetupMouth.
	/// </summary>
	public virtual IEnumerator  AdjustMouth (  )   {
        var  nodesCount  =  lipsParent.childCount;
        var  influenceStep  =  1.0f / (nodesCount/2);
        while (realtimeAdjustment) {
            var  influence  =  -influenceStep;
            for (var nodeNo = 0; nodeNo < nodesCount; nodeNo++) {
                if(nodeNo <= (nodesCount/2)){influence += influenceStep;}
                else{influence -= influenceStep;}
                lipsAutomatic[nodeNo].GetComponent<AutoLips>().followRatio = (autoLipsCurve.Evaluate(influence));
            }
            yield return null;
        }
	}
	
	/// <summary>
	/// Indexes eyes in child order. Each eye gets a box collider with its centre lowered to -0.21
	/// in y.
	/// </summary>
	public virtual void SetupEyes (  )   {
		var eyeIndex = 0;
		foreach (Transform laEye  in  eyesParent ) {
			eyes.Add(laEye);
			laEye.GetComponent<Eye>().myIndex = (eyeIndex);
			eyeIndex += 1;
			eyeScripts.Add(laEye.GetComponent<Eye>());
			laEye.gameObject.AddComponent<BoxCollider>();
			laEye.gameObject.GetComponent<BoxCollider>().size = new Vector3((2),(2.4f),(2.8f));
            var  eyeYCenter  = -0.21f;
            var laCenter  =  laEye.gameObject.GetComponent<BoxCollider>().center;
            laCenter.y = eyeYCenter;
            laEye.gameObject.GetComponent<BoxCollider>().center = laCenter;
            laEye.gameObject.layer = (10);
			// Each eye adds its upper and lower stretchers, so eyeNodesCount is twice the number
			// of eyes.
			eyeNodes.Add(laEye.GetComponent<Eye>().eyelidStretcherUp);
			eyeNodes.Add(laEye.GetComponent<Eye>().eyelidStretcherDown);
			eyeballs.Add(laEye.GetComponent<Eye>().eyeball);
		}
        foreach (Transform laEyeNode  in  eyeNodes ) {
			laEyeNode.gameObject.AddComponent<Node>();
			laEyeNode.gameObject.layer = (10);
			eyeNodeScripts.Add(laEyeNode.gameObject.GetComponent<Node>());
		}
        // Wiggle settings are assigned before SetVars runs. The eyelid meshes of every eye are
        // gathered into one list.
        foreach (Eye laEye  in  eyeScripts ) {
			laEye.eyeWiggleX = eyeWiggleX;
			laEye.eyeWiggleY = eyeWiggleY;
			laEye.SetVars();
			foreach (var eyelidMesh in laEye.eyelidMeshes) {
				monsterEyelidMeshes.Add(eyelidMesh);	
			}
		}
		eyeNodesCount = eyeNodes.Count;
		eyeTgtFollow = staticTargetFront;
		headOffsetTgtToFollow = staticTargetFront;
		Statics.blinking = false;
	}
	
	public virtual void SetEyelidsTo ( string toState  ,   float speed  )   {
        foreach (Eye eye  in  eyeScripts ) {
            if(eye.gameObject.activeSelf){StartCoroutine(eye.SetEyelidState(toState,speed));}
        }
	}
	
	/// <summary>
	/// Snaps the jaw driver to the closed pose before easing it toward that target.
	/// </summary>
	public virtual void SetupJaw (  )   {
		jawDriver.position = jawHeadClosed.position;
	    jawDriver.rotation = jawHeadClosed.rotation;
		StartCoroutine(ChangeJawTarget(jawHeadClosed, 2));
	}
	
	/// <summary>
	/// Each polyp is the first child of its base. Its child 0 is registered as a hide-and-seek
	/// hiding place and child 1 as its hat, and its Node looks at the base.
	/// </summary>
	public virtual void SetupPolyps (  )   {
		if(polypParents.Count > 0){
			foreach ( Transform polypholder  in  polypParents ) {
				foreach (Transform polypBase  in  polypholder ) {
                    var  polyp  =  polypBase.GetChild(0) ;
					polyp.gameObject.AddComponent<BoxCollider>();
					polyp.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.4f);
					polyp.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.69f, 0.69f, 0.69f);
					polyp.gameObject.AddComponent<Node>();
					polyp.GetComponent<Node>().myLookAt = polypBase;
					polyp.gameObject.layer = (int)Layers.Polyps;
					hideAndSeek.polypHidingPlaces.Add(polyp.GetChild(0).gameObject);
					polyps.Add(polyp);
					polypHats.Add(polyp.GetChild(1).gameObject);
					polypNodeScripts.Add(polyp.GetComponent<Node>());
				}
			}
		}
	}	
}
