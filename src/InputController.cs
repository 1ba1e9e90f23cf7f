/*
 * Turns touch and mouse input into interactions with a monster and with a grid of bugs. Update
 * calls DoTouches only while input is enabled and the control counter is zero, and sends each
 * touch phase either to the world handlers (OnClickDown, OnClickHeld, OnClickRelease) or, while
 * the bugs menu is open, to the storage handlers that build chains of matching bugs. A press
 * raycasts against layer masks built in SetVars, stores the result in clickedObj and positions a
 * limiter collider. Holds turn pointer movement into node drags, node animation, camera rotation
 * or belly checks through MonsterController, and release hands over the outcome and resets state.
 * All handlers share clickedObj, hit, clickStartPos, dragging and several Statics flags, so each
 * release has to follow its press for that state to clear.
 */
using UnityEngine;

[System.Serializable]
public class InputController : MonoBehaviour
{
	public GameObject bugSphere;

	public GameObject touchSphere;

	public GameObject raycastSphere;
	/// <summary>
	/// The object the current press landed on. It is cleared whenever control is blocked, and by
	/// CheckHorizontalSwipe when a drag turns into camera rotation.
	/// </summary>
	public GameObject clickedObj;

	public float touchDistance;

	/// <summary>
	/// Looked up by name in SetVars. On a polyp or toe press it is moved onto that node, and its
	/// rotation then orients the limiter.
	/// </summary>
	public GameObject localInputPlane;
	/// <summary>
	/// Starts true, so hold and release events are dropped until InputReady or a press clears the
	/// flag. BreakInput sets it again.
	/// </summary>
	private bool ignoreInputHoldAndRelease = true;

	/// <summary>
	/// Distance in screen pixels from the press point that the pointer must exceed before a hold
	/// counts as dragging.
	/// </summary>
	public float swipeScreenLimit;
	/// <summary>
	/// Scales the drag distance into the z offset subtracted from the drag target while the
	/// gameplay collider is enabled.
	/// </summary>
	public float toFrontModifier;

	private MonsterController monsterController;
	/// <summary>
	/// Union of the layers that a press may hit outside bug hunts; SetVars fills it in.
	/// </summary>
	private int rCastMask;

	private int inputMask;

	private int bugMask;

	private int guiBugMask;

	private int localInputMask;

	/// <summary>
	/// Set when a press lands on UI outside the bugs menu. It blocks world hold handling until a
	/// release clears it.
	/// </summary>
	private bool clickedAtGUI;

	public GameObject limit_Mouth;

	public GameObject limit_Eyes;

	public GameObject limit_Eyes_Small;

	public GameObject limit_Polyps;

	public GameObject limit_Toes;

	/// <summary>
	/// Shared by every raycast in this class. Each cast overwrites it, so later reads see the most
	/// recent result.
	/// </summary>
	private RaycastHit hit = new RaycastHit();

	private Vector2 clickStartPos = new Vector2();

	private Vector3 clickedOffset = new Vector3();

	private bool dragging;

	private Vector2 initialHit = new Vector2();

	private Vector2 initialClickedObjPos = new Vector2();

	/// <summary>
	/// Position of the pressed node in the MonsterController list that matches its layer.
	/// List.IndexOf gives -1 when the node is absent.
	/// </summary>
	private int clickedIndex;

	/// <summary>
	/// Node position captured at press time. During an eye drag it is replaced with the limiter
	/// position on each frame.
	/// </summary>
	private Vector3 originalNodePos = new Vector3();

	/// <summary>
	/// Pointer position from the previous hold frame, used to work out the per-frame movement
	/// delta.
	/// </summary>
	private Vector2 screenHeldLastTimeAt = new Vector2();

	/// <summary>
	/// The limit object chosen at press time for the pressed node type. Held drags aim at its
	/// centre when the pointer leaves it.
	/// </summary>
	private GameObject limiter;

	private Vector3 clickedObjInitPos = new Vector3();

	/// <summary>
	/// True from a press until its release. Hold and release handlers do nothing with nodes unless
	/// it is set.
	/// </summary>
	private bool clickSequenceInProgress;

	public Camera nguiCam;

	public GameObject gameplayObj;

	/// <summary>
	/// Tail of the current bug chain. New links must neighbour it, and backtracking moves it back
	/// one step.
	/// </summary>
	private Bug lastConnectedBug;

	/// <summary>
	/// Bugs in the order they were chained, with the first pressed bug at index 0.
	/// </summary>
	public System.Collections.Generic.List<GameObject> connectedBugs = new System.Collections.Generic.List<GameObject>();

	public UIDragScrollView scrollCollider;

	public ParticleSystem fingerParticles;

	/// <summary>
	/// SetVars replaces this initial value with the input blocker and belly layers.
	/// </summary>
	private int bellyMask = 1;

	private GameObject uiRoot;

	private bool waitForFixedClickdown;

	private bool waitForFixedClickheld;

	private bool waitForFixedClickup;

	private bool checkFixedHunt;

	private Vector2 checkFixedHuntAt = new Vector2();

	/// <summary>
	/// SetVars lowers Statics.canControl through ResetVars and InputReady raises it again, so
	/// startup leaves the counter unchanged and opens hold and release handling.
	/// </summary>
	public virtual void Start()
	{
		SetVars();
		InputReady();
		return;
	}

	/// <summary>
	/// Lowers the shared control counter. Update handles input only when the counter is exactly
	/// zero, so each call needs a matching InputReady.
	/// </summary>
	public virtual void ResetVars()
	{
		Statics.canControl -= 1;
		this.clickedObj = null;
		this.touchDistance = 0.0f;
		this.dragging = false;
		return;
	}

	/// <summary>
	/// Finds scene objects by name. Any object that is missing leaves its field null, and
	/// monsterController stays unset if "__MonsterController" is absent.
	/// </summary>
	public virtual void SetVars()
	{
		ResetVars();
		this.uiRoot = GameObject.Find("UI Root");
		this.gameplayObj = GameObject.Find("__Gameplay");
		this.localInputPlane = GameObject.Find("LocalInputPlane");
		GameObject monsterControllerObj = GameObject.Find("__MonsterController");
		if ((bool) monsterControllerObj)
		{
			this.monsterController = (MonsterController) monsterControllerObj.GetComponent(typeof(MonsterController));
		}
		this.limit_Mouth = GameObject.Find("Limit_Mouth");
		this.limit_Eyes = GameObject.Find("Limit_Eyes_L");
		this.limit_Eyes_Small = GameObject.Find("Limit_Eyes_S");
		this.limit_Polyps = GameObject.Find("Limit_Polyps");
		this.limit_Toes = GameObject.Find("Limit_Toes");
		// Each mask sets one bit for a Unity layer, and "& 31" keeps the shift within 0..31. For
		// example, layer 9 gives 1 << 9 = 512. World presses test rCastMask, bug hunt presses test
		// bugMask, menu presses test guiBugMask, and held drags test inputMask and localInputMask.
		int mouthMask = 1 << ((int)Layers.Mouth & 31);
		int eyeMask = 1 << ((int)Layers.Eyes & 31);
		int podestMask = 1 << ((int)Layers.Podest & 31);
		int returnerMask = 1 << ((int)Layers.FeetReturner & 31);
		int animNodeMask = 1 << ((int)Layers.AnimNode & 31);
		int headMask = 1 << ((int)Layers.Head & 31);
		int polypMask = 1 << ((int)Layers.Polyps & 31);
		int input_blockMask = 1 << ((int)Layers.InputBlocker & 31);
		int footSearchMask = 1 << ((int)Layers.FootSearch & 31);
		int mouthCloserMask = 1 << ((int)Layers.MouthCloser & 31);
		int toesMask = 1 << ((int)Layers.Toes & 31);
		int bellyColliderMask = 1 << ((int)Layers.Belly & 31);
		// bellyMask is its own mask for OnClickCheckBelly and is also merged into rCastMask below.
		this.bellyMask = input_blockMask | bellyColliderMask;
		this.bugMask = 1 << ((int)Layers.Bugs & 31);
		this.guiBugMask = 1 << ((int)Layers.GuiBugs & 31);
		this.rCastMask = mouthMask | eyeMask | podestMask | returnerMask | animNodeMask | headMask | polypMask | input_blockMask | footSearchMask | toesMask | mouthCloserMask | this.bellyMask;
		this.inputMask = 1 << ((int)Layers.InputPln & 31);
		this.localInputMask = 1 << ((int)Layers.LocalInput & 31);
		this.clickedObj = null;
		this.touchDistance = 0.0f;
		return;
	}

	/// <summary>
	/// Raises the control counter that ResetVars lowered, and lets hold and release events through
	/// again.
	/// </summary>
	public virtual void InputReady()
	{
		Statics.canControl += 1;
		this.ignoreInputHoldAndRelease = false;
		return;
	}

	/// <summary>
	/// Sets the ignore flag before forcing a release, so any hold or release that follows is
	/// dropped until the next press. The release handler is picked by the same menu test that
	/// DoTouches uses.
	/// </summary>
	public virtual void BreakInput()
	{
		this.ignoreInputHoldAndRelease = true;
		if (!Statics.atBugsMenu)
		{
			OnClickRelease((Vector2) Input.mousePosition);
		}
		else
		{
			OnClickReleaseStorage((Vector2) Input.mousePosition);
		}
		return;
	}

	/// <summary>
	/// Unity calls this when the app is paused. Forcing a release there keeps a press that was
	/// interrupted from staying active.
	/// </summary>
	public virtual void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			BreakInput();
		}
		return;
	}

	/// <summary>
	/// Per-frame entry point. Input is processed only while Statics.inputEnabled is set and the
	/// control counter is exactly zero.
	/// </summary>
	public virtual void Update()
	{
		if (Statics.inputEnabled && Statics.canControl == 0)
		{
			DoTouches();
		}
		else
		{
			// While control is blocked, both paths drop the press object, the sequence flag and
			// any bug chain, so a press does not resume when control comes back.
			if (this.clickedObj != null)
			{
				this.clickedObj = null;
				this.clickSequenceInProgress = false;
				this.connectedBugs.Clear();
				return;
			}
			this.clickSequenceInProgress = false;
			this.connectedBugs.Clear();
		}
		return;
	}

	public virtual void FixedUpdate()
	{
		return;
	}

	/// <summary>
	/// Mouse version of DoTouches with the same routing. Hold and release are skipped while the
	/// ignore flag is set.
	/// </summary>
	public virtual void DoClicks()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// A hoveredObject equal to UICamera.fallThrough means no UI element is under the
			// pointer, so the press goes to the world. If the pointer is over UI, the press only
			// sets clickedAtGUI.
			if (!Statics.atBugsMenu && UICamera.hoveredObject == UICamera.fallThrough)
			{
				OnClickDown((Vector2) Input.mousePosition);
			}
			else
			{
				if (Statics.atBugsMenu)
				{
					OnClickDownStorage((Vector2) Input.mousePosition);
				}
				else
				{
					if (!Statics.atBugsMenu && UICamera.isOverUI)
					{
						this.clickedAtGUI = true;
					}
				}
			}
		}
		else
		{
			// Holds in the world are skipped after a press that landed on UI, while storage holds
			// run whatever clickedAtGUI holds.
			if (Input.GetMouseButton(0) && !this.ignoreInputHoldAndRelease)
			{
				if (!Statics.atBugsMenu && !this.clickedAtGUI)
				{
					OnClickHeld((Vector2) Input.mousePosition);
				}
				else
				{
					if (Statics.atBugsMenu)
					{
						OnClickHeldStorage((Vector2) Input.mousePosition);
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0) && !this.ignoreInputHoldAndRelease)
				{
					if (!Statics.atBugsMenu)
					{
						OnClickRelease((Vector2) Input.mousePosition);
					}
					else
					{
						OnClickReleaseStorage((Vector2) Input.mousePosition);
					}
				}
			}
		}
		return;
	}

	/// <summary>
	/// Reads only the first touch. Stationary and Moved both go to the held handlers, so a drag
	/// keeps updating while the finger rests.
	/// </summary>
	public virtual void DoTouches()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			TouchPhase phase = touch.phase;
			if (phase == TouchPhase.Began)
			{
				if (!Statics.atBugsMenu && UICamera.hoveredObject == UICamera.fallThrough)
				{
					OnClickDown(touch.position);
				}
				else
				{
					if (Statics.atBugsMenu)
					{
						OnClickDownStorage(touch.position);
					}
					else
					{
						if (!Statics.atBugsMenu && UICamera.isOverUI)
						{
							this.clickedAtGUI = true;
						}
					}
				}
			}
			else
			{
				if (phase == TouchPhase.Stationary)
				{
					if (!this.ignoreInputHoldAndRelease)
					{
						if (!Statics.atBugsMenu && !this.clickedAtGUI)
						{
							OnClickHeld(touch.position);
						}
						else
						{
							if (Statics.atBugsMenu)
							{
								OnClickHeldStorage(touch.position);
							}
						}
					}
				}
				else
				{
					if (phase == TouchPhase.Moved)
					{
						if (!this.ignoreInputHoldAndRelease)
						{
							if (!Statics.atBugsMenu && !this.clickedAtGUI)
							{
								OnClickHeld(touch.position);
							}
							else
							{
								if (Statics.atBugsMenu)
								{
									OnClickHeldStorage(touch.position);
								}
							}
						}
					}
					else
					{
						if (phase == TouchPhase.Ended)
						{
							if (!this.ignoreInputHoldAndRelease)
							{
								if (!Statics.atBugsMenu)
								{
									OnClickRelease(touch.position);
								}
								else
								{
									OnClickReleaseStorage(touch.position);
								}
							}
						}
					}
				}
			}
		}
		return;
	}

	public virtual void OnClickDown(Vector2 clickedAt)
	{
		// Each press clears the ignore flag and restarts sequence state: start position, last
		// position, dragging and clickedObj.
		this.ignoreInputHoldAndRelease = false;
		if (!(bool) Camera.main)
		{
			return;
		}
		this.clickSequenceInProgress = true;
		this.screenHeldLastTimeAt = clickedAt;
		this.dragging = false;
		this.clickedObj = null;
		this.clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		Vector3 nodeOffset = default(Vector3);
		Vector3 movementDir = default(Vector3);
		Ray ray = Camera.main.ScreenPointToRay((Vector3) clickedAt);
		int raycastMask = 0;
		// Outside a bug hunt a thin ray is tested against the monster layers. During a hunt a
		// sphere of radius 0.30 is cast against bugs, so hits near the ray also count.
		if (Statics.bugHunt == 0)
		{
			raycastMask = this.rCastMask;
			if (Physics.Raycast(ray, out this.hit, 100.0f, raycastMask))
			{
				this.touchDistance = 0.0f;
				this.clickedObj = this.hit.collider.gameObject;
			}
		}
		else
		{
			this.checkFixedHunt = true;
			this.checkFixedHuntAt = clickedAt;
			raycastMask = this.bugMask;
			if (Physics.SphereCast(ray, 0.30f, out this.hit, 100.0f, raycastMask))
			{
				this.touchDistance = 0.0f;
				// A hit on a BugCollider is redirected to its myBug object when one is assigned;
				// other hits use the collider's own object.
				if ((bool) this.hit.collider.gameObject.GetComponent(typeof(BugCollider)))
				{
					if ((bool) ((BugCollider) this.hit.collider.gameObject.GetComponent(typeof(BugCollider))).myBug)
					{
						this.clickedObj = ((BugCollider) this.hit.collider.gameObject.GetComponent(typeof(BugCollider))).myBug;
					}
				}
				else
				{
					this.clickedObj = this.hit.collider.gameObject;
				}
			}
		}
		// Pressing an animation node during the laugh animation stops it. BreakInput then ends the
		// press at once, and no node handling follows.
		if (Statics.playingLaughAnimation && this.clickedObj != null && this.clickedObj.layer == (int)Layers.AnimNode)
		{
			Statics.stopFullAnimation = true;
			this.clickedObj = null;
			BreakInput();
			Statics.pauseBehaviours = false;
		}
		else
		{
			// MonsterController.Clicked sees every press that hit an object, before any
			// layer-specific setup runs.
			if (this.clickedObj != null)
			{
				this.monsterController.Clicked(this.clickedObj);
			}
			if (Statics.playingLaughAnimation && this.clickedObj != null)
			{
				if (this.clickedObj.layer == (int)Layers.Eyes)
				{
					Statics.stopFullAnimation = true;
				}
				else
				{
					if (this.clickedObj.layer == (int)Layers.Mouth)
					{
						Statics.stopFullAnimation = true;
					}
					else
					{
						if (this.clickedObj.layer == (int)Layers.Podest_Inv || this.clickedObj.layer == (int)Layers.Podest)
						{
							Statics.stopFullAnimation = true;
						}
					}
				}
			}
			if (this.clickedObj != null)
			{
				// While the gameplay collider is enabled, the gameplay object takes the pressed
				// object's depth. OnClickRelease puts that z back to 0.
				if (this.gameplayObj.collider.enabled)
				{
					Vector3 position = this.gameplayObj.transform.position;
					position.z = this.clickedObj.transform.position.z;
					this.gameplayObj.transform.position = position;
				}
				// The mouth limiter is centred on the node in x and y and placed at gameplay
				// depth. Its right axis points from the node back toward the gameplay object in
				// the xy plane; for example, a node offset of (2, 0) gives a right axis of (-1, 0,
				// 0).
				if (this.clickedObj.layer == (int)Layers.Mouth)
				{
					this.clickedObjInitPos = this.clickedObj.transform.position;
					this.limiter = this.limit_Mouth;
					this.limit_Mouth.collider.enabled = true;
					Vector3 limiterPosX = this.limit_Mouth.transform.position;
					limiterPosX.x = this.clickedObj.transform.position.x;
					this.limit_Mouth.transform.position = limiterPosX;
					Vector3 limiterPosY = this.limit_Mouth.transform.position;
					limiterPosY.y = this.clickedObj.transform.position.y;
					this.limit_Mouth.transform.position = limiterPosY;
					Vector3 limiterPosZ = this.limit_Mouth.transform.position;
					limiterPosZ.z = this.gameplayObj.transform.position.z;
					this.limit_Mouth.transform.position = limiterPosZ;
					nodeOffset = this.clickedObj.transform.position - this.gameplayObj.transform.position;
					movementDir = new Vector3(nodeOffset.x, nodeOffset.y, 0f);
					this.limit_Mouth.transform.right = -movementDir.normalized;
					Statics.clickedNode = true;
					this.clickedIndex = this.monsterController.lipsNodes.IndexOf(this.clickedObj.transform);
					this.originalNodePos = this.clickedObj.transform.position;
				}
				else
				{
					if (this.clickedObj.layer == (int)Layers.Eyes)
					{
						// For eyes, the gameplay object moves to a fixed depth of -1.68. The
						// limiter is placed 1.5 units above the eye, with its right axis along the
						// gameplay object's up.
						if (this.gameplayObj.collider.enabled)
						{
							Vector3 position = this.gameplayObj.transform.position;
							position.z = -1.68f;
							this.gameplayObj.transform.position = position;
						}
						this.clickedObjInitPos = this.clickedObj.transform.position;
						this.limiter = this.limit_Eyes;
						this.limit_Eyes.collider.enabled = true;
						Vector3 limiterPosX = this.limit_Eyes.transform.position;
						limiterPosX.x = this.clickedObj.transform.position.x;
						this.limit_Eyes.transform.position = limiterPosX;
						Vector3 limiterPosY = this.limit_Eyes.transform.position;
						limiterPosY.y = this.clickedObj.transform.position.y + 1.5f;
						this.limit_Eyes.transform.position = limiterPosY;
						Vector3 limiterPosZ = this.limit_Eyes.transform.position;
						limiterPosZ.z = this.gameplayObj.transform.position.z;
						this.limit_Eyes.transform.position = limiterPosZ;
						this.limit_Eyes.transform.right = this.gameplayObj.transform.up;
						Statics.clickedNode = true;
						this.clickedIndex = this.monsterController.eyeScripts.IndexOf((Eye) this.clickedObj.GetComponent(typeof(Eye)));
						this.originalNodePos = this.clickedObj.transform.position;
					}
					else
					{
						if (this.clickedObj.layer == (int)Layers.Polyps || this.clickedObj.layer == (int)Layers.Toes)
						{
							// For polyps and toes, the local input plane is moved onto the node,
							// and the limiter is copied to the node's full position and to the
							// plane's rotation.
							this.localInputPlane.transform.position = this.clickedObj.transform.position;
							this.clickedObjInitPos = this.clickedObj.transform.position;
							if (this.clickedObj.layer == (int)Layers.Polyps)
							{
								this.limiter = this.limit_Polyps;
							}
							else
							{
								if (this.clickedObj.layer == (int)Layers.Toes)
								{
									this.limiter = this.limit_Toes;
								}
							}
							this.limiter.collider.enabled = true;
							Vector3 limiterPosX = this.limiter.transform.position;
							limiterPosX.x = this.clickedObj.transform.position.x;
							this.limiter.transform.position = limiterPosX;
							Vector3 limiterPosY = this.limiter.transform.position;
							limiterPosY.y = this.clickedObj.transform.position.y;
							this.limiter.transform.position = limiterPosY;
							Vector3 limiterPosZ = this.limiter.transform.position;
							limiterPosZ.z = this.clickedObj.transform.position.z;
							this.limiter.transform.position = limiterPosZ;
							this.limiter.transform.rotation = this.localInputPlane.transform.rotation;
							// The polyp's backward direction is projected onto the plane, and the
							// limiter is rolled about its local z axis by the angle between the
							// plane's up and that direction. The sign of cross.y picks which way
							// it rolls.
							if (this.clickedObj.layer == (int)Layers.Polyps)
							{
								movementDir = this.ProjectVectorOnPlane(this.localInputPlane.transform.forward, -this.clickedObj.transform.forward);
								float angle = Vector3.Angle(this.localInputPlane.transform.up, movementDir);
								Vector3 cross = Vector3.Cross(this.localInputPlane.transform.up, movementDir);
								Quaternion roll = default(Quaternion);
								if (!(cross.y >= 0))
								{
									roll = Quaternion.Euler(0f, 0f, angle);
								}
								else
								{
									roll = Quaternion.Euler(0f, 0f, -angle);
								}
								this.limiter.transform.rotation = this.limiter.transform.rotation * roll;
							}
							Statics.clickedNode = true;
							if (this.clickedObj.layer == (int)Layers.Polyps)
							{
								this.clickedIndex = this.monsterController.polyps.IndexOf(this.clickedObj.transform);
							}
							else
							{
								if (this.clickedObj.layer == (int)Layers.Toes)
								{
									this.clickedIndex = this.monsterController.toes.IndexOf(this.clickedObj.transform);
								}
							}
							this.originalNodePos = this.clickedObj.transform.position;
						}
						else
						{
							// A chest tap goes to HideAndSeek.BugTapped. clickedObj is then
							// cleared, so nothing else treats this press as a node press.
							if (this.clickedObj.layer == (int)Layers.ChestCollider)
							{
								((HideAndSeek) this.gameplayObj.GetComponent(typeof(HideAndSeek))).BugTapped(this.clickedObj);
								this.clickedObj = null;
							}
							else
							{
								// Search-mode head and eye objects turn the press into camera
								// rotation. An animation node marks the press as animating.
								if (this.clickedObj.layer == (int)Layers.Head_Search || this.clickedObj.layer == (int)Layers.Eye_Search)
								{
									Statics.rotateCam = true;
								}
								else
								{
									if (this.clickedObj.layer == (int)Layers.AnimNode)
									{
										Statics.animatingNode = true;
									}
								}
							}
						}
					}
				}
				// Casts the same ray again with the same mask and records the start point, the
				// object's start position and the offset between them in the xy plane. This is
				// skipped when the press rotates the camera.
				if (this.clickedObj && Physics.Raycast(ray, out this.hit, 100.0f, raycastMask) && !Statics.rotateCam)
				{
					this.initialHit = new Vector2(this.hit.point.x, this.hit.point.y);
					this.initialClickedObjPos = new Vector2(this.clickedObj.transform.position.x, this.clickedObj.transform.position.y);
					this.clickedOffset = this.hit.point - this.clickedObj.transform.position;
					this.clickedOffset.z = 0f;
				}
			}
		}
		return;
	}

	public virtual void OnClickHeld(Vector2 holdAt)
	{
		if (this.clickSequenceInProgress)
		{
			// changeSinceLast is the movement since the last frame, used for animation and
			// rotation. screenDragVector is the total movement since the press.
			Vector2 changeSinceLast = holdAt - this.screenHeldLastTimeAt;
			this.screenHeldLastTimeAt = holdAt;
			Vector2 screenDragVector = holdAt - this.clickStartPos;
			// Dragging starts once, the first time the pointer moves beyond swipeScreenLimit. For
			// example, with a limit of 20, a move of 25 px starts it. That moment is also the only
			// time CheckHorizontalSwipe runs.
			if (screenDragVector.magnitude > this.swipeScreenLimit && !this.dragging)
			{
				this.dragging = true;
				if (this.clickedObj != null)
				{
					CheckHorizontalSwipe(Mathf.Abs(screenDragVector.y));
				}
			}
			// Node drag while the gameplay collider is enabled. The target comes from the input
			// plane, pulled toward the camera by toFrontModifier.
			if (this.clickedObj != null && Statics.clickedNode && this.gameplayObj.collider.enabled)
			{
				Ray ray = Camera.main.ScreenPointToRay((Vector3) holdAt);
				if (Physics.Raycast(ray, out this.hit, 100.0f, this.inputMask) && this.dragging)
				{
					// dragDistance is the 2D world distance the pointer has moved from the node's
					// start position. It pushes the node toward the camera by dragDistance *
					// toFrontModifier, and for the mouth it also pulls the gameplay plane and
					// limiter back to originalNodePos.z - dragDistance. For example, with a start at
					// (0,0), a hit at (3,4) and toFrontModifier 0.5, dragDistance is 5 and the target
					// z is offset by 2.5.
					float dragDistance = (this.initialClickedObjPos - new Vector2(this.hit.point.x, this.hit.point.y)).magnitude;
					Vector3 point = this.hit.point;
					point.z = this.gameplayObj.transform.position.z;
					this.hit.point = point;
					// A hit on a "Limit"-tagged collider is used as the target directly.
					if (this.hit.collider.gameObject.tag == "Limit")
					{
						if (this.clickedObj.layer == (int)Layers.Mouth)
						{
							Vector3 position = this.gameplayObj.transform.position;
							position.z = this.originalNodePos.z - dragDistance;
							this.gameplayObj.transform.position = position;
							Vector3 limiterPos = this.limiter.transform.position;
							limiterPos.z = this.originalNodePos.z - dragDistance;
							this.limiter.transform.position = limiterPos;
							Vector3 hitPoint = this.hit.point;
							hitPoint.z = this.gameplayObj.transform.position.z;
							this.hit.point = hitPoint;
						}
						else
						{
							if (this.clickedObj.layer == (int)Layers.Eyes)
							{
								Vector3 limiterPos = this.limiter.transform.position;
								limiterPos.z = this.gameplayObj.transform.position.z;
								this.limiter.transform.position = limiterPos;
								this.originalNodePos = this.limiter.transform.position;
							}
						}
						this.monsterController.DragNode(this.clickedObj, this.clickedIndex, this.originalNodePos, this.hit.point - new Vector3(0f, 0f, dragDistance * this.toFrontModifier), dragDistance, screenDragVector);
					}
					else
					{
						// Otherwise the hit fell outside the limiter. A ray is cast from the hit
						// back toward the limiter centre at gameplay depth, and its first
						// input-layer hit becomes the target, with the drag distance recomputed.
						// If that cast misses, no drag happens this frame.
						Vector3 limiterCentre = new Vector3(this.limiter.transform.position.x, this.limiter.transform.position.y, this.gameplayObj.transform.position.z);
						Vector3 fromLimiter = this.hit.point - limiterCentre;
						Ray backRay = new Ray(this.hit.point - new Vector3(0f, 0f, 0f), -fromLimiter);
						if (Physics.Raycast(backRay, out this.hit, 100.0f, this.inputMask))
						{
							Vector3 hitPoint = this.hit.point;
							hitPoint.z = this.gameplayObj.transform.position.z;
							this.hit.point = hitPoint;
							dragDistance = (this.initialClickedObjPos - new Vector2(this.hit.point.x, this.hit.point.y)).magnitude;
							if (this.clickedObj.layer == (int)Layers.Mouth)
							{
								Vector3 position = this.gameplayObj.transform.position;
								position.z = this.originalNodePos.z - dragDistance;
								this.gameplayObj.transform.position = position;
								Vector3 limiterPos = this.limiter.transform.position;
								limiterPos.z = this.originalNodePos.z - dragDistance;
								this.limiter.transform.position = limiterPos;
							}
							else
							{
								if (this.clickedObj.layer == (int)Layers.Eyes)
								{
									Vector3 limiterPos = this.limiter.transform.position;
									limiterPos.z = this.gameplayObj.transform.position.z;
									this.limiter.transform.position = limiterPos;
									this.originalNodePos = this.limiter.transform.position;
								}
							}
							this.monsterController.DragNode(this.clickedObj, this.clickedIndex, this.originalNodePos, this.hit.point - new Vector3(0f, 0f, dragDistance * this.toFrontModifier), dragDistance, screenDragVector);
						}
					}
				}
			}
			else
			{
				// Node drag while the gameplay collider is disabled. The target is the raw
				// input-plane hit with no z offset; if that misses, the local plane hit is pulled
				// back toward the limiter the same way.
				if (this.clickedObj != null && Statics.clickedNode && !this.gameplayObj.collider.enabled)
				{
					Ray ray = Camera.main.ScreenPointToRay((Vector3) holdAt);
					if (this.dragging)
					{
						float dragDistance = 0f;
						if (Physics.Raycast(ray, out this.hit, 100.0f, this.inputMask))
						{
							dragDistance = (this.initialClickedObjPos - new Vector2(this.hit.point.x, this.hit.point.y)).magnitude;
							this.monsterController.DragNode(this.clickedObj, this.clickedIndex, this.originalNodePos, this.hit.point, dragDistance, screenDragVector);
						}
						else
						{
							if (Physics.Raycast(ray, out this.hit, 100.0f, this.localInputMask))
							{
								dragDistance = (this.initialClickedObjPos - new Vector2(this.hit.point.x, this.hit.point.y)).magnitude;
								Vector3 limiterPos = new Vector3(this.limiter.transform.position.x, this.limiter.transform.position.y, this.limiter.transform.position.z);
								Vector3 fromLimiter = this.hit.point - limiterPos;
								Ray backRay = new Ray(this.hit.point, -fromLimiter);
								if (Physics.Raycast(backRay, out this.hit, 100.0f, this.inputMask))
								{
									dragDistance = (this.initialClickedObjPos - new Vector2(this.hit.point.x, this.hit.point.y)).magnitude;
									this.monsterController.DragNode(this.clickedObj, this.clickedIndex, this.originalNodePos, this.hit.point, dragDistance, screenDragVector);
								}
							}
						}
					}
				}
				else
				{
					// Animation nodes move by vertical movement as a fraction of screen width. For
					// example, 54 px on a 1080 px screen gives 0.05 per frame.
					if (this.clickedObj != null && this.dragging && Statics.animatingNode)
					{
						if (this.clickedObj.tag == "Tongue")
						{
							if (screenDragVector.y >= 0f)
							{
								this.monsterController.AnimateNode((AnimatedNode) this.clickedObj.GetComponent(typeof(AnimatedNode)), 1f / ((float) Screen.width) * changeSinceLast.y);
							}
							else
							{
								// A downward drag on the tongue hands over to the nearest lips
								// node through a new press at the last stored hit point. Clearing
								// animatingNode keeps later frames on the node-drag path.
								DragClosestLipsNode(this.hit.point);
								Statics.animatingNode = false;
							}
						}
						else
						{
							this.monsterController.AnimateNode((AnimatedNode) this.clickedObj.GetComponent(typeof(AnimatedNode)), 1f / ((float) Screen.width) * changeSinceLast.y);
						}
					}
					else
					{
						if (this.clickedObj != null && this.dragging && this.clickedObj.layer == (int)Layers.TongueCollider)
						{
							DragClosestLipsNode(this.hit.point);
						}
						else
						{
							if (this.clickedObj != null && this.dragging && this.clickedObj.layer == (int)Layers.Birdhouse && !Statics.playingLaughAnimation)
							{
								this.monsterController.DoLaugh();
							}
							else
							{
								if (Statics.rotateCam)
								{
									// Horizontal movement divided by screen width drives the
									// camera. For example, 108 px on 1080 px gives 0.1.
									Statics.CamInputHorizontal = 1f / ((float) Screen.width) * changeSinceLast.x;
									Statics.camAtDefaultPos = false;
								}
								else
								{
									if (Statics.bugHunt == 0)
									{
										// With nothing pressed, or only an input blocker pressed,
										// the hold falls back to probing the belly layers at the
										// current point.
										if (this.clickedObj == null || this.clickedObj != null && this.clickedObj.layer == (int)Layers.InputBlocker)
										{
											OnClickCheckBelly(holdAt);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// A hold with no sequence in progress probes the belly, and that probe starts a new
			// sequence.
			if (Statics.bugHunt == 0)
			{
				OnClickCheckBelly(holdAt);
			}
		}
		return;
	}

	/// <summary>
	/// Resets sequence state the way OnClickDown does, then raycasts only the input blocker and
	/// belly layers. Because it resets clickStartPos and dragging on each call, a hold that keeps
	/// reaching it keeps restarting from the current point.
	/// </summary>
	public virtual void OnClickCheckBelly(Vector2 clickedAt)
	{
		this.ignoreInputHoldAndRelease = false;
		if (!(bool) Camera.main)
		{
			return;
		}
		this.clickSequenceInProgress = true;
		this.screenHeldLastTimeAt = clickedAt;
		this.dragging = false;
		this.clickedObj = null;
		this.clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		Ray ray = Camera.main.ScreenPointToRay((Vector3) clickedAt);
		if (Physics.Raycast(ray, out this.hit, 100.0f, this.bellyMask))
		{
			this.touchDistance = 0.0f;
			this.clickedObj = this.hit.collider.gameObject;
			this.monsterController.Clicked(this.clickedObj);
		}
		if (this.clickedObj != null)
		{
			if (this.gameplayObj.collider.enabled)
			{
				Vector3 position = this.gameplayObj.transform.position;
				position.z = this.clickedObj.transform.position.z;
				this.gameplayObj.transform.position = position;
			}
			if (this.clickedObj.layer == (int)Layers.Birdhouse && !Statics.playingLaughAnimation)
			{
				this.monsterController.DoLaugh();
			}
		}
		return;
	}

	public virtual void OnClickRelease(Vector2 releasedAt)
	{
		// draggingBug and clickedAtGUI are cleared on every release, even one that comes with no
		// sequence in progress.
		Statics.draggingBug = false;
		this.clickedAtGUI = false;
		if (this.clickSequenceInProgress)
		{
			// swipeLength is the swipe as a fraction of screen width. For example, 540 px on a 1080
			// px screen gives 0.5.
			float swipeLength = (releasedAt - this.clickStartPos).magnitude / (float) Screen.width;
			if (Statics.rotateCam)
			{
				Statics.rotateCam = false;
				Statics.CamInputHorizontal = 0f;
				// During a tutorial, finishing a rotation reports the step to TutorialManager. The
				// step is picked by matching the current tutorial panel.
				if (Statics.tutorialActive)
				{
					GUI_AllTutorials tutorials = (GUI_AllTutorials) GameObject.Find("Panel_Tutorial").GetComponent(typeof(GUI_AllTutorials));
					if (tutorials.currentTut == tutorials.tutMain)
					{
						((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneTrunkTut();
					}
					else
					{
						if (tutorials.currentTut == tutorials.tutFootL)
						{
							((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootTrunkLTut();
						}
						else
						{
							if (tutorials.currentTut == tutorials.tutFootR)
							{
								((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneFootTrunkRTut();
							}
							else
							{
								if (tutorials.currentTut == tutorials.tutHead)
								{
									((TutorialManager) GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).DoneHeadRotTut();
								}
							}
						}
					}
				}
			}
			// Releasing a node passes on whether it was dragged and the swipe length, then
			// disables the limiter colliders. limit_Toes is null-checked before use.
			if (this.clickedObj != null && Statics.clickedNode)
			{
				this.monsterController.ReleaseNode(this.clickedObj, this.dragging, swipeLength);
				this.limit_Mouth.collider.enabled = false;
				this.limit_Eyes.collider.enabled = false;
				this.limit_Eyes_Small.collider.enabled = false;
				this.limit_Polyps.collider.enabled = false;
				if (this.limit_Toes != null)
				{
					this.limit_Toes.collider.enabled = false;
				}
				Statics.clickedNode = false;
			}
			if (this.clickedObj != null && Statics.animatingNode)
			{
				this.monsterController.ReleaseNode(this.clickedObj, this.dragging, swipeLength);
			}
			// At most one of these layer outcomes runs: a pedestal starts head search, and an
			// undragged Head_Search or Eye_Search tap returns to default search in the matching
			// mode. An inverse pedestal toggles foot search, a tongue collider is released, and an
			// undragged birdhouse tap starts the laugh.
			if (this.clickedObj != null && this.clickedObj.layer == (int)Layers.Podest)
			{
				StartCoroutine(this.monsterController.GoToHeadSearch());
			}
			else
			{
				if (this.clickedObj != null && !this.dragging && this.clickedObj.layer == (int)Layers.Head_Search && Statics.headSearchMode)
				{
					if (Statics.canExitPolyps == 0)
					{
						StartCoroutine(this.monsterController.GoToDefaultSearch(true));
					}
				}
				else
				{
					if (this.clickedObj != null && !this.dragging && this.clickedObj.layer == (int)Layers.Eye_Search && Statics.feetSearchMode)
					{
						StartCoroutine(this.monsterController.GoToDefaultSearch(true));
					}
					else
					{
						if (this.clickedObj != null && this.clickedObj.layer == (int)Layers.Podest_Inv)
						{
							if (!Statics.feetSearchMode)
							{
								StartCoroutine(this.monsterController.GoToFootSearch((FootInfo) this.clickedObj.GetComponent(typeof(FootInfo))));
							}
							else
							{
								StartCoroutine(this.monsterController.GoToDefaultSearch(true));
							}
						}
						else
						{
							if (this.clickedObj != null && this.clickedObj.layer == (int)Layers.TongueCollider)
							{
								this.monsterController.ReleaseNode(this.clickedObj, this.dragging, swipeLength);
							}
							else
							{
								if (this.clickedObj != null && !this.dragging && this.clickedObj.layer == (int)Layers.Birdhouse && !Statics.playingLaughAnimation)
								{
									this.monsterController.DoLaugh();
								}
							}
						}
					}
				}
			}
			// Puts the gameplay object back to z 0, undoing the depth changes made on press and
			// during drags.
			Vector3 position = this.gameplayObj.transform.position;
			position.z = 0f;
			this.gameplayObj.transform.position = position;
			this.dragging = false;
		}
		this.clickSequenceInProgress = false;
		return;
	}

	/// <summary>
	/// Menu press. The UI camera casts a ray against the GUI bug layer.
	/// </summary>
	public virtual void OnClickDownStorage(Vector2 clickedAt)
	{
		this.ignoreInputHoldAndRelease = false;
		this.clickSequenceInProgress = true;
		this.screenHeldLastTimeAt = clickedAt;
		this.dragging = false;
		this.clickedObj = null;
		this.clickStartPos = clickedAt;
		Statics.dragTriggered = false;
		Ray ray = this.nguiCam.ScreenPointToRay((Vector3) clickedAt);
		int raycastMask = this.guiBugMask;
		if (Physics.Raycast(ray, out this.hit, 100.0f, raycastMask))
		{
			this.touchDistance = 0.0f;
			this.clickedObj = this.hit.collider.gameObject;
		}
		if (this.clickedObj != null)
		{
			// A chain starts only when the hit is a GUI bug and no chain exists yet. The scroll
			// collider is turned off while the chain is being built.
			if (this.clickedObj.layer == (int)Layers.GuiBugs && this.connectedBugs.Count == 0)
			{
				Statics.draggingBug = true;
				this.scrollCollider.enabled = false;
				this.clickedObjInitPos = this.clickedObj.transform.position;
				((Bug) this.clickedObj.GetComponent(typeof(Bug))).ConnectActivate(true);
				this.lastConnectedBug = (Bug) this.clickedObj.GetComponent(typeof(Bug));
				this.connectedBugs.Add(this.clickedObj);
				// The finger particles follow the pointer at the UI camera's near clip plane and
				// keep their own z.
				Vector3 fingerWorldPos = this.nguiCam.ScreenToWorldPoint(new Vector3(clickedAt.x, clickedAt.y, this.nguiCam.nearClipPlane));
				this.fingerParticles.transform.position = new Vector3(fingerWorldPos.x, fingerWorldPos.y, this.fingerParticles.transform.position.z);
			}
			if ((bool) this.clickedObj && Physics.Raycast(ray, out this.hit, 100.0f, raycastMask) && !Statics.rotateCam)
			{
				this.initialHit = new Vector2(this.hit.point.x, this.hit.point.y);
				this.initialClickedObjPos = new Vector2(this.clickedObj.transform.position.x, this.clickedObj.transform.position.y);
				this.clickedOffset = this.hit.point - this.clickedObj.transform.position;
				this.clickedOffset.z = 0f;
			}
		}
		return;
	}

	public virtual void OnClickHeldStorage(Vector2 heldAt)
	{
		// Runs only while a chain is being dragged. The particle emitter is switched on at the
		// first hold.
		if (this.clickSequenceInProgress && Statics.draggingBug)
		{
			if (!this.fingerParticles.enableEmission)
			{
				this.fingerParticles.enableEmission = true;
			}
			Vector3 fingerWorldPos = this.nguiCam.ScreenToWorldPoint(new Vector3(heldAt.x, heldAt.y, this.nguiCam.nearClipPlane));
			this.fingerParticles.transform.position = new Vector3(fingerWorldPos.x, fingerWorldPos.y, this.fingerParticles.transform.position.z);
			Ray ray = this.nguiCam.ScreenPointToRay((Vector3) heldAt);
			if (Physics.Raycast(ray, out this.hit, 100.0f, this.guiBugMask))
			{
				GameObject hitObj = this.hit.collider.gameObject;
				// The chain grows only onto a different bug. A bomb-type tail stops any further
				// growth or backtracking.
				if (hitObj != this.lastConnectedBug.gameObject && this.lastConnectedBug.gameObject.tag != "Bomb" && this.lastConnectedBug.gameObject.tag != "BigBomb" && this.lastConnectedBug.gameObject.tag != "LineBomb" && this.lastConnectedBug.gameObject.tag != "ColorBomb")
				{
					Bug bug = (Bug) hitObj.GetComponent(typeof(Bug));
					NeighbourInfo neighbourInfo = CheckNeighbourhood(bug, this.lastConnectedBug);
					if (!bug.connectActivated)
					{
						// A bug joins if it matches the tail's tag, or if either one is a
						// "JokerBug". It must also not be a bomb and must sit orthogonally next to
						// the tail. The direction from CheckNeighbourhood goes to ConnectActivate.
						if (hitObj.tag == this.lastConnectedBug.tag || hitObj.tag == "JokerBug" || this.lastConnectedBug.tag == "JokerBug")
						{
							if (hitObj.tag != "Bomb" && hitObj.tag != "BigBomb" && hitObj.tag != "LineBomb" && hitObj.tag != "ColorBomb" && neighbourInfo.isNeighbour)
							{
								bug.ConnectActivate(true, this.lastConnectedBug.gameObject, neighbourInfo.direction);
								this.lastConnectedBug = bug;
								this.connectedBugs.Add(hitObj);
							}
						}
					}
					else
					{
						// Moving back onto the second-to-last bug undoes the last link. For
						// example, with chain A, B, C, returning to B deactivates C, leaves A, B,
						// and makes B the tail.
						if (this.connectedBugs.Count > 1 && hitObj == this.connectedBugs[this.connectedBugs.Count - 1 - 1])
						{
							this.lastConnectedBug.ConnectActivate(false, this.connectedBugs[this.connectedBugs.Count - 1 - 1], 0f);
							this.connectedBugs.RemoveAt(this.connectedBugs.Count - 1);
							this.lastConnectedBug = bug;
						}
					}
				}
			}
		}
		return;
	}

	public virtual void OnClickReleaseStorage(Vector2 releasedAt)
	{
		if (this.clickSequenceInProgress)
		{
			Statics.draggingBug = false;
			this.clickedAtGUI = false;
			this.fingerParticles.enableEmission = false;
			System.Collections.Generic.List<Vector2> storedPlaces = new System.Collections.Generic.List<Vector2>();
			// Two or more linked bugs are collected by their grid positions, in chain order,
			// through GUI_Control on this GameObject.
			if (this.connectedBugs.Count > 1)
			{
				foreach (GameObject connectedBug in this.connectedBugs)
				{
					storedPlaces.Add(((Bug) connectedBug.GetComponent(typeof(Bug))).myPlaceInGrid);
				}
				((GUI_Control) this.gameObject.GetComponent(typeof(GUI_Control))).CollectBugs(storedPlaces);
			}
			else
			{
				// A single bug counts only if the release lands on that same bug. A bomb then
				// explodes by its tag ("Bomb" and "BigBomb" share BombExplode); every other case
				// just deactivates it.
				if (this.connectedBugs.Count == 1)
				{
					Bug bug = (Bug) this.connectedBugs[0].GetComponent(typeof(Bug));
					Ray ray = this.nguiCam.ScreenPointToRay((Vector3) releasedAt);
					if (Physics.Raycast(ray, out this.hit, 100.0f, this.guiBugMask))
					{
						if (this.hit.collider.gameObject == this.connectedBugs[0].gameObject)
						{
							if (this.connectedBugs[0].tag == "Bomb" || this.connectedBugs[0].tag == "BigBomb")
							{
								bug.BombExplode();
							}
							else
							{
								if (this.connectedBugs[0].tag == "LineBomb")
								{
									bug.LineBombExplode();
								}
								else
								{
									if (this.connectedBugs[0].tag == "ColorBomb")
									{
										bug.ColorBombExplode();
									}
									else
									{
										bug.ConnectActivate(false);
									}
								}
							}
						}
						else
						{
							bug.ConnectActivate(false);
						}
					}
					else
					{
						bug.ConnectActivate(false);
					}
				}
			}
			// Re-enables scrolling and empties the chain, so the next press can start a new one.
			this.scrollCollider.enabled = true;
			this.connectedBugs.Clear();
		}
		this.clickSequenceInProgress = false;
		return;
	}

	/// <summary>
	/// Grid positions are cast to int. Only the four orthogonal neighbours count, never diagonals.
	/// The direction is -90 when first is one column right of second, 90 when one left, 0 when one
	/// row above and 180 when one below. For example, second (2,3) and first (3,3) give -90.
	/// </summary>
	public virtual NeighbourInfo CheckNeighbourhood(Bug firstBug, Bug secondBug)
	{
		NeighbourInfo result = new NeighbourInfo(false, 0);
		int firstX = (int)firstBug.myPlaceInGrid.x;
		int firstY = (int)firstBug.myPlaceInGrid.y;
		int secondX = (int)secondBug.myPlaceInGrid.x;
		int secondY = (int)secondBug.myPlaceInGrid.y;
		if (firstX == secondX + 1 && firstY == secondY || (firstX == secondX - 1 && firstY == secondY))
		{
			result.isNeighbour = true;
		}
		else
		{
			if (firstY == secondY + 1 && firstX == secondX)
			{
				result.isNeighbour = true;
			}
			else
			{
				if (firstY == secondY - 1 && firstX == secondX)
				{
					result.isNeighbour = true;
				}
			}
		}
		if (result.isNeighbour)
		{
			// rowAboveDirection stays 0, so "rowAboveDirection - 90f" is -90.
			float rowAboveDirection = 0f;
			if (firstY == secondY)
			{
				if (firstX == secondX + 1)
				{
					result.direction = rowAboveDirection - 90f;
				}
				else
				{
					if (firstX == secondX - 1)
					{
						result.direction = 90f;
					}
				}
			}
			else
			{
				if (firstY == secondY + 1)
				{
					result.direction = rowAboveDirection;
				}
				else
				{
					if (firstY == secondY - 1)
					{
						result.direction = 180f;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Turns a fresh drag into camera rotation, but only outside bug hunts, with the mouth closed,
	/// on something other than the tongue, polyps or toes, and with less than 5 px of vertical
	/// movement. For example, 3 px vertical switches to rotation, while 12 px keeps the node
	/// interaction.
	/// </summary>
	public virtual void CheckHorizontalSwipe(float verticalMovement)
	{
		if (Statics.bugHunt > 0)
		{
			return;
		}
		if (!Statics.mouthClosed)
		{
			return;
		}
		if ((bool) this.clickedObj && this.clickedObj.tag == "Tongue")
		{
			return;
		}
		if ((bool) this.clickedObj && (this.clickedObj.layer == (int)Layers.Polyps || this.clickedObj.layer == (int)Layers.Toes))
		{
			return;
		}
		if (verticalMovement >= 5f)
		{
			return;
		}
		else
		{
			Statics.animatingNode = false;
			Statics.clickedNode = false;
			this.clickedObj = null;
			Statics.rotateCam = true;
		}
		return;
	}

	/// <summary>
	/// Finds the lips node nearest to the point in x and y by squared distance. Only nodes with a
	/// squared distance under 10000, which is 100 units, can be picked. It then replays OnClickDown
	/// at that node's screen position, so the press restarts on the node.
	/// </summary>
	public virtual void DragClosestLipsNode(Vector3 hitPoint)
	{
		Transform closestNode = null;
		float closestSqrDistance = 10000f;
		foreach (Transform lipsNode in this.monsterController.lipsNodes)
		{
			float sqrDistance = (new Vector2(hitPoint.x, hitPoint.y) - new Vector2(lipsNode.position.x, lipsNode.position.y)).sqrMagnitude;
			if (sqrDistance < closestSqrDistance)
			{
				closestSqrDistance = sqrDistance;
				closestNode = lipsNode;
			}
		}
		Vector3 nodeScreenPos = Camera.main.WorldToScreenPoint(closestNode.position);
		OnClickDown(new Vector2(nodeScreenPos.x, nodeScreenPos.y));
		return;
	}

	/// <summary>
	/// Removes the vector's component along the normal. The result is exact when the normal has
	/// unit length, as transform.forward does. For example, a normal of (0,0,1) and a vector of
	/// (1,2,3) give (1,2,0).
	/// </summary>
	public virtual Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector)
	{
		return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
	}
}
