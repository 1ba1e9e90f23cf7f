/*
 * Lets one or two fingers drag, turn and resize an image seen through the GUI camera. A first
 * touch that hits something under inputMask moves firstTouchObj to the hit point, resets its turn
 * and size, and makes the image its child, so moving the marker carries the image. Release hands
 * the image back to its first parent. A second touch sets the marker's z turn and scale from how
 * the vector between the two markers has turned and stretched since it landed. Touches are read
 * only while Statics.GUI_Controllable is zero.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ImageTouchControl : MonoBehaviour
{
	
	public Transform image;
	
	public Transform firstTouchObj;
	// Track different touch points with different markers.
	public Transform secondTouchObj;
	
	private bool ignoreInputHoldAndRelease = false;


	private Vector2 screenHeldLastTimeAt = new Vector2();
	
	private bool clickSequenceInProgress = false;
	
	
	
	// Second screen marker //
	
	private Vector2 t2screenHeldLastTimeAt = new Vector2();
	
	private bool t2clickSequenceInProgress = false;
	
	private RaycastHit t2hit;

	private float t2InitialAngle;
	private float t2InitialDistance;
	
	// First screen marker //
	
	private RaycastHit hit;
	
	private int inputMask;
	
	private Vector3 initialScale;
	
	private Transform initialImageParent;
	
	public virtual void Start()
	{
		// Passed as the layer mask to every raycast in this class, so only colliders on its layers
		// count as hits.
		int inputMasknotInt = 268435456;
		inputMask      = inputMasknotInt;
		// Remembered so the image can be put back under it after each drag.
		initialImageParent = image.parent;
	}

	
	public virtual void Update()
	{
		// Reset to layer 28 on any frame it differs.
		if (gameObject.layer != 28)
			gameObject.layer = 28;
		
		if (Statics.GUI_Controllable == 0)
		{
			DoTouches();
		}
		
		// If control is taken away mid-drag, both sequences are ended, so the image is not left as
		// a child of the marker.
		if (Statics.GUI_Controllable != 0)
		{
			if (clickSequenceInProgress)
			{
				OnClickRelease(Vector2.zero);
				OnClickReleaseSecond(Vector2.zero);
			}
		}
	}
	
	
	// Touch //
	
	public virtual void OnClickDown(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		clickSequenceInProgress = true;
		screenHeldLastTimeAt = clickedAt;
		
		Ray whereClicked = GUI_Control.nGuiCam.ScreenPointToRay(clickedAt);
		if (Physics.Raycast(whereClicked, out hit, 100, inputMask))
		{
			// The image is detached before the marker is moved and reset, so it is not dragged
			// along. Reattaching afterwards keeps its world pose, since setting parent in Unity
			// keeps world position.
			image.parent = initialImageParent;
			firstTouchObj.position = hit.point;
			firstTouchObj.eulerAngles = Vector3.zero;
			firstTouchObj.localScale = Vector3.one;
				
			image.parent = firstTouchObj;
			// Always Vector3.one here, as the scale was just reset.
			initialScale = firstTouchObj.localScale;
		}
	}
	public virtual void OnClickHeld(Vector2 holdAt)
	{
		if (clickSequenceInProgress)
		{
			Ray whereClicked = GUI_Control.nGuiCam.ScreenPointToRay(holdAt);
			if (Physics.Raycast(whereClicked, out hit, 100, inputMask))
				firstTouchObj.position = hit.point;
		}
	}
	public virtual void OnClickRelease(Vector2 releasedAt)
	{
		// The image check lets a release run even after the image is destroyed.
		if (clickSequenceInProgress && image)
		{
			image.parent = initialImageParent;
		}
		
		clickSequenceInProgress = false;
	}
	
	
	// Second marker, used only for rotating the image and scaling it
	public virtual void OnClickDownSecond(Vector2 clickedAt)
	{
		ignoreInputHoldAndRelease = false;
		// Stays false unless the raycast hits, so holds of a second finger that missed do nothing.
		t2clickSequenceInProgress = false;
		t2screenHeldLastTimeAt = clickedAt;
		
		Ray whereClicked = GUI_Control.nGuiCam.ScreenPointToRay(clickedAt);
		if (Physics.Raycast(whereClicked, out hit, 100, inputMask))
		{
			t2clickSequenceInProgress = true;
			secondTouchObj.position = hit.point;
			
			// Distance uses only x and y, ignoring depth.
			t2InitialDistance = ((new Vector2(secondTouchObj.position.x, secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x, firstTouchObj.position.y))).magnitude;
			Vector3 diff = secondTouchObj.position - firstTouchObj.position;
			// Atan2(x, y) gives the angle from the y axis; 57.29578 converts radians to degrees.
			// The marker's present turn and size are the base, so a finger placed again goes on
			// from them.
			t2InitialAngle = Mathf.Atan2(diff.x, diff.y) * 57.29578f + firstTouchObj.eulerAngles.z;
			initialScale = firstTouchObj.localScale;
		}
	}
	public virtual void OnClickHeldSecond(Vector2 holdAt)
	{
		if (t2clickSequenceInProgress)
		{
			Ray whereClicked = GUI_Control.nGuiCam.ScreenPointToRay(holdAt);
			if (Physics.Raycast(whereClicked, out hit, 100, inputMask))
			{
				secondTouchObj.position = hit.point;
				
				float t2Dist = ((new Vector2(secondTouchObj.position.x, secondTouchObj.position.y) - new Vector2(firstTouchObj.position.x, firstTouchObj.position.y))).magnitude;
				Vector3 diff = secondTouchObj.position - firstTouchObj.position;
				// Rotation is the change since the second finger landed, e.g. 30 at start and 10
				// now turns the marker 20 further.
				float t2Angle = (t2InitialAngle - Mathf.Atan2(diff.x, diff.y) * 57.29578f);
				
				float distProportion;
				Vector3 angles = firstTouchObj.eulerAngles;
				angles.z = t2Angle;
				firstTouchObj.eulerAngles = angles;
				// Equals current over initial distance, e.g. 2 at start and 3 now gives 1 - (-1/2)
				// = 1.5, so the marker, and the image with it, grows by half.
				distProportion = 1 - ((t2InitialDistance - t2Dist) / t2InitialDistance);
				
				firstTouchObj.localScale = initialScale * distProportion;
			}
		}
	}
	public virtual void OnClickReleaseSecond(Vector2 releasedAt)
	{
		t2clickSequenceInProgress = false;
	}
	
	
	/// <summary>
	/// Mouse form of the first touch, with the left button as the one finger; it has no
	/// second-finger path.
	/// </summary>
	public virtual void DoClicks()
	{
		if (Input.GetMouseButtonDown(0))
			OnClickDown(Input.mousePosition);
		else if (Input.GetMouseButton(0) && !ignoreInputHoldAndRelease)
			OnClickHeld(Input.mousePosition);
		else if (Input.GetMouseButtonUp(0) && !ignoreInputHoldAndRelease)
			OnClickRelease(Input.mousePosition);
	}
	
	public virtual void DoTouches()
	{
		// Only the first two touches are read, touch 0 for the drag and touch 1 for turn and
		// scale. A phase not listed, such as Canceled, calls nothing.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			switch (touch.phase)
			{
				case TouchPhase.Began:
					OnClickDown(touch.position);
					break;
				case TouchPhase.Moved:
					if (!ignoreInputHoldAndRelease)
						OnClickHeld(touch.position);
					break;
				case TouchPhase.Stationary:
					if (!ignoreInputHoldAndRelease)
						OnClickHeld(touch.position);
					break;
				case TouchPhase.Ended:
					if (!ignoreInputHoldAndRelease)
						OnClickRelease(touch.position);
					break;
			}
			
			if (Input.touchCount > 1)
			{
				Touch touch2 = Input.GetTouch(1);
				switch (touch2.phase)
				{
					case TouchPhase.Began:
						OnClickDownSecond(touch2.position);
						break;
					case TouchPhase.Moved:
						if (!ignoreInputHoldAndRelease)
							OnClickHeldSecond(touch2.position);
						break;
					case TouchPhase.Stationary:
						if (!ignoreInputHoldAndRelease)
							OnClickHeldSecond(touch2.position);
						break;
					case TouchPhase.Ended:
						if (!ignoreInputHoldAndRelease)
							OnClickReleaseSecond(touch2.position);
						break;
				}
			}
		}
	}
}
