/*
 * Drives one carousel button: while it is still a child of its carrier and the carousel is
 * engaged, each frame turns its horizontal distance from the panel centre into a single value that
 * sets its scale, alpha and vertical offset. Start caches the hierarchy, which is button, then
 * carrier, then a panel holding GUI_Carousel, so this shape must exist when Start runs. A button
 * near the centre that is not focused asks the carousel to focus it. Reorder restacks NGUI depths
 * for the button and its grouped children.
 */
using UnityEngine;

[System.Serializable]
public class ChildOffset {
	public UIWidget[]  children;
	/// <summary>
	/// Added to the depth passed to Reorder for every widget in children.
	/// </summary>
	public int         depthOffset;
	public ChildOffset(UIWidget[] childrenDef, int depthOffsetDef) {
		children    = childrenDef;
		depthOffset = depthOffsetDef;
	}
}
[System.Serializable]
public class GUI_CarouselBtn : MonoBehaviour {

	public ChildOffset[]  childOffset;
	public UIButtonColor  myButtonColor;
	public Transform      myPanel;
	public GUI_Carousel   carousel;
	public Transform      carrier;
	
	//STUFF FOR SCALING IN AND OUT
	public UIWidget       myWidget;
	/// <summary>
	/// Update calls FocusBtn repeatedly while this stays false, and nothing in this class sets it.
	/// </summary>
	public bool           focused = false;
	
	public void Start () {
		myButtonColor  = (UIButtonColor)      gameObject.GetComponent(typeof(UIButtonColor));
		myPanel        = (Transform)          transform.parent.parent;
		carousel       = (GUI_Carousel)       transform.parent.parent.gameObject.GetComponent(typeof(GUI_Carousel));
		carrier        = (Transform)          transform.parent;
		myWidget       = (UIWidget)           gameObject.GetComponent(typeof(UIWidget));
	}
	
	public void Update () {
		// Once the button is moved out from under its cached carrier, or the carousel is
		// disengaged, it keeps its last scale, alpha and position.
		if(transform.parent == carrier && carousel.carouselEngaged) {
			//CALCULATE SCALE AMOUNT
			Vector3  relative = myPanel.InverseTransformPoint(transform.position);
			// Example: sideBtnsOffset 200 and relative.x -100 give xScale 0.5, and anything 400 or
			// more away is capped at 2.
			float    xScale   = Mathf.Clamp(Mathf.Abs(relative.x) / carousel.sideBtnsOffset, 0, 2);	//0 = CENTER, 1 = LEFT-RIGHT INTENDED POTITION
			
			// Mathf.Lerp clamps t to 0..1, so the scale stops at sideBtnsScale once xScale passes
			// 1.
			transform.localScale   = Mathf.Lerp(carousel.centralBtnScale, carousel.sideBtnsScale, xScale) * Vector3.one;
			
			//CALCULATE ALPHA AMOUNT
			float AlphaAmount      = 1 - xScale * (1 - carousel.sideBtnsAlpha);
			
			// Example: sideBtnsAlpha 0.4 and xScale 0.5 give 1 - 0.5 * 0.6 = 0.7. Color is a
			// struct, so the widget only changes when it is assigned back.
			Color  alpha         = myWidget.color;
			alpha.a              = AlphaAmount;
			myWidget.color       = alpha;
			
			//CALCULATE Y POSITION AMOUNT
			float yPos = xScale * carousel.sideBtnsVerticalOffset;
			// Only y is replaced, so x stays under carousel control and y is 0 at the exact
			// centre.
			Vector3 pos = transform.localPosition;
			pos.y = yPos;
			transform.localPosition = pos;
			
			//SEND MESSAGE IF BUTTON POSITION CLOSE TO CENTRE
			if(xScale < 0.45f && !focused) {
				// Fires within 45% of sideBtnsOffset from the centre, for example within 90 units
				// when the offset is 200.
				carousel.FocusBtn(gameObject);
			}
		}
			
	}
	
	public void Reorder(int toDepth) {
		// Fetches the widget here because Reorder can run before Start has cached it.
		if(!myWidget) myWidget = (UIWidget)gameObject.GetComponent(typeof(UIWidget));
			myWidget.depth = toDepth;
		
		foreach(ChildOffset c in this.childOffset) {
			foreach(UIWidget child in c.children) {
				// Example: toDepth 10 and depthOffset 2 put that group's widgets at depth 12.
				child.depth = toDepth + c.depthOffset;
			}
		}
	}
	
	public void DeactivateCarouselBtn() {
		// Clears the flag shared by every button of this carousel, so all of them stop their
		// per-frame updates.
		carousel.carouselEngaged = false;
		return; 
	}
	
}
