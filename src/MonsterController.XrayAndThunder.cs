using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MonsterController : MonoBehaviour {
	
	/// <summary>
	/// Turns on the x-ray look: it raises Statics.xRayTrue, puts transparent materials from
	/// Resources on the body, tongue, eyelids, eyeballs and trunk, puts the GUI storage texture on
	/// the background, and shows the skeleton meshes. It then runs until the duration is used up or
	/// the flag is cleared, and ends through StopXray.
	/// </summary>
	public virtual IEnumerator Xray(float xRayDuration) {
		Statics.xRayTrue = true;
		Material transparentMat = (Material)Resources.Load("XrayNeeko");
		Material transparentEyesMat = (Material)Resources.Load("XrayEyes");
		Material xrayBkgndMat = (Material)Resources.Load("XrayBkgnd");
		xrayBkgndMat.mainTexture = guiControl.guiStorageBackgroundTexture;
		usedMonsterMesh.renderer.sharedMaterial = transparentMat;
		tongueMesh.renderer.sharedMaterial = transparentMat;
		foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes){
			monsterEyelidMesh.renderer.sharedMaterial = transparentEyesMat;
		}
		foreach (Transform eyeball in eyeballs){
			eyeball.gameObject.renderer.sharedMaterial = transparentEyesMat;
		}
		GameObject.Find("Trunk").renderer.sharedMaterial = transparentMat;
		GameObject.Find("Quad_Background").renderer.sharedMaterial = xrayBkgndMat;
		foreach (GameObject skeletonMesh in skeletonMeshes){
			skeletonMesh.SetActive(true);
		}
		
		// Only hiding places whose HidingPlace.myBug is set are gathered. The five lists are
		// scanned in this order (mouth, eye, foot, polyp, anim), and the GUI gets them in that
		// order.
		List<GameObject> usedHidingPlaces = new List<GameObject>();
		foreach (GameObject mouthHidingPlace in hideAndSeek.usedMouthPlaces){
			if (((HidingPlace)mouthHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null){
				usedHidingPlaces.Add(mouthHidingPlace);
			}
		}
		foreach (GameObject eyeHidingPlace in hideAndSeek.usedEyePlaces){
			if (((HidingPlace)eyeHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null){
				usedHidingPlaces.Add(eyeHidingPlace);
			}
		}
		foreach (GameObject footHidingPlace in hideAndSeek.usedFootPlaces){
			if (((HidingPlace)footHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null){
				usedHidingPlaces.Add(footHidingPlace);
			}
		}
		foreach (GameObject polypHidingPlace in hideAndSeek.usedPolypPlaces){
			if (((HidingPlace)polypHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null){
				usedHidingPlaces.Add(polypHidingPlace);
			}
		}
		foreach (GameObject animHidingPlace in hideAndSeek.usedAnimPlaces){
			if (((HidingPlace)animHidingPlace.GetComponent(typeof(HidingPlace))).myBug != null){
				usedHidingPlaces.Add(animHidingPlace);
			}
		}
		guiControl.ShowXrayBugs(usedHidingPlaces);
		
		float timer = 0;
		// The loop also stops early when another caller clears Statics.xRayTrue, such as
		// ThunderGraphics through StopXray. For example, with a duration of 5 at 60 fps it waits
		// about 300 frames. The StopXray call after it does nothing if the flag is already false.
		while (Statics.xRayTrue && timer < xRayDuration){
			timer += Time.deltaTime;
			yield return null;
		}
		StopXray();
	}
	
	/// <summary>
	/// This runs only while the x-ray flag is up, and it clears the flag before restoring, so
	/// repeat calls do nothing. It takes the normal materials from the UberManager, using the
	/// custom-skin body and eyelid materials when Statics.usingCustomSkin is set.
	/// </summary>
	public virtual void StopXray() {
		if (Statics.xRayTrue){
			// Unity's bool conversion is false once the object has been destroyed, so nothing is
			// restored on a destroyed monster.
			if (this.gameObject){
				Statics.xRayTrue = false;
				UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
				tongueMesh.renderer.sharedMaterial = uberManager.monsterMtl;
				if (!Statics.usingCustomSkin){
					usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterMtl;
					foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes){
						monsterEyelidMesh.renderer.sharedMaterial = uberManager.monsterEyelidsMtl;
					}
				}else{
					usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterCustomMtl;
					foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes){
						monsterEyelidMesh.renderer.sharedMaterial = uberManager.monsterCustomEyelidsMtl;
					}
				}
				foreach (Transform eyeball in eyeballs){
					eyeball.gameObject.renderer.sharedMaterial = uberManager.monsterEyeMtl;
				}
				GameObject.Find("Trunk").renderer.sharedMaterial = uberManager.trunkMtl;
				GameObject.Find("Quad_Background").renderer.sharedMaterial = uberManager.bkgndMtl;
				// The color is set on the shared materials. This resets the tint for every
				// renderer that uses them, not only this monster.
				usedMonsterMesh.renderer.sharedMaterial.color = Color.white;
				// Only the first eyelid is reset, which covers the rest because the loops above
				// gave all eyelids the same material. This needs at least one eyelid mesh, or the
				// index throws.
				monsterEyelidMeshes[0].renderer.sharedMaterial.color = Color.white;
				foreach (GameObject skeletonMesh in skeletonMeshes){
					skeletonMesh.SetActive(false);
				}
				guiControl.HideXrayBugs();
			}
		}
	}
	
	/// <summary>
	/// Thunder on: the background changes at once, and after waitFor seconds the body and tongue
	/// become transparent, the eyes and eyelids are hidden, and the skeleton and teeth are shown
	/// with the thunder material. Thunder off puts back the normal materials, the light level and
	/// the visibility, then starts Colorize.
	/// </summary>
	public virtual IEnumerator ThunderGraphics(bool on, float waitFor) {
		UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
		if (on){  // THUNDER ON
			Statics.thunderTrue = true;
			// X-ray is stopped first so its restore cannot later overwrite the thunder materials.
			// Clearing the flag also ends a running Xray loop, and that loop's own StopXray call
			// then does nothing.
			StopXray();
			StartCoroutine(ThunderLight(uberManager.mainLight));
			Material transparentMat = (Material)Resources.Load("ThunderNeeko");
			Material thunderBkgndMat = (Material)Resources.Load("BackgroundThunder");
			Material thunderSkeletonMat = (Material)Resources.Load("SkeletonThunder");
			// A queue of 4000 draws the skeleton after the transparent body (queue 3000 and
			// below), so the bones show through it.
			thunderSkeletonMat.renderQueue = 4000;
			thunderBkgndMat.mainTexture = uberManager.bkgndMtl.mainTexture;
			GameObject.Find("Quad_Background").renderer.sharedMaterial = thunderBkgndMat;
			// Because of this wait, the background and the light flash come before the body
			// changes.
			yield return new WaitForSeconds(waitFor);
			usedMonsterMesh.renderer.sharedMaterial = transparentMat;
			tongueMesh.renderer.sharedMaterial = transparentMat;
			foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes){
				monsterEyelidMesh.renderer.enabled = false;
			}
			foreach (Transform eyeball in eyeballs){
				eyeball.gameObject.renderer.enabled = false;
			}
			foreach (GameObject skeletonMesh in skeletonMeshes){
				skeletonMesh.SetActive(true);
				skeletonMesh.renderer.sharedMaterial = thunderSkeletonMat;
			}
			foreach (GameObject tooth in teeth){
				tooth.renderer.sharedMaterial = thunderSkeletonMat;
			}
		}else{  // THUNDER OFF
			Material defaultSkeletonMat = (Material)Resources.Load("Skeleton");
			Material defaultTeethMat = (Material)Resources.Load("Teeth");
			// mainLightIntensityWas is not set in these methods, so it must already hold the
			// intensity to restore.
			uberManager.mainLight.intensity = mainLightIntensityWas;
			if (!Statics.usingCustomSkin) usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterMtl;
			else usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterCustomMtl;
			tongueMesh.renderer.sharedMaterial = uberManager.monsterMtl;
			foreach (GameObject monsterEyelidMesh in monsterEyelidMeshes){
				monsterEyelidMesh.renderer.enabled = true;
			}
			foreach (Transform eyeball in eyeballs){
				eyeball.gameObject.renderer.enabled = true;
			}
			foreach (GameObject skeletonMesh in skeletonMeshes){
				skeletonMesh.renderer.sharedMaterial = defaultSkeletonMat;
				skeletonMesh.SetActive(false);
			}
			foreach (GameObject tooth in teeth){
				tooth.renderer.sharedMaterial = defaultTeethMat;
			}
			GameObject.Find("Quad_Background").renderer.sharedMaterial = uberManager.bkgndMtl;
			StartCoroutine(Colorize(100f, new Color(0.3f, 0.3f, 0.3f, 1f), true, 1f, 1f));
		}
	}
	
	/// <summary>
	/// lerp grows by 1.2 per second, so the flash lasts about 0.83 s. The curve value maps into the
	/// range 0.05 to 1.5: a value of 0.5 gives 0.775. Afterwards the intensity goes back to
	/// mainLightIntensityWas.
	/// </summary>
	public virtual IEnumerator ThunderLight(Light tLight) {
		float lerp = 0;
		while (lerp < 1){
			lerp += Time.deltaTime * 1.2f;
			tLight.intensity = Mathf.Lerp(0.05f, 1.5f, Statics.thunderLightCurveStatic.Evaluate(lerp));
			yield return null;
		}
		tLight.intensity = mainLightIntensityWas;
	}
	
	public virtual List<GameObject> GetRaycastHitGo(Vector3 atPos) {
		List<GameObject> hitGameObjects = new List<GameObject>();
		int mouthLayerMask = 1 << (int)(Layers.Mouth);
        int eyesLayerMask = 1 << (int)(Layers.Eyes);
		int animLayerMask = 1 << (int)(Layers.AnimNode);
        int headLayerMask = 1 << (int)(Layers.Head);
		int feetLayerMask = 1 << (int)(Layers.FootSearch);
        int closerLayerMask = 1 << (int)(Layers.MouthCloser);
        int totalLayerMask = mouthLayerMask | eyesLayerMask | animLayerMask | headLayerMask | feetLayerMask | closerLayerMask; // The included layers bitshifted to represent an int

		// Ray normalizes its direction, so how far atPos is from the camera does not change the
		// cast. Only maxDistance limits the reach.
		Ray cameraToHitPos = new Ray(Camera.main.transform.position, atPos - Camera.main.transform.position);
		RaycastHit hit = new RaycastHit();
		// normal raycast, too thin on body - extend with spherecast.
		// following the mouse position, check if there's any of this object in a 1 radius sphere.
		float maxDistance = 100;
		// This returns one hit per collider, so a GameObject with several colliders on these
		// layers is added more than once. With no hits the list is empty.
		RaycastHit[] hits = Physics.SphereCastAll(cameraToHitPos, 1f, maxDistance, totalLayerMask);
		if (hits.Length > 0){
			foreach (RaycastHit rh in hits){
				hitGameObjects.Add(rh.collider.gameObject);
			}
		}
		return hitGameObjects;
	}
	
	/// <summary>
	/// Statics.pauseBehaviours stays up while the hop runs. The progress goes up by 4 per second,
	/// so the hop takes about 0.25 s.
	/// </summary>
	public virtual IEnumerator BellyHop() {
		Statics.pauseBehaviours = true;
		float startingLocalPos = belly.localPosition.x;
		float bellyHop = 0;
		while (bellyHop < 1){
			bellyHop += Time.deltaTime * 4f;
			// The clamp makes the last frame read the curve at exactly 1. The belly ends at start
			// minus 0.45 times curve(1), so it is back where it began only if the curve ends at 0.
			bellyHop = Mathf.Clamp(bellyHop, 0, 1);
			float xPos;
			belly.localPosition = new Vector3(xPos = startingLocalPos - (hopCurve.Evaluate(bellyHop)*0.45f), belly.localPosition.y, belly.localPosition.z);
			yield return null;
		}
		Statics.pauseBehaviours = false;
	}
	
	public virtual void SetGrowth(float growthFactor, float armsGrowth, float feetGrowth, float trunkGrowth) {
		// A growthFactor of 0 gives belly 0.7, head 1.33 and eyes 1.1. A growthFactor of 1 gives
		// belly 1, head 1 and eyes 1.
		float bellyGrowth = 0.7f + 0.3f * growthFactor;
		belly.localScale = Vector3.one * bellyGrowth;
		float headGrowth = 1f + 0.33f * (1-growthFactor); // smaller head when full grown, because it's already large.
		head.localScale = Vector3.one * headGrowth;
		float eyesGrowth = 1f + 0.1f * (1-growthFactor); // slightly larger eyes when full grown
		eyesParent.localScale = Vector3.one * eyesGrowth;
		// An armsGrowth of 0 leaves the arms unchanged. Otherwise each hand collider's grandparent
		// is scaled. The feet are always scaled, even when feetGrowth is 0.
		if (armsGrowth != 0) foreach (Transform handCollider in handColliders){
			handCollider.parent.parent.localScale = Vector3.one * armsGrowth;
		}
		foreach (Transform foot in feet){
			foot.localScale = Vector3.one * feetGrowth;
		}
		// A trunkGrowth of 0 gives width 0.32 and length 2.55. A trunkGrowth of 1 gives 0.22 and
		// 1.75. If no object named Trunk exists, the trunk is skipped.
		float trunkScale = 0.22f  + 0.1f * (1-trunkGrowth);
		float trunkLength = 1.75f + 0.8f * (1-trunkGrowth);
		GameObject trunk = GameObject.Find("Trunk");
		if (trunk) trunk.transform.localScale = new Vector3(trunkScale, trunkLength, trunkScale);
	}
	
	public virtual void Main() {
	}
}
