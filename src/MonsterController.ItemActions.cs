/*
 * Reacts to a used consumable item. DoItemAction picks an effect by action name, starts it as a
 * coroutine, and drives bugs out of their hiding places on the monster. The BugsOut helpers gather
 * hiding places and, after a delay, pass them to hideAndSeek.AllBugsOut. Helpers given a list keep
 * only places whose HidingPlace has a bug; the others copy hideAndSeek's used lists.
 * Statics.neekoDiscoDancing is shared state: NeekoDiscoDance sets it, DiscoGraphics loops while it
 * is set, and FreezeBugs and BugsOutMouth leave the light and behaviour alone while it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MonsterController : MonoBehaviour
{
	/// <summary>
	/// Steps run with yield return finish in order before the next one starts. Coroutines started
	/// without yield run alongside, so the method can reach its end while Xray, FreezeBugs or the
	/// disco effects are still running. An unknown action name goes to default and only clears
	/// usingItem and raises canControl.
	/// </summary>
	public virtual IEnumerator DoItemAction(string actionName, Vector3 itemPosition, float waitFor, float effectDuration, ConsumableItem thisItem)
	{
		var expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		switch(actionName)
		{
			
			case "AtePepper":
				// eatingPepper is cleared only after the mouth has been emptied, so a firecracker
				// hitting the mouth meanwhile skips its own mouth expulsion.
				yield return StartCoroutine(BugsOutMouth(waitFor));
				StartCoroutine(ColorizeCooldown(2, blushSpeed/2));
				Statics.eatingPepper = false;
				break;
			
			case "Xray":
				StartCoroutine(Xray(effectDuration));
				break;
			
			case "Thunder":
				// Thunder graphics run alongside while each body area is emptied in turn. A helper
				// with no occupied places does not wait, so the delay is at most 0.5 + 4 × 0.2 =
				// 1.3 s plus frames.
				StartCoroutine(ThunderGraphics(false, 0));
				yield return StartCoroutine(BugsOutMouth(0.5f));
				yield return StartCoroutine(BugsOutPolyps(0.2f));
				yield return StartCoroutine(BugsOutFeet(0.2f));
				yield return StartCoroutine(BugsOutAnims(0.2f));
				yield return StartCoroutine(BugsOutEyes(0.2f));
				break;
			
			case "ExplodeFirecracker":
				// Head bob, blink and belly hop are visual and run alongside the raycast handling
				// below.
				StartCoroutine(HeadBob(0.5f, false));
				Blink(2);
				StartCoroutine(BellyHop());
				List<GameObject> hitGos = new List<GameObject>();
				// The empty list made above is replaced by the raycast result for the item
				// position.
				hitGos = GetRaycastHitGo(itemPosition);
				if (hitGos.Count > 0)
				{
					// Each hit is handled by its layer name. Mouth and head hits are awaited, so
					// they hold up the hits after them. Feet, eye and anim hits start at once and
					// overlap. Two hits on the same layer each trigger an expulsion.
					foreach (GameObject hitGo in hitGos)
					{
						string hitGoLayerName = null;
						hitGoLayerName = LayerMask.LayerToName(hitGo.layer);
						if (hitGoLayerName == "MouthCloser" || hitGoLayerName == "Mouth")
						{
							if (!Statics.eatingPepper)
							{
								yield return StartCoroutine(BugsOutMouth(waitFor));
							}
						}
						else if (hitGoLayerName == "Head" && !Statics.raining)
						{
							yield return StartCoroutine(BugsOutPolyps(waitFor));
						}
						else if (hitGoLayerName == "FootSearch")
						{
							// Foot hits without a FootInfo component are skipped.
							if (hitGo.GetComponent(typeof(FootInfo)))
							{
								StartCoroutine(BugsOutFeet(((FootInfo)hitGo.GetComponent(typeof(FootInfo))).myHidingPlaces, waitFor));
							}
						}
						else if (hitGoLayerName == "Eyes")
						{
							StartCoroutine(BugsOutEyes(((Eye)hitGo.GetComponent(typeof(Eye))).myHidingPlaces, waitFor));
						}
						else if (hitGoLayerName == "AnimNode" && hitGo.tag != "Tongue")
						{
							StartCoroutine(BugsOutAnim(((AnimatedNode)hitGo.GetComponent(typeof(AnimatedNode))).myHidingPlaces, waitFor));
						}
					}
				}
				break;
			
			case "RainFell":
				yield return StartCoroutine(BugsOutPolyps(waitFor));
				break;
			
			case "FreezeBugs":
				// objectTrue is the prefab instantiated as the frost overlay.
				StartCoroutine(FreezeBugs(effectDuration, thisItem.objectTrue));
				break;
			
			case "NeekoDiscoDance":
				StartCoroutine(NeekoDiscoDance());
				StartCoroutine(DiscoGraphics(thisItem.objectTrue));
				break;
			
			default:
				break;
		}
		
		// Reached only after every awaited step above has finished.
		usingItem = false;
		Statics.canControl++;
	}
	
	public virtual IEnumerator NeekoDiscoDance()
	{
		// The flag is never cleared in this method, so DiscoGraphics keeps cycling colours and
		// FreezeBugs leaves the light alone until something else resets it.
		Statics.neekoDiscoDancing = true;
		
		DisableAllColliders();
		// Blocks control during the short start-up. It is restored after the 0.3 s wait below.
		Statics.canControl--;
		Statics.stopFullAnimation = true;
		
		yield return null; //So that stopFullAnimation loop on AnimationEndsEvents has time to live before being overwritten by overlapping minigame animations!!!
		
		// this is the animation clip name as defined on its .anim file
		var clipToPlayName = discoDanceAnimation.name;
		
		var animSpeed = 1f;
		var animBhv = "SmileBhv";
		
		monsterAnimation.Stop(); // stopping all the other animations coming from standard behaviours
		monsterBehaviour.SetBehaviour(animBhv);
		monsterAnimation[clipToPlayName].blendMode = AnimationBlendMode.Blend;
		// Layer 6 with weight 0 lets the clip fade in through the first loop instead of popping
		// in.
		monsterAnimation[clipToPlayName].layer = 6;
		monsterAnimation[clipToPlayName].speed = 1;
		monsterAnimation[clipToPlayName].weight = 0;
		
		/* In-game music **********/
		
		GameObject musicSourceGo = GameObject.Find("MusicManager");
		AudioSource musicSource = (AudioSource)musicSourceGo.GetComponent(typeof(AudioSource));
		
		if (UberManager.stats[(int)Stat.musicOn] == 0) // If background music is OFF
		{
			// Play separate in-game music
	    	musicSource.clip = ((MusicPlayer)musicSourceGo.GetComponent(typeof(MusicPlayer))).discoMusic;
	    	musicSource.loop = false;
	    	musicSource.volume = 1f;
	    	musicSource.Play();
		}
		
		// The music starts first and the dance clip follows 0.3 s later.
		yield return new WaitForSeconds(0.3f);
		
		Statics.canControl++;
		
		Statics.pauseBehaviours = true;
		Statics.playingFullAnimation = true;
		
		monsterAnimation.Play(clipToPlayName);
		
		bool outMouth = false;
		bool outPolyps = false;
		bool outFeet = false;
		bool outArms = false;
		bool outEyes = false;
		
		// Fade-in: weight is normalizedTime × 10 and totalAnimationLerp is normalizedTime × 5. At
		// normalizedTime 0.1 the weight is 1 and the lerp is 0.5, and the loop ends at about 0.2.
		// If totalAnimationLerp is already at least 1, this loop is skipped and the weight is set
		// straight to 1.
		while(Statics.totalAnimationLerp < 1f && monsterAnimation.IsPlaying(clipToPlayName) && !Statics.stopWhiles)
		{
			monsterAnimation[clipToPlayName].weight = monsterAnimation[clipToPlayName].normalizedTime * 10;
			
			Statics.totalAnimationLerp = monsterAnimation[clipToPlayName].normalizedTime / 2 * 10;
			
			yield return null;
		}
		
		monsterAnimation[clipToPlayName].weight = 1;
		Statics.totalAnimationLerp = 1;
		
		// Each body area is emptied once, when the clip passes its point: polyps 0.2, mouth 0.33,
		// arms 0.5, eyes 0.9, feet 0.93. The flags stop repeats. Feet fire only if some frame
		// lands between 0.93 and 0.95.
		while(monsterAnimation[clipToPlayName].normalizedTime < 0.95f && !Statics.stopWhiles)
		{
			if (outMouth == false && monsterAnimation[clipToPlayName].normalizedTime > 0.33f)
			{
				StartCoroutine(BugsOutMouth(0));
				outMouth = true;
			}
			if (outPolyps == false && monsterAnimation[clipToPlayName].normalizedTime > 0.2f)
			{
				StartCoroutine(BugsOutPolyps(0));
				outPolyps = true;
			}
			if (outFeet == false && monsterAnimation[clipToPlayName].normalizedTime > 0.93f)
			{
				StartCoroutine(BugsOutFeet(0));
				outFeet = true;
			}
			if (outArms == false && monsterAnimation[clipToPlayName].normalizedTime > 0.5f)
			{
				StartCoroutine(BugsOutAnims(0));
				outArms = true;
			}
			if (outEyes == false && monsterAnimation[clipToPlayName].normalizedTime > 0.9f)
			{
				StartCoroutine(BugsOutEyes(0));
				outEyes = true;
			}
			
			//Ground & greasemarks
			if (UberManager.loadedMonster == 6 && monsterAnimation[clipToPlayName].normalizedTime > 0.8f)
			{
				// Moves y toward 0.3 by 0.02 each frame, so the speed depends on frame rate. From
				// y = 0.5 it takes 10 frames.
				float groundedY = Mathf.MoveTowards(monster.transform.position.y, 0.3f, 0.02f);
				Vector3 monsterPosition = monster.transform.position;
				monsterPosition.y = groundedY;
				monster.transform.position = monsterPosition;
			}
			
			yield return null;
		}

		// Sampling at the clip length poses the model at the clip's last frame. Doing it on both
		// sides of Stop keeps that pose once the clip is stopped.
		monsterAnimation.gameObject.SampleAnimation(discoDanceAnimation, discoDanceAnimation.length);
		monsterAnimation.Stop();
		monsterAnimation.gameObject.SampleAnimation(discoDanceAnimation, discoDanceAnimation.length);
		
		yield return null;
		
		Statics.playingFullAnimation = false;
		
		// Raises blinking by 2 per second, clamped to 0–1. From 0 it reaches 1 in about 0.5 s.
		while(Statics.blinkAllowedDuringAnim < 1 && !Statics.stopWhiles)
		{
			Statics.blinkAllowedDuringAnim += Time.deltaTime * 2;
			Statics.blinkAllowedDuringAnim = Mathf.Clamp(Statics.blinkAllowedDuringAnim, 0, 1);

			yield return null;
		}
	}
	
	/// <summary>
	/// The Statics.freeze guard makes a call during a running freeze return at once, so freezes
	/// don't stack or extend. With a freezeDuration of 0 both ramps are skipped and everything is
	/// restored straight away.
	/// </summary>
	public virtual IEnumerator FreezeBugs(float freezeDuration, GameObject freezeScreenPfab)
	{
		float freezeDurationCurrent = 0;
		
		if (!Statics.freeze)
		{
			Statics.freeze = true;
			
			// Create screen
			GameObject frozenScreen = (GameObject)Instantiate(freezeScreenPfab, Camera.main.transform.position, Quaternion.identity);
			frozenScreen.transform.parent = Camera.main.transform; //live the same lifecycle of the Camera
			// Turns the overlay 180° about Y relative to the camera.
			frozenScreen.transform.localEulerAngles = new Vector3(0, -180 ,0);
			
			FrozenScreen frozenScript = (FrozenScreen)frozenScreen.GetComponent(typeof(FrozenScreen));
			
			// The material comes from Resources, and its texture and tint are changed on that
			// loaded asset directly. The HD or SD texture follows GUI_Control.resDef.
			Material frozenMtl = Resources.Load("FrozenScreen") as Material;
			
			Texture2D frozenTxtr = null;
			if (GUI_Control.resDef == "HD") frozenTxtr = Resources.Load("menu_frozen_screen_HD") as Texture2D ; else frozenTxtr = Resources.Load("menu_frozen_screen_SD") as Texture2D ;
			frozenMtl.mainTexture = frozenTxtr;
			
			// Only the alpha of this tint is animated below; the RGB stays.
			Color tintColor = frozenMtl.GetColor("_TintColor");
			
			frozenScript.SetMaterialTo(frozenMtl, tintColor);
			
			frozenScript.SetTransforms();
			
			// Freeze bugs
			
			GameObject flyingBug = null;
			Animation bugAnimation = null;
			
			// The speed is read once and used both to slow the bugs and to restore them. With a
			// factor of 0.25 and a speed of 2, the clips play at 0.5.
			float bugFlyingSpeedWas = UberManager.monster.bugFlyingSpeedAndroid;
			
			foreach (GameObject bug in hideAndSeek.bugsFlying)
			{
				flyingBug = bug;
				// The bug's Animation sits on its grandparent transform.
				bugAnimation = flyingBug.transform.parent.parent.animation;
				
				foreach(AnimationState state in bugAnimation)
				{
					state.speed = bugFlyingSpeedWas * Statics.freezeSlowdownFactor;
				}
				
				((Bug)flyingBug.GetComponent(typeof(Bug))).Freeze(true);
			}
			
			float lerp = 0;
			UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
			
			// Ramp up over the first half: lerp goes from 0 to 1 and alpha is lerp / 2, at most
			// 0.5. With a duration of 4, at 1 s lerp is 0.5 and alpha 0.25. The this.gameObject
			// check ends the loop if the monster is destroyed.
			while (freezeDurationCurrent < freezeDuration/2 && this.gameObject) // Ramp up
			{
				freezeDurationCurrent += Time.deltaTime;
				lerp = freezeDurationCurrent / (freezeDuration/2);
				
				frozenMtl.SetColor("_TintColor", new Color(tintColor.r, tintColor.g, tintColor.b, lerp/2));
				
				// The light is left alone while dancing, so the disco colours aren't overwritten.
				if (!Statics.neekoDiscoDancing)
				{
					uberManager.mainLight.intensity = Mathf.Lerp(mainLightIntensityWas,0.35f,lerp);
					uberManager.mainLight.color = Color.Lerp(Color.white, new Color(0.41f, 0.43f, 1, 1), lerp);
				}
				
				yield return null;
			}
			
			while (freezeDurationCurrent < freezeDuration && this.gameObject) // Ramp down
			{
				freezeDurationCurrent += Time.deltaTime;
				// Mirror of the ramp up. With a duration of 4, at 3 s lerp is 1 − 1/2 = 0.5.
				lerp = 1 - (freezeDurationCurrent - freezeDuration/2) / (freezeDuration/2);
				
				frozenMtl.SetColor("_TintColor", new Color(tintColor.r, tintColor.g, tintColor.b, lerp/2));
				
				if (!Statics.neekoDiscoDancing)
				{
					uberManager.mainLight.intensity = Mathf.Lerp(mainLightIntensityWas,0.35f,lerp);
					uberManager.mainLight.color = Color.Lerp(Color.white, new Color(0.41f, 0.43f, 1, 1), lerp);
				}
				
				yield return null;
			}
			
			if (!Statics.neekoDiscoDancing)
			{
				uberManager.mainLight.intensity = mainLightIntensityWas;
				uberManager.mainLight.color = Color.white;
			}
			
			Destroy(frozenScreen);
			
			// Cleared only after the overlay is destroyed, so a new freeze can't start while this
			// one's overlay remains.
			Statics.freeze = false;
			
			// Bugs are thawed only if the monster still exists. Each one gets its old speed back,
			// an ice sound at a random pitch from 0.85 to 1.15, and Freeze(false).
			if (this.gameObject)
			{
				foreach (GameObject bug in hideAndSeek.bugsFlying)
				{
					flyingBug = bug;
					bugAnimation = flyingBug.transform.parent.parent.animation;
					
					foreach(AnimationState state in bugAnimation)
					{
						state.speed = bugFlyingSpeedWas;
					}
					
					float randomPitch = UnityEngine.Random.Range(0.85f, 1.15f);
					
					SoundManager.PlaySFX(SoundManager.Load("Ice Cracking 05"), 1f, randomPitch);
					
					((Bug)flyingBug.GetComponent(typeof(Bug))).Freeze(false);
				}
			}
		}
	}
	
	public virtual IEnumerator DiscoGraphics(GameObject discoBallPfab)
	{
		GameObject discoBall = (GameObject)Instantiate(discoBallPfab, Camera.main.transform.position, Quaternion.identity);
		
		UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		
		Material thunderBkgndMat = (Material)Resources.Load("BackgroundThunder");
		// Copies the current background texture into the thunder material, so the picture stays
		// the same while the material changes.
		thunderBkgndMat.mainTexture = uberManager.bkgndMtl.mainTexture;
		GameObject.Find("Quad_Background").renderer.sharedMaterial = thunderBkgndMat;
		
		uberManager.mainLight.intensity = 0.5f;
		
		guiControl.StartInGameConfetti();
		
		List<Color> discoColors = ((DiscoLightColors)uberManager.mainLight.gameObject.GetComponent(typeof(DiscoLightColors))).discoColors;
		
		int divisibilator = 1;
		
		while (Statics.neekoDiscoDancing)
		{
			float lightLerp = 0;
			int newColor = new int();
			
			// Odd passes go back to colour 0 and even passes pick a random index from 1 to Count −
			// 1, so colour 0 comes between every random colour.
			if (divisibilator % 2 == 0) newColor = UnityEngine.Random.Range(1, discoColors.Count); else newColor = 0;
			
			while (lightLerp < 1)
			{
				lightLerp += Time.deltaTime;
				
				// The start colour is the light's current colour, reset every frame, so it closes
				// in faster than the curve alone suggests. Each change takes about one second.
				uberManager.mainLight.color = Color.Lerp(uberManager.mainLight.color, discoColors[newColor], Statics.sharpCurve.Evaluate(lightLerp));
				
				yield return null;
			}
			
			divisibilator++;
			
			// The flag is checked only between changes, so a change already under way completes
			// after the flag clears.
			yield return null;
		}
	}

	
	
	#region UNCHANGED COROUTINES ------------------------------------
	
	/// <summary>
	/// Copies every used polyp place without checking for a bug. It waits only when the list is not
	/// empty, otherwise it ends at once. Like every helper here, it passes "Mouth" to AllBugsOut.
	/// </summary>
	public virtual IEnumerator BugsOutPolyps(float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();

		foreach(GameObject polypHidingPlace in hideAndSeek.usedPolypPlaces)
		{
			expellingHidingPlaces.Add(polypHidingPlace);
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	/// <summary>
	/// Keeps only the places that have a HidingPlace with a bug, so empty or unrelated objects are
	/// dropped before the wait.
	/// </summary>
	public virtual IEnumerator BugsOutEyes(List<GameObject> eyesHidingPlaces, float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject eyeHidingPlace in eyesHidingPlaces)
		{
			if (eyeHidingPlace.GetComponent(typeof(HidingPlace)) && ((HidingPlace)eyeHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null)
			{
				expellingHidingPlaces.Add(eyeHidingPlace);
			}
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	/// <summary>
	/// Same filter as BugsOutEyes with a list, applied to the anim node's own places. BugsOutAnims
	/// below empties all anim places instead.
	/// </summary>
	public virtual IEnumerator BugsOutAnim(List<GameObject> animHidingPlaces, float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject animHidingPlace in animHidingPlaces)
		{
			if (animHidingPlace.GetComponent(typeof(HidingPlace)) && ((HidingPlace)animHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null)
			{
				expellingHidingPlaces.Add(animHidingPlace);
			}
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	/// <summary>
	/// Empties only the feet passed in. The overload below empties every used foot place.
	/// </summary>
	public virtual IEnumerator BugsOutFeet(List<GameObject> footHidingPlaces, float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject footHidingPlace in footHidingPlaces)
		{
			if (footHidingPlace.GetComponent(typeof(HidingPlace)) && ((HidingPlace)footHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null)
			{
				expellingHidingPlaces.Add(footHidingPlace);
			}
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	public virtual IEnumerator BugsOutFeet(float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject feetHidingPlace in hideAndSeek.usedFootPlaces)
		{
			expellingHidingPlaces.Add(feetHidingPlace);
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	/// <summary>
	/// Copies every used anim place without filtering, like the other helpers that take only a
	/// delay.
	/// </summary>
	public virtual IEnumerator BugsOutAnims(float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject animHidingPlace in hideAndSeek.usedAnimPlaces)
		{
			expellingHidingPlaces.Add(animHidingPlace);
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	public virtual IEnumerator BugsOutEyes(float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject eyeHidingPlace in hideAndSeek.usedEyePlaces)
		{
			expellingHidingPlaces.Add(eyeHidingPlace);
		}

		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	
	/// <summary>
	/// Mouth places must carry a HidingPlace, since the cast is not checked. The tongue is added
	/// when found by name and holding a bug.
	/// </summary>
	public virtual IEnumerator BugsOutMouth(float waitFor)
	{
		List<GameObject> expellingHidingPlaces = new System.Collections.Generic.List<GameObject>();
		
		foreach(GameObject mouthHidingPlace in hideAndSeek.usedMouthPlaces)
		{
			if (((HidingPlace)mouthHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null)
			{
				expellingHidingPlaces.Add(mouthHidingPlace);
			}
		}
		
		GameObject tongueHP = GameObject.Find("HidingPlace_Tongue");
		
		if (tongueHP && tongueHP.GetComponent(typeof(HidingPlace)) && ((HidingPlace)tongueHP.GetComponent(typeof(HidingPlace))).myBug != null) expellingHidingPlaces.Add(tongueHP);

		if (expellingHidingPlaces.Count > 0)
		{
			// The monster's behaviour changes at once, before the wait below. The switch to mouth
			// search is skipped while dancing.
			Statics.pauseBehaviours = true;
			if (!Statics.neekoDiscoDancing) monsterBehaviour.SetBehaviour("MouthSearchBhv");
		}
		
		if (expellingHidingPlaces.Count > 0)
		{
			yield return new WaitForSeconds(waitFor);
			StartCoroutine(hideAndSeek.AllBugsOut(expellingHidingPlaces, "Mouth"));
		}
	}
	#endregion
	
}
