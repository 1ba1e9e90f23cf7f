/*
 * Two coroutine state machines restyle the monster scene. The x-ray enumerator starts by running
 * its setup. It swaps the monster, tongue, eyes, trunk and background to x-ray materials, turns on
 * the skeleton meshes and hands the GUI every hiding place that holds a bug. It then yields once
 * per frame until its duration runs out or Statics.xRayTrue is cleared, and finally calls
 * StopXray. The thunder enumerator either starts thunder, waits thunderDelay seconds and then
 * hides the eyes and repaints the skeleton and teeth, or restores the normal look in one step.
 * Both use _state 1 for finished and 2 for resumed.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

public partial class MonsterController : MonoBehaviour
{
	internal sealed partial class XrayInteriorGenerator : Boo.Lang.GenericGenerator<object>
	{
		public override IEnumerator<object> GetEnumerator()
		{
			// Each enumeration gets a new enumerator, so a restarted x-ray runs setup again with
			// elapsed reset to zero.
			return new XrayInteriorEnumerator(xRayDuration, self);
		}

		[Serializable]
		internal sealed class XrayInteriorEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Material xrayMonsterMaterial;

			internal Material xrayEyesMaterial;

			internal Material xrayBackgroundMaterial;

			internal GameObject eyelid;

			internal IEnumerator eyelidEnumerator;

			internal Transform eyeball;

			internal IEnumerator eyeballEnumerator;

			internal GameObject skeletonMesh;

			internal IEnumerator skeletonEnumerator;

			/// <summary>
			/// Hiding places whose HidingPlace.myBug is set, gathered from the mouth, eye, foot,
			/// polyp and anim lists in that order and handed to ShowXrayBugs.
			/// </summary>
			internal List<GameObject> occupiedPlaces;

			internal GameObject mouthPlace;

			internal IEnumerator mouthEnumerator;

			internal GameObject eyePlace;

			internal IEnumerator eyeEnumerator;

			internal GameObject footPlace;

			internal IEnumerator footEnumerator;

			internal GameObject polypPlace;

			internal IEnumerator polypEnumerator;

			internal GameObject animPlace;

			internal IEnumerator animEnumerator;

			/// <summary>
			/// Seconds counted since setup, compared with duration on every frame.
			/// </summary>
			internal float elapsed;

			internal float duration;

			internal MonsterController controller;

			public XrayInteriorEnumerator(float xRayDuration, MonsterController self_)
			{
				duration = xRayDuration;
				controller = self_;
			}

			/// <summary>
			/// Any state other than 1 or 2 means the first call. That call runs the whole setup and
			/// then falls through to the frame check in the same call, so the first frame's
			/// deltaTime is already counted.
			/// </summary>
			public override bool MoveNext()
			{
				// State 1 is set only on the final step, so later calls do nothing.
				if (_state == 1)
				{
					return false;
				}
				if (_state != 2)
				{
					Statics.xRayTrue = true;
					xrayMonsterMaterial = (Material)Resources.Load("XrayNeeko");
					xrayEyesMaterial = (Material)Resources.Load("XrayEyes");
					xrayBackgroundMaterial = (Material)Resources.Load("XrayBkgnd");
					// The x-ray background material takes the GUI's storage background texture
					// before it is placed on Quad_Background below.
					xrayBackgroundMaterial.mainTexture = controller.guiControl.guiStorageBackgroundTexture;
					// Assigning sharedMaterial puts the loaded asset itself on the renderer, so a
					// change made to that material, like the texture above, shows on every
					// renderer using it.
					controller.usedMonsterMesh.renderer.sharedMaterial = xrayMonsterMaterial;
					controller.tongueMesh.renderer.sharedMaterial = xrayMonsterMaterial;
					eyelidEnumerator = UnityRuntimeServices.GetEnumerator(controller.monsterEyelidMeshes);
					while (eyelidEnumerator.MoveNext())
					{
						object current = eyelidEnumerator.Current;
						if (!(current is GameObject))
						{
							// Elements that are not already GameObjects go through the Boo
							// runtime's Coerce before the cast; every loop below repeats this
							// pattern for its own element type.
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						eyelid = (GameObject)current;
						eyelid.renderer.sharedMaterial = xrayEyesMaterial;
						UnityRuntimeServices.Update(eyelidEnumerator, eyelid);
					}
					eyeballEnumerator = UnityRuntimeServices.GetEnumerator(controller.eyeballs);
					while (eyeballEnumerator.MoveNext())
					{
						object current = eyeballEnumerator.Current;
						if (!(current is Transform))
						{
							current = RuntimeServices.Coerce(current, typeof(Transform));
						}
						eyeball = (Transform)current;
						eyeball.gameObject.renderer.sharedMaterial = xrayEyesMaterial;
						UnityRuntimeServices.Update(eyeballEnumerator, eyeball);
					}
					// Both objects must exist and be active in the scene, because GameObject.Find
					// returns only active objects and the renderer is read straight from its
					// result.
					GameObject.Find("Trunk").renderer.sharedMaterial = xrayMonsterMaterial;
					GameObject.Find("Quad_Background").renderer.sharedMaterial = xrayBackgroundMaterial;
					skeletonEnumerator = UnityRuntimeServices.GetEnumerator(controller.skeletonMeshes);
					while (skeletonEnumerator.MoveNext())
					{
						object current = skeletonEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						skeletonMesh = (GameObject)current;
						skeletonMesh.SetActive(true);
						UnityRuntimeServices.Update(skeletonEnumerator, skeletonMesh);
					}
					occupiedPlaces = new List<GameObject>();
					mouthEnumerator = UnityRuntimeServices.GetEnumerator(controller.hideAndSeek.usedMouthPlaces);
					while (mouthEnumerator.MoveNext())
					{
						object current = mouthEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						mouthPlace = (GameObject)current;
						// A place counts as occupied only when its HidingPlace holds a bug, so
						// empty places are left out; every place in these lists must carry a
						// HidingPlace component for this read to work.
						if (((HidingPlace)mouthPlace.GetComponent(typeof(HidingPlace))).myBug != null)
						{
							occupiedPlaces.Add(mouthPlace);
							UnityRuntimeServices.Update(mouthEnumerator, mouthPlace);
						}
					}
					eyeEnumerator = UnityRuntimeServices.GetEnumerator(controller.hideAndSeek.usedEyePlaces);
					while (eyeEnumerator.MoveNext())
					{
						object current = eyeEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						eyePlace = (GameObject)current;
						if (((HidingPlace)eyePlace.GetComponent(typeof(HidingPlace))).myBug != null)
						{
							occupiedPlaces.Add(eyePlace);
							UnityRuntimeServices.Update(eyeEnumerator, eyePlace);
						}
					}
					footEnumerator = UnityRuntimeServices.GetEnumerator(controller.hideAndSeek.usedFootPlaces);
					while (footEnumerator.MoveNext())
					{
						object current = footEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						footPlace = (GameObject)current;
						if (((HidingPlace)footPlace.GetComponent(typeof(HidingPlace))).myBug != null)
						{
							occupiedPlaces.Add(footPlace);
							UnityRuntimeServices.Update(footEnumerator, footPlace);
						}
					}
					polypEnumerator = UnityRuntimeServices.GetEnumerator(controller.hideAndSeek.usedPolypPlaces);
					while (polypEnumerator.MoveNext())
					{
						object current = polypEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						polypPlace = (GameObject)current;
						if (((HidingPlace)polypPlace.GetComponent(typeof(HidingPlace))).myBug != null)
						{
							occupiedPlaces.Add(polypPlace);
							UnityRuntimeServices.Update(polypEnumerator, polypPlace);
						}
					}
					animEnumerator = UnityRuntimeServices.GetEnumerator(controller.hideAndSeek.usedAnimPlaces);
					while (animEnumerator.MoveNext())
					{
						object current = animEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						animPlace = (GameObject)current;
						if (((HidingPlace)animPlace.GetComponent(typeof(HidingPlace))).myBug != null)
						{
							occupiedPlaces.Add(animPlace);
							UnityRuntimeServices.Update(animEnumerator, animPlace);
						}
					}
					// The list is built fresh on each setup; with no bugs hidden, ShowXrayBugs
					// receives an empty list.
					controller.guiControl.ShowXrayBugs(occupiedPlaces);
					elapsed = 0f;
				}
				// Example: with a duration of 3 and steady 0.02 s frames, this runs about 150
				// frames. A duration of zero or less, or Statics.xRayTrue being cleared elsewhere,
				// ends the effect at the next check.
				if (Statics.xRayTrue && elapsed < duration)
				{
					elapsed += Time.deltaTime;
					// YieldDefault yields null, which a Unity coroutine treats as waiting one
					// frame; state 2 makes the next call skip setup.
					return YieldDefault(2);
				}
				// StopXray is reached whether time ran out or the flag was cleared, so teardown
				// happens once at the end of either path.
				controller.StopXray();
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class ThunderGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Picks the path on the first step: true starts thunder, false restores the normal look.
		/// </summary>
		internal bool thunderOn;

		/// <summary>
		/// Seconds between starting the thunder light and applying the body changes.
		/// </summary>
		internal float thunderDelay;

		internal MonsterController controller;

		public ThunderGenerator(bool on, float waitFor, MonsterController self_)
		{
			thunderOn = on;
			thunderDelay = waitFor;
			controller = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			// A new enumerator is made for each enumeration, carrying the flag and delay given at
			// construction.
			return new ThunderEnumerator(thunderOn, thunderDelay, controller);
		}

		[Serializable]
		internal sealed class ThunderEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Looked up by name on each run; it supplies the main light and the stock monster and
			/// background materials.
			/// </summary>
			internal UberManager uberManager;

			internal Material thunderMonsterMaterial;

			internal Material thunderBackgroundMaterial;

			internal Material thunderSkeletonMaterial;

			internal GameObject eyelid;

			internal IEnumerator eyelidEnumerator;

			internal Transform eyeball;

			internal IEnumerator eyeballEnumerator;

			internal GameObject skeletonMesh;

			internal IEnumerator skeletonEnumerator;

			internal Material skeletonMaterial;

			internal Material teethMaterial;

			internal GameObject restoredEyelid;

			internal IEnumerator restoredEyelidEnumerator;

			internal Transform restoredEyeball;

			internal IEnumerator restoredEyeballEnumerator;

			internal GameObject restoredSkeletonMesh;

			internal IEnumerator restoredSkeletonEnumerator;

			internal int toothIndex;

			internal GameObject[] teeth;

			internal int teethCount;

			internal int restoredToothIndex;

			internal GameObject[] restoredTeeth;

			internal int restoredTeethCount;

			internal bool thunderOn;

			internal float thunderDelay;

			internal MonsterController controller;

			public ThunderEnumerator(bool on, float waitFor, MonsterController self_)
			{
				thunderOn = on;
				thunderDelay = waitFor;
				controller = self_;
			}

			/// <summary>
			/// There are three states. State 1 is finished. State 2 resumes after the delay and
			/// applies the body changes. Any other value is the first call, which either starts
			/// thunder and waits or restores everything at once.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				if (_state == 2)
				{
					// These materials were loaded by the first call of this same enumerator, and
					// state 2 is reached only through the thunderOn branch.
					controller.usedMonsterMesh.renderer.sharedMaterial = thunderMonsterMaterial;
					controller.tongueMesh.renderer.sharedMaterial = thunderMonsterMaterial;
					eyelidEnumerator = UnityRuntimeServices.GetEnumerator(controller.monsterEyelidMeshes);
					while (eyelidEnumerator.MoveNext())
					{
						object current = eyelidEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						eyelid = (GameObject)current;
						// Eyelids and eyeballs are hidden by turning off their renderers rather
						// than by swapping materials; the restore branch turns those renderers
						// back on.
						eyelid.renderer.enabled = false;
						UnityRuntimeServices.Update(eyelidEnumerator, eyelid);
					}
					eyeballEnumerator = UnityRuntimeServices.GetEnumerator(controller.eyeballs);
					while (eyeballEnumerator.MoveNext())
					{
						object current = eyeballEnumerator.Current;
						if (!(current is Transform))
						{
							current = RuntimeServices.Coerce(current, typeof(Transform));
						}
						eyeball = (Transform)current;
						eyeball.gameObject.renderer.enabled = false;
						UnityRuntimeServices.Update(eyeballEnumerator, eyeball);
					}
					skeletonEnumerator = UnityRuntimeServices.GetEnumerator(controller.skeletonMeshes);
					while (skeletonEnumerator.MoveNext())
					{
						object current = skeletonEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						skeletonMesh = (GameObject)current;
						// Skeleton meshes are switched on and given the thunder skeleton material;
						// the restore branch reverses both, setting the material first and then
						// deactivating the mesh.
						skeletonMesh.SetActive(true);
						UnityRuntimeServices.Update(skeletonEnumerator, skeletonMesh);
						skeletonMesh.renderer.sharedMaterial = thunderSkeletonMaterial;
						UnityRuntimeServices.Update(skeletonEnumerator, skeletonMesh);
					}
					toothIndex = 0;
					teeth = controller.teeth;
					teethCount = teeth.Length;
					// Every tooth in controller.teeth gets the same thunder skeleton material; an
					// empty array leaves nothing to change.
					for (; toothIndex < teethCount; toothIndex++)
					{
						teeth[toothIndex].renderer.sharedMaterial = thunderSkeletonMaterial;
					}
				}
				else
				{
					// An active object named __UberManager with an UberManager component must
					// exist, since its light and materials are read on both paths.
					uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
					if (thunderOn)
					{
						Statics.thunderTrue = true;
						// Any running x-ray is stopped before thunder starts, so the two effects
						// do not stack their material swaps.
						controller.StopXray();
						controller.StartCoroutine_Auto(controller.ThunderLight(uberManager.mainLight));
						thunderMonsterMaterial = (Material)Resources.Load("ThunderNeeko");
						thunderBackgroundMaterial = (Material)Resources.Load("BackgroundThunder");
						thunderSkeletonMaterial = (Material)Resources.Load("SkeletonThunder");
						// Render queue 4000 is Unity's Overlay queue, drawn after the geometry and
						// transparent queues, so the skeleton and teeth using this material render
						// over the monster body.
						thunderSkeletonMaterial.renderQueue = 4000;
						// The thunder background takes the stock background's texture, so the
						// backdrop image stays the same while its material changes.
						thunderBackgroundMaterial.mainTexture = uberManager.bkgndMtl.mainTexture;
						GameObject.Find("Quad_Background").renderer.sharedMaterial = thunderBackgroundMaterial;
						// The light effect and background switch happen now; the body changes wait
						// thunderDelay seconds, after which MoveNext resumes in state 2.
						return Yield(2, new WaitForSeconds(thunderDelay));
					}
					// Thunder off: everything below runs in this single call, without yielding.
					skeletonMaterial = (Material)Resources.Load("Skeleton");
					teethMaterial = (Material)Resources.Load("Teeth");
					// The main light goes back to the intensity the controller stored in
					// mainLightIntensityWas.
					uberManager.mainLight.intensity = controller.mainLightIntensityWas;
					// The body gets the custom-skin material only when Statics.usingCustomSkin is
					// set, while the tongue always gets the stock monsterMtl.
					if (!Statics.usingCustomSkin)
					{
						controller.usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterMtl;
					}
					else
					{
						controller.usedMonsterMesh.renderer.sharedMaterial = uberManager.monsterCustomMtl;
					}
					controller.tongueMesh.renderer.sharedMaterial = uberManager.monsterMtl;
					restoredEyelidEnumerator = UnityRuntimeServices.GetEnumerator(controller.monsterEyelidMeshes);
					while (restoredEyelidEnumerator.MoveNext())
					{
						object current = restoredEyelidEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						restoredEyelid = (GameObject)current;
						restoredEyelid.renderer.enabled = true;
						UnityRuntimeServices.Update(restoredEyelidEnumerator, restoredEyelid);
					}
					restoredEyeballEnumerator = UnityRuntimeServices.GetEnumerator(controller.eyeballs);
					while (restoredEyeballEnumerator.MoveNext())
					{
						object current = restoredEyeballEnumerator.Current;
						if (!(current is Transform))
						{
							current = RuntimeServices.Coerce(current, typeof(Transform));
						}
						restoredEyeball = (Transform)current;
						restoredEyeball.gameObject.renderer.enabled = true;
						UnityRuntimeServices.Update(restoredEyeballEnumerator, restoredEyeball);
					}
					restoredSkeletonEnumerator = UnityRuntimeServices.GetEnumerator(controller.skeletonMeshes);
					while (restoredSkeletonEnumerator.MoveNext())
					{
						object current = restoredSkeletonEnumerator.Current;
						if (!(current is GameObject))
						{
							current = RuntimeServices.Coerce(current, typeof(GameObject));
						}
						restoredSkeletonMesh = (GameObject)current;
						restoredSkeletonMesh.renderer.sharedMaterial = skeletonMaterial;
						UnityRuntimeServices.Update(restoredSkeletonEnumerator, restoredSkeletonMesh);
						// Skeleton meshes end up inactive after this path, whatever their state
						// was before thunder began.
						restoredSkeletonMesh.SetActive(false);
						UnityRuntimeServices.Update(restoredSkeletonEnumerator, restoredSkeletonMesh);
					}
					restoredToothIndex = 0;
					restoredTeeth = controller.teeth;
					restoredTeethCount = restoredTeeth.Length;
					for (; restoredToothIndex < restoredTeethCount; restoredToothIndex++)
					{
						restoredTeeth[restoredToothIndex].renderer.sharedMaterial = teethMaterial;
					}
					GameObject.Find("Quad_Background").renderer.sharedMaterial = uberManager.bkgndMtl;
					// Restoration ends by starting the controller's Colorize coroutine with a 0.3
					// grey at full alpha.
					controller.StartCoroutine_Auto(controller.Colorize(100f, new Color(0.3f, 0.3f, 0.3f, 1f), true, 1f, 1f));
				}
				// The delayed path and the immediate path both finish here: state 1 is set and
				// MoveNext returns false, which ends the coroutine.
				YieldDefault(1);
				return false;
			}
		}
	}
}
