/*
 * On enable, looks for an object named GUI_EyeTarget. If found, it moves that object every frame
 * to the world position matching this NGUI element at depth 1.6. On the first such frame it pauses
 * behaviours and makes the target Statics.guiItemTarget.
 */
using UnityEngine;

public class GUI_EyeTargetFollow : MonoBehaviour {
	
	public Transform targetToFollow;
	
	private bool startedFollowing;
	
    public GUI_EyeTargetFollow(){
    }
	
	public void OnEnable(){
		GameObject eyeTarget = GameObject.Find("GUI_EyeTarget");
		if(eyeTarget)
			targetToFollow = eyeTarget.transform;
	}
	
	public void Update(){
		if(targetToFollow){
			targetToFollow.transform.position =  GUI_Control.NguiToWorld(this.transform.position, 1.6f);
			if(!startedFollowing){
				Statics.pauseBehaviours = true;
				Statics.guiItemTarget = targetToFollow;
				startedFollowing = true;
			}
		}
	}
	
    public void Main(){}
}
