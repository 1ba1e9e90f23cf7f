/*
 * Places a tutorial marker over a part of the 3D character and registers it with the
 * TutorialManager on "__Gameplay". OnEnable stores this object in the manager field chosen by
 * tutParent. For body-part kinds it also takes the transform the marker should follow, and it
 * takes the manager's input blocker. Each frame, Update projects the followed transform through
 * the main camera into the NGUI camera's space. It fades the marker out when the input blocker is
 * closer to the camera than the target.
 */
using UnityEngine;

public class GUI_TutorialCircle : MonoBehaviour {
	
	public TutParent tutParent;
	
	public Transform myParent;
	public Transform inputBlocker;
	/// <summary>
	/// Tracks whether the marker is shown, so the colour is only rewritten when visibility flips.
	/// </summary>
	public bool visible=true;
	
	/// <summary>
	/// When this is false, the distance test never hides the marker.
	/// </summary>
	public bool dependentOnCamDistance=true;
	
	public Color visibleColor=new Color(1,1,1,0.6f);
	
	public GUI_TutorialCircle(){
		
		
	}
	
	public virtual void Start()
	{
		gameObject.GetComponent<UIWidget>().color=visibleColor;
	}
	
	public virtual void OnEnable()
	{
		gameObject.GetComponent<UIWidget>().color=visibleColor;
		
		GameObject gameMgr = GameObject.Find("__Gameplay");
		// Without "__Gameplay", nothing is registered, and myParent and inputBlocker keep their
		// previous values.
		if(gameMgr) 
		{
			TutorialManager tutMgr = gameMgr.GetComponent(typeof(TutorialManager))as TutorialManager;
			if (tutParent == TutParent.Mouth){
				myParent=tutMgr.mouthCircleParent;
				tutMgr.mouthCircle=gameObject;
			}
			else if (tutParent == TutParent.Head){
				myParent=tutMgr.headCircleParent;
				tutMgr.headCircle=gameObject;
			}
			else if (tutParent == TutParent.Belly){
				myParent=tutMgr.bellyCircleParent;
				tutMgr.bellyCircle=gameObject;
			}
			else if (tutParent == TutParent.Arm_L){
				myParent=tutMgr.armLCircleParent;
				tutMgr.armLCircle=gameObject;
			}
			else if (tutParent == TutParent.Arm_R){
				myParent=tutMgr.armRCircleParent;
				tutMgr.armRCircle=gameObject;
			}
			else if (tutParent == TutParent.Eye_L){
				myParent=tutMgr.eyeLCircleParent;
				tutMgr.eyeLCircle=gameObject;
			}
			else if (tutParent == TutParent.Eye_R){
				myParent=tutMgr.eyeRCircleParent;
				tutMgr.eyeRCircle=gameObject;
			}
			else if (tutParent == TutParent.Foot_L){
				myParent=tutMgr.footLCircleParent;
				tutMgr.footLCircle=gameObject;
			}
			else if (tutParent == TutParent.Foot_R){
				myParent=tutMgr.footRCircleParent;
				tutMgr.footRCircle=gameObject;
			}
			else if (tutParent == TutParent.Toe_R){
				myParent=tutMgr.toeRCircleParent;
				tutMgr.toeRCircle=gameObject;
			}
			else if (tutParent == TutParent.Toe_L){
				myParent=tutMgr.toeLCircleParent;
				tutMgr.toeLCircle=gameObject;
			}
			else if (tutParent == TutParent.Fat_R){
				myParent=tutMgr.fatRCircleParent;
				tutMgr.fatRCircle=gameObject;
			}
			else if (tutParent == TutParent.Fat_L){
				myParent=tutMgr.fatLCircleParent;
				tutMgr.fatLCircle=gameObject;
			}
			else if (tutParent == TutParent.Polyp_R){
				myParent=tutMgr.polypRCircleParent;
				tutMgr.polypRCircle=gameObject;
			}
			else if (tutParent == TutParent.Polyp_C){
				myParent=tutMgr.polypCCircleParent;
				tutMgr.polypCCircle=gameObject;
			}
			else if (tutParent == TutParent.Tongue){
				// The icon kinds from Tongue onward only register themselves and set no myParent,
				// so Update does nothing for them unless myParent was already assigned.
				tutMgr.tongueIcon=gameObject;
			}
			else if (tutParent == TutParent.Trunk){
				tutMgr.trunkIcon=gameObject;
			}
			else if (tutParent == TutParent.MouthStretch){
				tutMgr.mouthStretchIcon=gameObject;
			}
			else if (tutParent == TutParent.MouthCloser){
				tutMgr.mouthCloseIcon=gameObject;
			}
			else if (tutParent == TutParent.TrunkFootL){
				tutMgr.trunkFootLIcon=gameObject;
			}
			else if (tutParent == TutParent.TrunkFootR){
				tutMgr.trunkFootRIcon=gameObject;
			}
			else if (tutParent == TutParent.HeadRot){
				tutMgr.headRotIcon=gameObject;
			}
			else if (tutParent == TutParent.Polyp){
				tutMgr.polypIcon=gameObject;
			}
			else if (tutParent == TutParent.EyeLStretch){
				tutMgr.eyeLStretchIcon=gameObject;
			}
			else if (tutParent == TutParent.EyeRStretch){
				tutMgr.eyeRStretchIcon=gameObject;
			}
			inputBlocker=tutMgr.inputBlocker.transform;
		}
		
	}
	
	public virtual void Update()
	{
        if(myParent)
		{
			// The target's world position becomes a screen point, which is mapped back into the
			// GUI camera's world space at its near clip plane. Only x and y are used, so the
			// marker keeps its own depth.
			Vector3 pos1=Camera.main.WorldToScreenPoint(myParent.position);
			Vector3 pos2=GUI_Control.nGuiCam.ScreenToWorldPoint(new Vector3(pos1.x,pos1.y,GUI_Control.nGuiCam.nearClipPlane));
			float xx=pos2.x;
			float yy=pos2.y;
			transform.position=new Vector3(xx,yy,transform.position.z);	
			
			// Both values are squared distances, with 30 added on the blocker side. The target
			// distance uses the camera's x and z with the target's own y, so height difference is
			// ignored.
			float cameraToInputBlocker=(Camera.main.transform.position-inputBlocker.transform.position).sqrMagnitude+30;
			float cameraToTarget=(new Vector3(Camera.main.transform.position.x,myParent.position.y,Camera.main.transform.position.z)-myParent.position).sqrMagnitude;
			
			// The marker is hidden once while visible. It is shown again when the blocker is no
			// nearer than the target, whatever dependentOnCamDistance holds.
			if(visible && cameraToInputBlocker< cameraToTarget && dependentOnCamDistance)
			{
				visible=false;
				gameObject.GetComponent<UIWidget>().color=new Color(1,1,1,0.0f);
			}
			else if(!visible && cameraToInputBlocker>= cameraToTarget)
			{
				visible=true;
				gameObject.GetComponent<UIWidget>().color=visibleColor;
			}
		}
	}
}
