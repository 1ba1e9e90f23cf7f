/*
 * Runs a horizontal, swipeable carousel of button objects that keeps one button focused in the
 * centre. Buttons sit in orderedButtons under the carrier transform, spaced sideBtnsOffset apart.
 * Touch input from Update goes through OnClickDown, OnClickHeld and OnClickRelease, which drag the
 * carrier; SnapCarousel or SwipeCarousel then animate it to a whole-button offset, and
 * ResetCarouselPos folds that offset into the buttons and returns the carrier to x 0. The swipe
 * and snap coroutines share the snapping, swipingTo, swiping and stop flags, so a new layout call
 * or drag can cut a running animation short. The setter methods rebuild the button list from owned
 * items, skins, colours or promos by cloning the first button, then position the carousel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GUI_Carousel : MonoBehaviour
{
	public bool itemCarousel;

	/// <summary>
	/// Parent transform that drags and animations move; the buttons are its children, except
	/// briefly inside ResetCarouselPos and RepositionCarousel.
	/// </summary>
	public Transform carrier;

	public Vector3 centralBtnPos;

	/// <summary>
	/// Horizontal spacing between neighbouring buttons in local units; layout, drag limits, snap
	/// targets and tap zones all scale with it.
	/// </summary>
	public float sideBtnsOffset;

	public float sideBtnsVerticalOffset;

	public float centralBtnScale;

	public float sideBtnsScale;

	public float centralBtnAlpha;

	public float sideBtnsAlpha;

	/// <summary>
	/// Draw order passed to GUI_CarouselBtn.Reorder for the focused button; sideBtnsOrder goes to
	/// the others and is also the widget depth for new clones.
	/// </summary>
	public int centralBtnOrder;

	public int sideBtnsOrder;

	/// <summary>
	/// Buttons in display order; index i is laid out at (i - focus index) * sideBtnsOffset. Entries
	/// need a collider and a GUI_CarouselBtn, because FocusBtn and DisableBtns use both.
	/// </summary>
	public List<GameObject> orderedButtons;

	/// <summary>
	/// Index to focus on Start; SetSpecialButtons shifts it when it removes entries, and Start
	/// clamps it into range.
	/// </summary>
	public int startingButtonIdx;

	/// <summary>
	/// Centred button; FocusedIndex looks it up in orderedButtons.
	/// </summary>
	public GameObject focusedBtn;

	/// <summary>
	/// Set by BreakInput so hold and release events are ignored until a new press passes the
	/// GUI_Controllable check.
	/// </summary>
	private bool ignoreInputHoldAndRelease;

	private Vector2 screenHeldLastTimeAt;

	private bool clickSequenceInProgress;

	private RaycastHit hit;

	/// <summary>
	/// World-space point where the press hit the carousel collider; drag distance is measured from
	/// its x.
	/// </summary>
	private Vector3 initialHit;

	/// <summary>
	/// True while a finger drag moves the carrier directly.
	/// </summary>
	private bool swiping;

	/// <summary>
	/// Raised while the carousel moves, or for one frame after PokeCarousel; this class only writes
	/// it.
	/// </summary>
	public bool carouselEngaged;

	/// <summary>
	/// Maps snap progress 0..1 to the blend between start and target; it must reach 1 at its end
	/// for a snap to finish by position.
	/// </summary>
	public AnimationCurve snapCurve;

	/// <summary>
	/// Computed at press time and in SwipeToNext: false when the focused button is the first (for
	/// left) or the last (for right).
	/// </summary>
	private bool canGoLeft;

	private bool canGoRight;

	private GameObject uiRoot;

	public float swipeMultiplier;

	/// <summary>
	/// While stopSnapping or stopSwiping is true, the matching animation loop exits on its next
	/// frame; both layout methods raise them.
	/// </summary>
	private bool stopSnapping;

	private bool stopSwiping;

	private bool didRegisterHeld;

	/// <summary>
	/// Hold and release act only if the press hit an object tagged Carousel.
	/// </summary>
	private bool didClickDownCarousel;

	/// <summary>
	/// Carrier x when the drag started; MoveCarousel offsets from it, and SnapCarousel reads the
	/// drag direction from the difference.
	/// </summary>
	private float carrierInitialPos;

	/// <summary>
	/// Carrier x that the SwipeCarousel loop moves toward; further swipe calls extend it while that
	/// loop runs.
	/// </summary>
	private float swipeTargetPos;

	private bool swipingTo;

	public float swipeSpeed;

	/// <summary>
	/// Focused index when the current SwipeCarousel run began, used to bound extended targets.
	/// </summary>
	private int focusedIndexAtSwipeToStart;

	private bool snapping;

	/// <summary>
	/// Signed number of button widths to snap by; a positive value moves the carrier right, showing
	/// earlier buttons.
	/// </summary>
	private int snapAmount;

	private int focusedIndexAtSnapStart;

	/// <summary>
	/// Focused index when the current drag started; the first snap of a drag clamps against it.
	/// </summary>
	private int focusedIndexAtMoveStart;

	public float snapSpeed;

	/// <summary>
	/// The stop flags start true, so no animation loop counts as running before any input.
	/// </summary>
	public GUI_Carousel()
	{
		orderedButtons = new List<GameObject>();
		canGoLeft = true;
		swipeMultiplier = 1f;
		stopSnapping = true;
		stopSwiping = true;
		swipeSpeed = 3f;
		snapAmount = 1;
	}

	/// <summary>
	/// SetSpecialButtons runs first because it can remove buttons and change startingButtonIdx. The
	/// list must still hold at least one button, since PositionCarouselInstant indexes it.
	/// </summary>
	public virtual void Start()
	{
		SetSpecialButtons();
		PositionCarouselInstant(Mathf.Clamp(startingButtonIdx, 0, orderedButtons.Count - 1));
	}

	/// <summary>
	/// Unity only runs coroutines on active objects, so an inactive carousel is laid out at once
	/// instead.
	/// </summary>
	public virtual void PositionCarousel(int focusIndex)
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine_Auto(PositionCarouselCoroutined(focusIndex));
		}
		else
		{
			PositionCarouselInstant(focusIndex);
		}
	}

	/// <summary>
	/// Lays out the buttons around focusIndex without animation: with offset 2 and focus 1, buttons
	/// 0, 1 and 2 land at x -2, 0 and 2. Raising the stop flags makes any running swipe or snap
	/// loop quit on its next frame. The carrier's own x is left unchanged, and focusIndex must be a
	/// valid index.
	/// </summary>
	public virtual void PositionCarouselInstant(int focusIndex)
	{
		Debug.Log("position instant");
		stopSnapping = true;
		stopSwiping = true;
		int buttonIdx = 0;
		buttonIdx = 0;
		while (buttonIdx < orderedButtons.Count)
		{
			Vector3 position = orderedButtons[buttonIdx].transform.localPosition;
			position.x = (float)(buttonIdx - focusIndex) * 1f * sideBtnsOffset;
			orderedButtons[buttonIdx].transform.localPosition = position;
			buttonIdx++;
		}
		// All colliders go off first, so only the newly focused button ends up clickable.
		DisableBtns();
		FocusBtn(orderedButtons[focusIndex]);
		focusedBtn.collider.enabled = true;
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine_Auto(PokeCarousel());
		}
	}

	/// <summary>
	/// Same layout as PositionCarouselInstant, but it waits one frame after raising the stop flags,
	/// giving a running SwipeCarousel or SnapCarousel loop a frame in which to see them before the
	/// buttons move.
	/// </summary>
	public virtual IEnumerator PositionCarouselCoroutined(int focusIndex)
	{
		Debug.Log("position coroutined");
		stopSnapping = true;
		stopSwiping = true;
		yield return null;
		int buttonIdx = 0;
		buttonIdx = 0;
		while (buttonIdx < orderedButtons.Count)
		{
			float targetX = (float)(buttonIdx - focusIndex) * 1f * sideBtnsOffset;
			Vector3 position = orderedButtons[buttonIdx].transform.localPosition;
			position.x = targetX;
			orderedButtons[buttonIdx].transform.localPosition = position;
			buttonIdx++;
		}
		DisableBtns();
		FocusBtn(orderedButtons[focusIndex]);
		focusedBtn.collider.enabled = true;
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine_Auto(PokeCarousel());
		}
	}

	/// <summary>
	/// Removes item buttons whose GUI_ItemSprite amount is zero or less and animates the gap
	/// closed. Lowering Statics.GUI_Controllable for the whole run blocks new presses, since
	/// OnClickDown needs it at 0; it is raised again at the end. Every button must carry a
	/// GUI_ItemSprite.
	/// </summary>
	public virtual IEnumerator RepositionCarousel()
	{
		Statics.GUI_Controllable--;
		int destroyedAt = -1;
		int itemIdx = 0;
		// Walking backwards keeps the unvisited indices valid after RemoveAt; destroyedAt ends as
		// the lowest removed index.
		itemIdx = orderedButtons.Count - 1;
		while (itemIdx >= 0)
		{
			GameObject orderedButton = orderedButtons[itemIdx];
			if (((GUI_ItemSprite)orderedButton.GetComponent(typeof(GUI_ItemSprite))).amount <= 0)
			{
				orderedButtons.RemoveAt(itemIdx);
				UnityEngine.Object.Destroy(orderedButton);
				destroyedAt = itemIdx;
			}
			itemIdx--;
		}
		if (destroyedAt >= 0 && orderedButtons.Count > 0)
		{
			// The lowest removed entry sat past the new last button, so the button before it gets
			// focus and the carousel swipes left onto it.
			if (destroyedAt == orderedButtons.Count)
			{
				focusedBtn = orderedButtons[destroyedAt - 1];
				carouselEngaged = true;
				yield return StartCoroutine_Auto(SwipeCarousel("Left"));
			}
			else
			{
				// Otherwise the buttons before the gap are lifted out of the carrier so they stay
				// put, and the carrier slides the following buttons left by one offset. Example:
				// A, B and C with B centred and removed give destroyedAt 1; A stays, and C becomes
				// focused and moves into B's place.
				itemIdx = 0;
				while (itemIdx < destroyedAt)
				{
					orderedButtons[itemIdx].transform.parent = transform;
					itemIdx++;
				}
				focusedBtn = orderedButtons[destroyedAt];
				carouselEngaged = true;
				yield return StartCoroutine_Auto(SwipeCarousel("Right"));
			}
		}
		else if (orderedButtons.Count == 0)
		{
			// With no buttons left, the whole carousel is hidden.
			gameObject.SetActive(false);
		}
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine_Auto(PokeCarousel());
		}
		Statics.GUI_Controllable++;
	}

	/// <summary>
	/// Coroutines stop when the object is deactivated, so a snap cut off that way would leave
	/// snapping set; clearing it here lets the next release snap from scratch.
	/// </summary>
	public virtual void OnEnable()
	{
		StartCoroutine_Auto(PokeCarousel());
		snapAmount = 0;
		snapping = false;
	}

	/// <summary>
	/// Keeps carouselEngaged true for one frame, so readers of that flag see the carousel as busy
	/// across a re-layout.
	/// </summary>
	public virtual IEnumerator PokeCarousel()
	{
		carouselEngaged = true;
		yield return null;
		carouselEngaged = false;
	}

	/// <summary>
	/// With a single button there is nothing to swipe, so input is skipped. Only touch input is
	/// read here; DoClicks maps the mouse the same way.
	/// </summary>
	public virtual void Update()
	{
		if (orderedButtons.Count > 1)
		{
			DoTouches();
		}
	}

	/// <summary>
	/// Starts a gesture only when Statics.GUI_Controllable is 0. The ray from the GUI camera must
	/// hit this object's collider within 200 units, and the hit object must be tagged Carousel; the
	/// edge flags then stop dragging past the first or last button.
	/// </summary>
	public virtual void OnClickDown(Vector2 clickedAt)
	{
		didRegisterHeld = false;
		if (Statics.GUI_Controllable == 0)
		{
			ignoreInputHoldAndRelease = false;
			clickSequenceInProgress = true;
			screenHeldLastTimeAt = clickedAt;
			Ray ray = GUI_Control.nGuiCam.ScreenPointToRay(clickedAt);
			if (collider.Raycast(ray, out hit, 200f) && hit.collider.gameObject.tag == "Carousel")
			{
				didClickDownCarousel = true;
				initialHit = hit.point;
				canGoRight = true;
				canGoLeft = true;
				int focusedIndex = FocusedIndex();
				if (focusedIndex == 0)
				{
					canGoLeft = false;
				}
				if (focusedIndex == orderedButtons.Count - 1)
				{
					canGoRight = false;
				}
			}
		}
	}

	/// <summary>
	/// Turns finger movement into a drag. swipeDistance is the x change since the press times
	/// swipeMultiplier, positive when the finger moves left: a press at x 1.0 and a hold at 0.8
	/// with multiplier 1 give 0.2. A drag starts once the distance exceeds 0.05 and no swipe
	/// animation is running; starting one disables every collider and records the carrier's start.
	/// </summary>
	public virtual void OnClickHeld(Vector2 holdAt)
	{
		didRegisterHeld = true;
		if (clickSequenceInProgress && didClickDownCarousel)
		{
			Ray ray = GUI_Control.nGuiCam.ScreenPointToRay(holdAt);
			if (collider.Raycast(ray, out hit, 200f))
			{
				float swipeDistance = (initialHit.x - hit.point.x) * swipeMultiplier;
				if (!swiping && !swipingTo && !(Mathf.Abs(swipeDistance) <= 0.05f))
				{
					carouselEngaged = true;
					DisableBtns();
					carrierInitialPos = carrier.localPosition.x;
					swiping = true;
					focusedIndexAtMoveStart = FocusedIndex();
				}
				// While a SwipeCarousel animation runs, the drag is ignored so the two don't fight
				// over the carrier.
				if (swiping && !swipingTo)
				{
					MoveCarousel(swipeDistance);
				}
			}
		}
	}

	/// <summary>
	/// Ends a gesture: a drag hands over to SnapCarousel, and a tap on the carousel steps one
	/// button according to where it landed. The three flags are cleared in every case so the next
	/// press starts clean.
	/// </summary>
	public virtual void OnClickRelease(Vector2 releasedAt)
	{
		// A quick tap may bring no hold event, so one is run here with the release point to catch
		// any drag.
		if (!didRegisterHeld)
		{
			OnClickHeld(releasedAt);
		}
		if (clickSequenceInProgress)
		{
			if (swiping)
			{
				swiping = false;
				StartCoroutine_Auto(SnapCarousel());
				// The grandparent object is told about the interaction; no receiver is required.
				transform.parent.parent.gameObject.SendMessage("PlayedCarousel", SendMessageOptions.DontRequireReceiver);
			}
			else if (didClickDownCarousel && UICamera.hoveredObject == gameObject)
			{
				Ray ray = GUI_Control.nGuiCam.ScreenPointToRay(releasedAt);
				if (collider.Raycast(ray, out hit, 200f))
				{
					// The tap is measured in carrier space. With sideBtnsOffset 1, a tap above x
					// -0.3 (the centre and right side included) swipes right, one below -0.8
					// swipes left, and one in between moves nothing, though PlayedCarousel is
					// still sent.
					Vector3 localHit = carrier.InverseTransformPoint(hit.point);
					if (!(localHit.x <= -(sideBtnsOffset * 0.3f)) && canGoRight)
					{
						carouselEngaged = true;
						StartCoroutine_Auto(SwipeCarousel("Right"));
					}
					else if (!(localHit.x >= -(sideBtnsOffset * 0.8f)) && canGoLeft)
					{
						carouselEngaged = true;
						StartCoroutine_Auto(SwipeCarousel("Left"));
					}
					transform.parent.parent.gameObject.SendMessage("PlayedCarousel", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		didClickDownCarousel = false;
		clickSequenceInProgress = false;
		swiping = false;
	}

	/// <summary>
	/// Puts the carrier under the finger, with the distance clamped to one button either way: with
	/// offset 2 and a start of 0, a distance of 1.5 places the carrier at -2.
	/// </summary>
	public virtual void MoveCarousel(float swipeDistance)
	{
		swipeDistance = Mathf.Clamp(swipeDistance, -1f, 1f);
		float targetX = carrierInitialPos - swipeDistance * sideBtnsOffset;
		Vector3 position = carrier.localPosition;
		position.x = targetX;
		carrier.localPosition = position;
	}

	/// <summary>
	/// Steps to the next button from code and does nothing on the last one. The current button's
	/// collider goes off first so it can't be tapped mid-move.
	/// </summary>
	public virtual void SwipeToNext()
	{
		canGoRight = true;
		int focusedIndex = FocusedIndex();
		if (focusedIndex == orderedButtons.Count - 1)
		{
			canGoRight = false;
		}
		if (canGoRight)
		{
			orderedButtons[focusedIndex].collider.enabled = false;
			carouselEngaged = true;
			StartCoroutine_Auto(SwipeCarousel("Right"));
		}
	}

	/// <summary>
	/// Animates the carrier by one button: Left moves it toward positive x (earlier buttons), Right
	/// toward negative x. Nothing moves while a snap runs. A call made during a running swipe only
	/// pushes swipeTargetPos one more button, clamped so the carrier can't pass the first or last
	/// button; 5 buttons, start index 1 and offset 2 give a range of -6 to 2.
	/// </summary>
	public virtual IEnumerator SwipeCarousel(string to)
	{
		stopSwiping = false;
		// While the tutorial stat is still 0, the first swipe on a carousel that has
		// GUI_ItemCarouselTut finishes that tutorial step.
		if (UberManager.stats[(int)Stat.doneItemSelectTut] == 0 && transform.gameObject.GetComponent(typeof(GUI_ItemCarouselTut)))
		{
			((GUI_ItemCarouselTut)transform.gameObject.GetComponent(typeof(GUI_ItemCarouselTut))).DoneSelectTut();
		}
		if (!snapping)
		{
			int swipeDir = 0;
			if (to == "Left")
			{
				swipeDir = 1;
			}
			else if (to == "Right")
			{
				swipeDir = -1;
			}
			if (swipingTo)
			{
				swipeTargetPos += sideBtnsOffset * (float)swipeDir;
				swipeTargetPos = Mathf.Clamp(swipeTargetPos, (0f - sideBtnsOffset) * (float)(orderedButtons.Count - (focusedIndexAtSwipeToStart + 1)), sideBtnsOffset * (float)focusedIndexAtSwipeToStart);
			}
			else
			{
				swipingTo = true;
				focusedIndexAtSwipeToStart = FocusedIndex();
				swipeTargetPos = sideBtnsOffset * (float)swipeDir;
				float initialPosition = carrier.localPosition.x;
				float lerp = 0;
				// Moves at swipeSpeed units per second and clamps at the target so it lands on it
				// exactly. The loop also ends when a snap starts or when a re-layout raises
				// stopSwiping.
				while (!snapping && carrier.localPosition.x != swipeTargetPos && !stopSwiping)
				{
					lerp += Time.deltaTime * swipeSpeed;
					lerp = Mathf.Clamp(lerp, 0, 1f);
					Vector3 position = carrier.localPosition;
					position.x = carrier.localPosition.x + Time.deltaTime * (float)swipeDir * swipeSpeed;
					carrier.localPosition = position;
					if (swipeDir < 0)
					{
						Vector3 clampedPosition = carrier.localPosition;
						clampedPosition.x = Mathf.Clamp(carrier.localPosition.x, swipeTargetPos, carrier.localPosition.x);
						carrier.localPosition = clampedPosition;
					}
					else if (swipeDir > 0)
					{
						Vector3 clampedPosition = carrier.localPosition;
						clampedPosition.x = Mathf.Clamp(carrier.localPosition.x, carrier.localPosition.x, swipeTargetPos);
						carrier.localPosition = clampedPosition;
					}
					yield return null;
				}
				// If a snap took over, the snap does the final reset.
				if (!snapping)
				{
					ResetCarouselPos();
					carouselEngaged = false;
				}
				swipingTo = false;
			}
		}
	}

	/// <summary>
	/// Settles the carrier on a whole-button offset after a drag. Mathf.Sign returns 1 for 0, so a
	/// fresh snap gets ±1 from the drag direction, and a snap that is already running adds that
	/// step to its amount. The amount is then clamped so the target stays within the list: with 4
	/// buttons and index 1, the range is -2 to 1.
	/// </summary>
	public virtual IEnumerator SnapCarousel()
	{
		stopSnapping = false;
		if (UberManager.stats[(int)Stat.doneItemSelectTut] == 0 && transform.gameObject.GetComponent(typeof(GUI_ItemCarouselTut)))
		{
			((GUI_ItemCarouselTut)transform.gameObject.GetComponent(typeof(GUI_ItemCarouselTut))).DoneSelectTut();
		}
		int relevantFocusedIndex = default(int);
		if (snapping)
		{
			snapAmount = (int)((float)snapAmount + 1f * Mathf.Sign(carrier.localPosition.x - carrierInitialPos));
			relevantFocusedIndex = focusedIndexAtSnapStart;
		}
		else
		{
			focusedIndexAtSnapStart = FocusedIndex();
			relevantFocusedIndex = focusedIndexAtMoveStart;
			snapAmount = (int)(0f + 1f * Mathf.Sign(carrier.localPosition.x - carrierInitialPos));
		}
		snapAmount = Mathf.Clamp(snapAmount, -(orderedButtons.Count - 1 - relevantFocusedIndex), relevantFocusedIndex);
		float targetPos = default(float);
		int lerpDir = default(int);
		targetPos = sideBtnsOffset * (float)snapAmount;
		// A fresh snap returns to 0 if the carrier moved less than a seventh of the offset (under
		// 0.2 with offset 1.4), or if it moved toward an edge it may not cross.
		if ((Mathf.Abs(carrier.localPosition.x) < sideBtnsOffset / 7f || (!(carrier.localPosition.x <= 0f) && !canGoLeft) || (!(carrier.localPosition.x >= 0f) && !canGoRight)) && !snapping)
		{
			lerpDir = -1;
			snapAmount = 0;
			targetPos = 0f;
		}
		else
		{
			lerpDir = 1;
		}
		snapping = true;
		float initialPosition = carrier.localPosition.x;
		float lerp = 0;
		while (!swiping && carrier.localPosition.x != targetPos && !stopSnapping)
		{
			// Progress is scaled by offset over distance, so every snap moves at the same average
			// speed and a two-button snap takes twice as long as a one-button one. When the
			// carrier already sits on the target the loop never runs, so there is no division by
			// zero.
			lerp += Time.deltaTime * (sideBtnsOffset / Mathf.Abs(initialPosition - targetPos)) * snapSpeed;
			lerp = Mathf.Clamp(lerp, 0, 1f);
			Vector3 position = carrier.localPosition;
			position.x = Mathf.Lerp(initialPosition, targetPos, snapCurve.Evaluate(lerp));
			carrier.localPosition = position;
			yield return null;
		}
		// If a new drag broke into the snap, the carrier stays where it is; otherwise the offset
		// is folded into the buttons and the snap state resets.
		if (!swiping)
		{
			ResetCarouselPos();
			carouselEngaged = false;
			snapping = false;
			snapAmount = 1;
		}
	}

	/// <summary>
	/// Moves the focus: the old button loses its focused flag, its central draw order and its
	/// collider; the new one gets central order and the flag. Skin, colour and promo setup then
	/// runs for whichever of those components the new button has. The new button's collider is not
	/// enabled here.
	/// </summary>
	public virtual void FocusBtn(GameObject btnObj)
	{
		if (focusedBtn)
		{
			((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).focused = false;
			((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).Reorder(sideBtnsOrder);
			focusedBtn.collider.enabled = false;
		}
		((GUI_CarouselBtn)btnObj.GetComponent(typeof(GUI_CarouselBtn))).Reorder(centralBtnOrder);
		focusedBtn = btnObj;
		((GUI_CarouselBtn)focusedBtn.GetComponent(typeof(GUI_CarouselBtn))).focused = true;
		if (focusedBtn.GetComponent(typeof(GUI_SkinBtn)))
		{
			((GUI_SkinBtn)focusedBtn.GetComponent(typeof(GUI_SkinBtn))).SetSkin();
		}
		if (focusedBtn.GetComponent(typeof(GUI_ColorBtn)))
		{
			((GUI_ColorBtn)focusedBtn.GetComponent(typeof(GUI_ColorBtn))).SetColor();
		}
		if (focusedBtn.GetComponent(typeof(GUI_MoreGamesBtn)))
		{
			((GUI_MoreGamesBtn)focusedBtn.GetComponent(typeof(GUI_MoreGamesBtn))).SetLink();
		}
	}

	/// <summary>
	/// Returns the last index holding focusedBtn, or 0 when focusedBtn is null or not in the list.
	/// </summary>
	public virtual int FocusedIndex()
	{
		int result = 0;
		for (int i = 0; i < orderedButtons.Count; i++)
		{
			if (orderedButtons[i] == focusedBtn)
			{
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Turns off every button's collider, so taps can't reach buttons while they move.
	/// </summary>
	public virtual void DisableBtns()
	{
		GameObject button = null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(orderedButtons);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			button = (GameObject)current;
			button.collider.enabled = false;
			UnityRuntimeServices.Update(enumerator, button);
		}
	}

	/// <summary>
	/// Folds the carrier's x into the buttons: reparenting to this transform keeps each button's
	/// world position, the carrier goes back to x 0, and reparenting back leaves the buttons in
	/// place. For example, a carrier at -2 with a button at local 2 ends with that button at local
	/// 0 under an unscaled carrier at 0. The focused button is then made clickable again.
	/// </summary>
	public virtual void ResetCarouselPos()
	{
		GameObject button = null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(orderedButtons);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			button = (GameObject)current;
			button.transform.parent = transform;
			UnityRuntimeServices.Update(enumerator, button);
		}
		Vector3 position = carrier.localPosition;
		position.x = 0f;
		carrier.localPosition = position;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(orderedButtons);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is GameObject))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(GameObject));
			}
			button = (GameObject)current2;
			button.transform.parent = carrier;
			UnityRuntimeServices.Update(enumerator2, button);
		}
		focusedBtn.collider.enabled = true;
	}

	public virtual void EnableFocusedBtnCollider()
	{
		focusedBtn.collider.enabled = true;
	}

	/// <summary>
	/// Mouse version of DoTouches: a press always reaches OnClickDown, while hold and release pass
	/// only if BreakInput hasn't set the ignore flag.
	/// </summary>
	public virtual void DoClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			OnClickDown(Input.mousePosition);
		}
		else if (Input.GetMouseButton(0) && !ignoreInputHoldAndRelease)
		{
			OnClickHeld(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0) && !ignoreInputHoldAndRelease)
		{
			OnClickRelease(Input.mousePosition);
		}
	}

	/// <summary>
	/// Only the first touch is read, and Moved and Stationary both count as holding.
	/// </summary>
	public virtual void DoTouches()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			TouchPhase phase = touch.phase;
			if (phase == TouchPhase.Began)
			{
				OnClickDown(touch.position);
			}
			else if (phase == TouchPhase.Moved)
			{
				if (!ignoreInputHoldAndRelease)
				{
					OnClickHeld(touch.position);
				}
			}
			else if (phase == TouchPhase.Stationary)
			{
				if (!ignoreInputHoldAndRelease)
				{
					OnClickHeld(touch.position);
				}
			}
			else if (phase == TouchPhase.Ended && !ignoreInputHoldAndRelease)
			{
				OnClickRelease(touch.position);
			}
		}
	}

	/// <summary>
	/// Rebuilds the item carousel from UberManager.ownedItems, where x is an item id and y its
	/// amount, both rounded. Every button except the first is destroyed, and the first is reused
	/// for the first item with an amount above zero. Items at zero or below are skipped, and the
	/// carousel hides when nothing is shown or when either tutorial stat isn't 1.
	/// </summary>
	public virtual void SetOwnedItems()
	{
		int count = orderedButtons.Count;
		for (int idx = count - 1; idx > 0; idx--)
		{
			GameObject removedButton = orderedButtons[idx];
			orderedButtons[idx] = null;
			UnityEngine.Object.Destroy(removedButton);
			orderedButtons.RemoveAt(idx);
		}
		if (UberManager.ownedItems.Count > 0 && UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 1 && UberManager.stats[(int)Stat.everSeenTutorial] == 1)
		{
			gameObject.SetActive(true);
			GUI_CarouselBtn carouselBtn = null;
			bool firstItemSet = false;
			int shownCount = 0;
			for (int i = 0; i < UberManager.ownedItems.Count; i++)
			{
				int itemId = Mathf.RoundToInt(UberManager.ownedItems[i].x);
				int itemAmount = Mathf.RoundToInt(UberManager.ownedItems[i].y);
				if (itemAmount <= 0)
				{
					continue;
				}
				if (!firstItemSet)
				{
					// With no template left in the list, the Carrier/Item_Default child is cloned
					// to become the first button.
					if (orderedButtons.Count == 0)
					{
						Transform defaultItem = base.transform.Find("Carrier/Item_Default");
						GameObject newButton = NGUITools.AddChild(carrier.gameObject, defaultItem.gameObject);
						orderedButtons.Add(newButton);
						newButton.SetActive(true);
					}
					carouselBtn = (GUI_CarouselBtn)orderedButtons[0].GetComponent(typeof(GUI_CarouselBtn));
					carouselBtn.focused = false;
					carouselBtn.Reorder(sideBtnsOrder);
					orderedButtons[0].name = "Item_" + itemId.ToString();
					((GUI_ItemSprite)orderedButtons[0].GetComponent(typeof(GUI_ItemSprite))).DefineItemTo(itemId, itemAmount);
					shownCount++;
					firstItemSet = true;
				}
				else
				{
					// Later items clone the first button, then overwrite its item data, name and
					// depth.
					GameObject itemButton = NGUITools.AddChild(carrier.gameObject, orderedButtons[0]);
					orderedButtons.Add(itemButton);
					carouselBtn = (GUI_CarouselBtn)itemButton.GetComponent(typeof(GUI_CarouselBtn));
					carouselBtn.focused = false;
					carouselBtn.Reorder(sideBtnsOrder);
					itemButton.name = "Item_" + itemId.ToString();
					((GUI_ItemSprite)itemButton.GetComponent(typeof(GUI_ItemSprite))).DefineItemTo(itemId, itemAmount);
					((UIWidget)itemButton.GetComponent(typeof(UIWidget))).depth = sideBtnsOrder;
					shownCount++;
					firstItemSet = true;
				}
			}
			if (shownCount == 0)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
		// Positioning runs even if the carousel was just hidden, and then takes the instant path.
		if (orderedButtons.Count > 0)
		{
			PositionCarousel(0);
		}
	}

	/// <summary>
	/// Removes, by name, the buttons for features this build doesn't offer; each search keeps the
	/// last match, and -50 means not found. When a removal is at or before startingButtonIdx, the
	/// index is shifted down so it still points at the same button.
	/// </summary>
	public virtual void SetSpecialButtons()
	{
		int i = 0;
		uiRoot = GameObject.Find("UI Root");
		if (!UberManager.buildInfo.photoMode)
		{
			int photoIdx = -50;
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_Photo")
				{
					photoIdx = i;
				}
				i++;
			}
			if (photoIdx >= 0)
			{
				orderedButtons[photoIdx].SetActive(false);
				orderedButtons.RemoveAt(photoIdx);
				// These first two shifts can leave the index at -1; Start clamps it later.
				if (startingButtonIdx >= photoIdx)
				{
					startingButtonIdx--;
				}
			}
		}
		if (!UberManager.buildInfo.moreGames)
		{
			int moreGamesIdx = -50;
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_MoreGames")
				{
					moreGamesIdx = i;
				}
				i++;
			}
			if (moreGamesIdx >= 0)
			{
				orderedButtons[moreGamesIdx].SetActive(false);
				orderedButtons.RemoveAt(moreGamesIdx);
				if (startingButtonIdx >= moreGamesIdx)
				{
					startingButtonIdx--;
				}
			}
		}
		if (!Kamcord.IsEnabled())
		{
			int videoIdx = -50;
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_Video")
				{
					videoIdx = i;
				}
				i++;
			}
			if (videoIdx >= 0)
			{
				orderedButtons[videoIdx].SetActive(false);
				orderedButtons.RemoveAt(videoIdx);
				if (startingButtonIdx >= videoIdx)
				{
					startingButtonIdx = Mathf.Clamp(startingButtonIdx - 1, 0, orderedButtons.Count - 1);
				}
			}
		}
		// When fv is false, the gem store button is removed too.
		if (!UberManager.fv)
		{
			int gemStoreIdx = -50;
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_GemStore")
				{
					gemStoreIdx = i;
				}
				i++;
			}
			if (gemStoreIdx >= 0)
			{
				orderedButtons[gemStoreIdx].SetActive(false);
				orderedButtons.RemoveAt(gemStoreIdx);
				if (startingButtonIdx >= gemStoreIdx)
				{
					startingButtonIdx = Mathf.Clamp(startingButtonIdx - 1, 0, orderedButtons.Count - 1);
				}
			}
			// Btn_Start and Btn_ItemStore then trade places.
			int itemStoreIdx = -50;
			int startIdx = -50;
			GameObject itemStoreBtn = null;
			GameObject startBtn = null;
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_Start")
				{
					startIdx = i;
					startBtn = orderedButtons[i];
				}
				i++;
			}
			i = 0;
			while (i < orderedButtons.Count)
			{
				if (orderedButtons[i].name == "Btn_ItemStore")
				{
					itemStoreIdx = i;
					itemStoreBtn = orderedButtons[i];
				}
				i++;
			}
			// The swap needs both buttons in the list, because both indices are used.
			if (startIdx > -50 && itemStoreIdx > -50)
			{
				orderedButtons[startIdx] = itemStoreBtn;
				orderedButtons[itemStoreIdx] = startBtn;
				// itemStoreIdx is where Btn_Start now sits, so the carousel opens on it.
				startingButtonIdx = Mathf.Clamp(itemStoreIdx, 0, orderedButtons.Count - 1);
			}
		}
	}

	/// <summary>
	/// Aborts the current gesture without snapping; later hold and release events are ignored until
	/// a new press passes the GUI_Controllable check.
	/// </summary>
	public virtual void BreakInput()
	{
		ignoreInputHoldAndRelease = true;
		carouselEngaged = false;
		didClickDownCarousel = false;
		clickSequenceInProgress = false;
		swiping = false;
	}

	/// <summary>
	/// Fills the carousel from CustomizationSkins.customSkins. The first button always shows skin
	/// 0, named after the current monster. Buttons are cloned only for indices past the current
	/// count, so existing buttons from index 1 up keep their skins. Clones are named Skin_0 plus i
	/// + 1, so index 1 becomes Skin_02.
	/// </summary>
	public virtual void SetSkinItems(int startingIdx)
	{
		startingButtonIdx = startingIdx;
		GUI_SkinBtn skinBtn = null;
		GUI_CarouselBtn carouselBtn = null;
		GameObject firstButton = orderedButtons[0];
		skinBtn = (GUI_SkinBtn)firstButton.GetComponent(typeof(GUI_SkinBtn));
		skinBtn.mySkinItem = CustomizationSkins.customSkins[0];
		skinBtn.mySkinItem.skin = "swatch_skin_" + UberManager.monster.name;
		skinBtn.SetSkinBtn();
		carouselBtn = (GUI_CarouselBtn)firstButton.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused = false;
		carouselBtn.Reorder(sideBtnsOrder);
		for (int i = 1; i < CustomizationSkins.customSkins.Count; i++)
		{
			if (orderedButtons.Count <= i)
			{
				GameObject newButton = NGUITools.AddChild(carrier.gameObject, orderedButtons[0]);
				skinBtn = (GUI_SkinBtn)newButton.GetComponent(typeof(GUI_SkinBtn));
				skinBtn.mySkinItem = CustomizationSkins.customSkins[i];
				skinBtn.SetSkinBtn();
				orderedButtons.Add(newButton);
				carouselBtn = (GUI_CarouselBtn)newButton.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused = false;
				carouselBtn.Reorder(sideBtnsOrder);
				newButton.name = "Skin_0" + (i + 1).ToString();
				((UIWidget)newButton.GetComponent(typeof(UIWidget))).depth = sideBtnsOrder;
			}
		}
		PositionCarousel(Mathf.Clamp(startingButtonIdx, 0, orderedButtons.Count - 1));
	}

	/// <summary>
	/// Follows the SetSkinItems pattern for colours. The first button's colorGroup picks the list:
	/// 1, 2 and 3 pick the three colour lists and 4 the eye colours. colorGroup must be 1 to 4,
	/// since any other value leaves colors null before colors[0] is read.
	/// </summary>
	public virtual void SetColorItems(int startingIdx)
	{
		startingButtonIdx = startingIdx;
		GUI_ColorBtn colorBtn = null;
		GUI_CarouselBtn carouselBtn = null;
		GameObject firstButton = orderedButtons[0];
		colorBtn = (GUI_ColorBtn)firstButton.GetComponent(typeof(GUI_ColorBtn));
		List<CustomColor> colors = null;
		if (colorBtn.colorGroup == 1)
		{
			colors = CustomizationColors.customColors;
		}
		else if (colorBtn.colorGroup == 2)
		{
			colors = CustomizationColors.customColors_2;
		}
		else if (colorBtn.colorGroup == 3)
		{
			colors = CustomizationColors.customColors_3;
		}
		else if (colorBtn.colorGroup == 4)
		{
			colors = CustomizationColors.customColors_Eye;
		}
		colorBtn.myColorItem = colors[0];
		colorBtn.SetColorBtn();
		carouselBtn = (GUI_CarouselBtn)firstButton.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused = false;
		carouselBtn.Reorder(sideBtnsOrder);
		for (int i = 1; i < colors.Count; i++)
		{
			if (orderedButtons.Count <= i)
			{
				GameObject newButton = NGUITools.AddChild(carrier.gameObject, orderedButtons[0]);
				colorBtn = (GUI_ColorBtn)newButton.GetComponent(typeof(GUI_ColorBtn));
				colorBtn.myColorItem = colors[i];
				colorBtn.SetColorBtn();
				orderedButtons.Add(newButton);
				carouselBtn = (GUI_CarouselBtn)newButton.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused = false;
				carouselBtn.Reorder(sideBtnsOrder);
				newButton.name = "Color_0" + (i + 1).ToString();
				((UIWidget)newButton.GetComponent(typeof(UIWidget))).depth = sideBtnsOrder;
			}
		}
		PositionCarousel(Mathf.Clamp(startingButtonIdx, 0, orderedButtons.Count - 1));
	}

	/// <summary>
	/// Shows cross-promotion entries and returns early when there are none. The first button gets
	/// promo 0; when promos outnumber buttons, a clone is added for each promo from index 1, each
	/// with that promo's image and link.
	/// </summary>
	public virtual void SetMoreGames()
	{
		if (GUI_CrossPromoReader.crossPromos.Count <= 0)
		{
			return;
		}
		GUI_CarouselBtn carouselBtn = null;
		GameObject firstButton = orderedButtons[0];
		((UITexture)firstButton.GetComponent(typeof(UITexture))).mainTexture = GUI_CrossPromoReader.crossPromos[0].promoImage;
		carouselBtn = (GUI_CarouselBtn)firstButton.GetComponent(typeof(GUI_CarouselBtn));
		carouselBtn.focused = false;
		carouselBtn.Reorder(sideBtnsOrder);
		((GUI_MoreGamesBtn)firstButton.GetComponent(typeof(GUI_MoreGamesBtn))).myAppUrl = GUI_CrossPromoReader.crossPromos[0].promoLink;
		if (GUI_CrossPromoReader.crossPromos.Count > orderedButtons.Count)
		{
			for (int i = 1; i < GUI_CrossPromoReader.crossPromos.Count; i++)
			{
				GameObject newButton = NGUITools.AddChild(carrier.gameObject, orderedButtons[0]);
				((UITexture)newButton.GetComponent(typeof(UITexture))).mainTexture = GUI_CrossPromoReader.crossPromos[i].promoImage;
				((GUI_MoreGamesBtn)newButton.GetComponent(typeof(GUI_MoreGamesBtn))).myAppUrl = GUI_CrossPromoReader.crossPromos[i].promoLink;
				orderedButtons.Add(newButton);
				carouselBtn = (GUI_CarouselBtn)newButton.GetComponent(typeof(GUI_CarouselBtn));
				carouselBtn.focused = false;
				carouselBtn.Reorder(sideBtnsOrder);
				newButton.name = "Promo_0" + (i + 1).ToString();
				((UIWidget)newButton.GetComponent(typeof(UIWidget))).depth = sideBtnsOrder;
			}
		}
		PositionCarousel(Mathf.Clamp(startingButtonIdx, 0, orderedButtons.Count - 1));
	}

	public virtual void Main()
	{
	}
}
