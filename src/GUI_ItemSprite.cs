/*
 * A carousel item that the player drags onto the monster. Dragging an entry clones it, and
 * ActivateEyeTargetFollow sets the clone's myOriginalParent. That value makes the clone's Start
 * strip its child widgets and lets its Update steer the GUI_EyeTarget object after the finger. On
 * release the clone raycasts from the main camera toward that target and checks the item's layer
 * list and IsConditonMet. It then sends UseItem and lowers the stock on the original and in
 * UberManager.ownedItems, or it sends RejectItem or restores the old behaviour and flies back.
 * Every release path ends with the copy destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_ItemSprite : MonoBehaviour {
	
	public int itemIndex = 0;
	public int amount = 0;
	public ConsumableItem usedItem;

	/// <summary>
	/// Slot the dragged copy was cloned from; it is null on the carousel entry itself, which is how
	/// Start and Update tell a copy from an original.
	/// </summary>
	private Transform myOriginalParent;
	private Transform targetToFollow;
	private bool startedFollowing = false;
	/// <summary>
	/// Monster behaviour active when the drag began, restored when the drop is abandoned.
	/// </summary>
	private string behaviourWas;	
	/// <summary>
	/// Copy currently dragged from this entry; cleared on release so a new drag can start.
	/// </summary>
	private GUI_ItemSprite draggedCopy;
	
	
		
	public void Start () {
		DefineItemTo(itemIndex, amount);
		
		// ActivateEyeTargetFollow runs up to its first yield inside OnDragStart, before the copy's
		// Start, so only a copy gets here. It drops child 1, which holds the amount label, and
		// child 0, then calls BreakInput on the carousel two levels above the slot.
		if(myOriginalParent != null){
			Destroy(gameObject.transform.GetChild(1).gameObject);
			Destroy(gameObject.transform.GetChild(0).gameObject);
			myOriginalParent.parent.parent.gameObject.GetComponent<GUI_Carousel>().BreakInput();
			if(usedItem.setDefaultCam) SetCam();
		}
	}
	
	public void DefineItemTo(int toType, int toAmt){
		// amount becomes toAmt floored at 0; for example -1 gives 0 and 3 gives 3.
		amount = Mathf.Clamp(toAmt, 0, toAmt+100);
		
		if(toAmt > 0){
			itemIndex = toType;
			usedItem = ConsumableItems.items[itemIndex];
			amount = toAmt;
			gameObject.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = amount.ToString();
			gameObject.GetComponent<UI2DSprite>().sprite2D = MySpriteManager.itemSprites[itemIndex];
		}
		else{
			// At zero the sprite, label and usedItem keep their old values and the carousel
			// repositions; the activeInHierarchy check matters because Unity cannot start a
			// coroutine on an inactive object.
			if(transform.parent.parent.gameObject.activeInHierarchy)
				transform.parent.parent.gameObject.GetComponent<GUI_Carousel>().StartCoroutine("RepositionCarousel");
		}
	}
		
	
	public void ItemReleased(){		

		if(Statics.finishedPlay){
			NGUITools.Destroy(gameObject);
		}
		else{
			
			// Any release of a real drag counts as finishing the use tutorial.
			if(UberManager.stats[(int)Stat.doneItemUseTut] == 0 && myOriginalParent.parent.parent.gameObject.GetComponent<GUI_ItemCarouselTut>()){
				myOriginalParent.parent.parent.gameObject.GetComponent<GUI_ItemCarouselTut>().DoneUseTut();
			}	
			
			float yDif = transform.position.y - myOriginalParent.transform.position.y;
		
			// A release less than 0.12 world units above the carousel slot counts as no drag: the
			// behaviour from before the drag comes back and the item returns.
			if(yDif < 0.12f){
				GameObject.Find("__MonsterController").GetComponent<MonsterBehaviour>().SetBehaviour(behaviourWas);
				if(Statics.mouthClosed)
					Statics.pauseBehaviours = false;
				StartCoroutine(ReturnItem());
			}
			else{				
				
				// Places the eye target at the release point one more time before the raycast
				// below aims at it.
				if(targetToFollow){				
					targetToFollow.transform.position = GUI_Control.NguiToWorld(transform.position, 1.6f);
					
					if(startedFollowing == false){
						
						if( !string.IsNullOrEmpty(usedItem.draggingBhv) || !string.IsNullOrEmpty(usedItem.dragBhvMouthOpened)) Statics.pauseBehaviours = true;						
						Statics.guiItemTarget = targetToFollow;
						startedFollowing = true;
					}
				}
							
			
				GameObject colliderInFront = null;
				
				// Bit masks built from layer indices, e.g. a layer at index 9 gives 1 << 9 = 512;
				// OR-ing them lets one raycast hit any of the six layers.
				int mouthLayer = 1 << (int)Layers.Mouth;
				int eyesLayer = 1 << (int)Layers.Eyes;
				int animNodeLayer = 1 << (int)Layers.AnimNode;
				int headLayer = 1 << (int)Layers.Head;
				int footSearchLayer = 1 << (int)Layers.FootSearch;
				int mouthCloserLayer = 1 << (int)Layers.MouthCloser;
				
				int combinedLayers = mouthLayer|eyesLayer|animNodeLayer|headLayer|footSearchLayer|mouthCloserLayer;
				
				// The ray runs from the main camera through the eye target's world position, up to
				// 100 units.
				Ray rayCheck = new Ray(Camera.main.transform.position, Statics.guiItemTarget.position-Camera.main.transform.position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(rayCheck, out hit, 100.0f, combinedLayers)){
						colliderInFront = hit.collider.gameObject;							
				}
				
				GameObject.Find("UI Root").GetComponent<InputController>().BreakInput();
				
				// "_" marks a drop over nothing on those layers.
				string droppedAtLayer = "_";
				if(colliderInFront) droppedAtLayer = LayerMask.LayerToName(colliderInFront.layer);
				
				bool conditionMet = IsConditonMet(usedItem.conditionTrue, droppedAtLayer);
				
				
				
				// reactToLayers holds layer names, and the hit layer's name must be listed. A
				// first entry of "All" accepts any drop, even one over nothing.
				if( (colliderInFront && ((System.Array.IndexOf(usedItem.reactToLayers, droppedAtLayer) > -1) || usedItem.reactToLayers[0] == "All") )
				 || (!colliderInFront && usedItem.reactToLayers[0] == "All") ){
					
					if(conditionMet){
						GameObject.Find("__MonsterController").SendMessage("UseItem", gameObject);
						// This copy's amount is the stock at drag time, so the original is redrawn
						// with one less; a stock of 1 reaches 0 and the carousel repositions.
						myOriginalParent.GetComponent<GUI_ItemSprite>().DefineItemTo(itemIndex, amount-1);
						SubtractFromOwned();
						NGUITools.Destroy(gameObject);
					}
					else{
						GameObject.Find("__MonsterController").SendMessage("RejectItem", gameObject);
						StartCoroutine(ReturnItem());
					}
					
				
				}
				else{
					
					GameObject.Find("__MonsterController").GetComponent<MonsterBehaviour>().SetBehaviour(behaviourWas);

				
					if(Statics.mouthClosed)
						Statics.pauseBehaviours = false;

					StartCoroutine(ReturnItem());
	
				}

								
			}
		
		}
	}
	
	/// <summary>
	/// ownedItems entries keep the item index in x and the count in y; every entry with this index
	/// gets count amount - 1, never below 0.
	/// </summary>
	public void SubtractFromOwned(){

		for(int i = 0; i < UberManager.ownedItems.Count; i++){
			if(Mathf.RoundToInt(UberManager.ownedItems[i].x) == itemIndex){
				Vector2 owned = new Vector2(itemIndex, Mathf.Clamp(amount-1, 0, amount+100));
				UberManager.ownedItems[i] = owned;
			}
		}		
	}
	
	/// <summary>
	/// canControl and GUI_Controllable stay lowered for the flight back. lerp grows by 5 per second
	/// of unscaled real time, so the slerp to the slot takes about 0.2 s whatever the time scale.
	/// Both counters are restored before the copy is destroyed.
	/// </summary>
	public IEnumerator ReturnItem(){
		Statics.canControl -= 1;
		Statics.GUI_Controllable -= 1;
		
		float lerp = 0;		
		Vector3 initialPos = gameObject.transform.position;
		
		while(lerp < 1.0f){				
			lerp += (RealTime.deltaTime)*5;
			gameObject.transform.position = Vector3.Slerp( initialPos, myOriginalParent.position, Statics.smoothCurve.Evaluate(lerp));
			yield return null;
		}		
		
		Statics.canControl += 1;
		Statics.GUI_Controllable += 1;
		NGUITools.Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Returns false early when a global state blocks this item, some checks tied to fixed item
	/// indices. It then applies the condition string: "MouthOpen" needs the mouth neither closed
	/// nor closing, "BugHunt" needs a bug hunt running, and any other value passes.
	/// </summary>
	public bool IsConditonMet(string condition, string droppedAtLayer){
		
		bool canApply = true;	
		
		if(!usedItem.allowDuringBugHunt && Statics.bugHunt != 0){
			return false;
		}			
		
		if(itemIndex == 3 && Statics.xRayTrue){
			return false;
		}
		
		if(!usedItem.allowDuringPepper && Statics.eatingPepper){
			return false;
		}
		
		if(itemIndex == 2 && Statics.raining){
			return false;
		}
		
		if(itemIndex == 4 && Statics.thunderTrue){
			return false;
		}
		
		if(itemIndex == 5 && Statics.freeze){
			return false;
		}
		
		if(itemIndex == 6 && Statics.thunderTrue){
			return false;
		}
		
		//can't use during disco time
		
		if(itemIndex == 0 && Statics.neekoDiscoDancing){
			return false;
		}
		else if(itemIndex == 1 && Statics.neekoDiscoDancing){
			return false;
		}
		else if(itemIndex == 2 && Statics.neekoDiscoDancing){
			return false;
		}
		else if(itemIndex == 4 && Statics.neekoDiscoDancing){
			return false;
		}
		else if(itemIndex == 6 && Statics.neekoDiscoDancing){
			return false;
		}
		
		
		switch (condition) {
			
			case "MouthOpen":
				if(Statics.mouthClosed || Statics.mouthClosing) canApply = false;
				break;
			
			case "BugHunt":
				if(Statics.bugHunt == 0) canApply = false;
				break;	

			default:
				break;			
			
		}		
				
		return canApply;
	}
	
	/// <summary>
	/// Runs on the copy. The eye target is looked up before the one-frame yield. The behaviour swap
	/// is skipped during full animations, pepper eating or disco dancing, and in that case
	/// behaviourWas is not set.
	/// </summary>
	public IEnumerator ActivateEyeTargetFollow(Transform originalParent){ 
		myOriginalParent = originalParent;
		
		GameObject targetToFollowGo = GameObject.Find("GUI_EyeTarget");
		if(targetToFollowGo)
			targetToFollow = targetToFollowGo.transform;
		yield return null;

		
		GameObject monsterController = GameObject.Find("__MonsterController");
		if(monsterController != null && !Statics.playingFullAnimation && !Statics.eatingPepper && !Statics.neekoDiscoDancing){
			behaviourWas = monsterController.GetComponent<MonsterBehaviour>().currentBehaviour;
			
		
			// A closed or closing mouth uses draggingBhv, so the else branch covers an open or
			// opening mouth.
			if (Statics.mouthClosed || Statics.mouthClosing)
				monsterController.GetComponent<MonsterBehaviour>().SetBehaviour(usedItem.draggingBhv);
			else if (!Statics.mouthClosed || Statics.mouthOpening)
				monsterController.GetComponent<MonsterBehaviour>().SetBehaviour(usedItem.dragBhvMouthOpened);
		
		}
	}
	
	public void Update () {
		if(myOriginalParent && Statics.finishedPlay)
			NGUITools.Destroy(gameObject);
		
		// Each frame the eye target goes to the sprite's world position at depth 1.6. On the first
		// such frame the target is published in Statics.guiItemTarget for ItemReleased's raycast,
		// and behaviours pause if the item has a drag behaviour.
		if(targetToFollow){				
			targetToFollow.transform.position = GUI_Control.NguiToWorld(transform.position, 1.6f);
			
			if(startedFollowing == false){	
					
				if( !string.IsNullOrEmpty(usedItem.draggingBhv) || !string.IsNullOrEmpty(usedItem.dragBhvMouthOpened)) Statics.pauseBehaviours = true;
				
				Statics.guiItemTarget = targetToFollow;
				startedFollowing = true;
			}
		}		
	}
	
	public void SetCam () {
		GameObject monsterController = GameObject.Find("__MonsterController");
		
		if(Statics.headSearchMode || Statics.feetSearchMode)
			if(monsterController)
				monsterController.GetComponent<MonsterController>().GoToItemDefaultUseView(true);
		
		
			// This coroutine starts whatever the search mode; the item-use view is set first only
			// in head or feet search mode.
			StartCoroutine(monsterController.GetComponent<MonsterController>().SetCamToDefault());
	}
	
	public void OnClick(){
		// The carousel sits two levels above the item.
		GameObject carouselGO = transform.parent.parent.gameObject;
		if(carouselGO)
			carouselGO.GetComponent<GUI_Carousel>().SwipeToNext();		
	}
	
	/// <summary>
	/// The drag of the item: a press (GUI_DragBarHack) puts a copy of it under the finger, the copy
	/// follows the drag and is released where the finger lifts.
	/// </summary>
	public void OnDragStart(){
		// Only one copy per entry at a time.
		if(draggedCopy) return;
		draggedCopy = NGUITools.AddChild(transform.parent.gameObject, gameObject).GetComponent<GUI_ItemSprite>();
		draggedCopy.transform.position = transform.position;
		draggedCopy.StartCoroutine(draggedCopy.ActivateEyeTargetFollow(transform));
	}
	
	public void OnDrag(Vector2 delta){
		if(draggedCopy)
			draggedCopy.transform.position = GUI_Control.nGuiCam.ScreenToWorldPoint(GUI_Control.nGuiCam.WorldToScreenPoint(draggedCopy.transform.position) + (Vector3)delta);
	}
	
	public void OnPress(bool isPressed){
		// NGUI delivers the release to the original that got the press, which hands it on to the
		// copy.
		if(!isPressed && draggedCopy){
			draggedCopy.ItemReleased();
			draggedCopy = null;
		}
	}
		
}
