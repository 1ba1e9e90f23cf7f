using UnityEngine;
using System;
using System.Collections;

// The orbit camera (on Camera.main): it looks at target (the CamTarget) from distance, turned by
// yaw x and pitch y, the same placement CamTarget.MoveOnDemand ends with.
[Serializable]
public class CameraControl : MonoBehaviour
{
	public Transform target;
	public float distance = 30f;
	public float x;
	public float y;
	public float xMinLimit = -360;
	public float xMaxLimit = 360;
	public float xSpeed = 180f;				// yaw degrees per screen width swiped
	public float toDefaultSpeed = 1f;		// the turn back to the start yaw takes 1/toDefaultSpeed s
	public Transform camReactionLimit;		// |camera x| beyond its x is out of bounds
	private float defaultX;
	
	public virtual void Start()
	{
		x = transform.eulerAngles.y;
		if (x > 180) x -= 360;
		y = transform.eulerAngles.x;
		defaultX = x;
	}
	
	// The camera is placed only while a swipe, an on-demand move or the turn to default drives
	// it, so the placement MoveOnDemand ends with stays.
	public virtual void LateUpdate()
	{
		if (!Statics.rotateCam && !Statics.rotateCamOnDemand && !Statics.rotateCamToDefault)
			return;
		if (Statics.rotateCam && !Statics.rotateCamOnDemand)
			x = ClampAngle(x + Statics.CamInputHorizontal * xSpeed, xMinLimit, xMaxLimit);
		Statics.CamInputHorizontal = 0;		// each frame's swipe is used once
		transform.rotation = Quaternion.Euler(y, x, 0);
		transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
	}
	
	public virtual IEnumerator RotateCamToDefault()
	{
		Statics.rotateCamToDefault = true;
		float fromX = x;
		float lerp = 0;
		while (lerp < 1 && !Statics.stopWhiles)
		{
			lerp += Time.deltaTime * toDefaultSpeed;
			x = Mathf.LerpAngle(fromX, defaultX, lerp);
			yield return null;
		}
		Statics.rotateCamToDefault = false;
		if (!Statics.stopWhiles)
			Statics.camAtDefaultPos = true;
	}
	
	// Seen from out of bounds, the monster turns to the camera.
	public virtual void CheckIfShouldLookAtCam()
	{
		if (CheckIfCamOutOfBounds())
			((MonsterBehaviour)GameObject.Find("__MonsterController").GetComponent(typeof(MonsterBehaviour))).SetBehaviour("CamRotateBhv");
	}
	
	public static bool CheckIfCamOutOfBounds()
	{
		CameraControl cam = (CameraControl)Camera.main.gameObject.GetComponent(typeof(CameraControl));
		return Mathf.Abs(cam.transform.position.x) > cam.camReactionLimit.position.x;
	}
	
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
