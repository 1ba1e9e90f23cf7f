/*
 * Poses a bug's upper and lower eyelids by setting only the local x Euler angle of each lid. Start
 * and DefaultEye give the resting pose (upper 10, lower -50), OpenEye gives the wide pose (80,
 * -80) and CloseEye gives 0 for both. Each call snaps the lids at once, with no animation, so
 * whichever method runs last sets the pose.
 */
using UnityEngine;
using System;
    
[Serializable]
public class BugzEye : MonoBehaviour {
	
	//eyelid bounds  upper
	// open 80, closed 0
	// y, -50 closed -80 open
    public GameObject eyeball;
    public GameObject eyelidTop;
    public GameObject eyelidBottom;
	
	/// <summary>
	/// Start uses the same values as DefaultEye, so a new eye begins in the resting pose.
	/// </summary>
	public void Start()
	{
		
		float upperDesiredRot = 10;
		// Reads the whole local Euler vector and replaces only x, so each lid keeps its current y
		// and z rotation.
		Vector3 upperEyeLocalRots = eyelidTop.transform.localEulerAngles;
		upperEyeLocalRots.x = upperDesiredRot;
		eyelidTop.transform.localEulerAngles = upperEyeLocalRots;
		
		float lowerDesiredRot = -50;
		Vector3 lowerEyeLocalRots = eyelidBottom.transform.localEulerAngles;
		lowerEyeLocalRots.x = lowerDesiredRot;
		eyelidBottom.transform.localEulerAngles = lowerEyeLocalRots;
				
	}
	
	public void OpenEye()
	{
		float upperDesiredRot = 80;
		Vector3 upperEyeLocalRots = eyelidTop.transform.localEulerAngles;
		upperEyeLocalRots.x = upperDesiredRot;
		eyelidTop.transform.localEulerAngles = upperEyeLocalRots;
		
		float lowerDesiredRot = -80;
		Vector3 lowerEyeLocalRots = eyelidBottom.transform.localEulerAngles;
		lowerEyeLocalRots.x = lowerDesiredRot;
		eyelidBottom.transform.localEulerAngles = lowerEyeLocalRots;
		
	}
	
	public void CloseEye()
	{
		float upperDesiredRot = 0;
		Vector3 upperEyeLocalRots = eyelidTop.transform.localEulerAngles;
		upperEyeLocalRots.x = upperDesiredRot;
		eyelidTop.transform.localEulerAngles = upperEyeLocalRots;
		
		// -0 is the same value as 0, so both lids end at the same angle.
		float lowerDesiredRot = -0;
		Vector3 lowerEyeLocalRots = eyelidBottom.transform.localEulerAngles;
		lowerEyeLocalRots.x = lowerDesiredRot;
		eyelidBottom.transform.localEulerAngles = lowerEyeLocalRots;
	
	}
	
	public void DefaultEye()
	{
		float upperDesiredRot = 10;
		Vector3 upperEyeLocalRots = eyelidTop.transform.localEulerAngles;
		upperEyeLocalRots.x = upperDesiredRot;
		eyelidTop.transform.localEulerAngles = upperEyeLocalRots;
		
		float lowerDesiredRot = -50;
		Vector3 lowerEyeLocalRots = eyelidBottom.transform.localEulerAngles;
		lowerEyeLocalRots.x = lowerDesiredRot;
		eyelidBottom.transform.localEulerAngles = lowerEyeLocalRots;
	
	}
	
	
	void Main() {}
}
