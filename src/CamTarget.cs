/*
 * Moves the camera target to another transform and blends the camera's distance, pitch and yaw
 * there over several frames. The settings come from the destination's StaticCamTarget. While the
 * move runs, canControl is lowered by one and rotateCamOnDemand is set. Both are undone only when
 * the move finishes without Statics.stopWhiles being set.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class CamTarget : MonoBehaviour {
	
	public CameraControl cam;
	public IEnumerator MoveOnDemand(Transform moveTo, AnimationCurve curve, bool toDefaultPos)
	{
		Statics.canControl--;
		
		Statics.rotateCamOnDemand = true;
		
		Statics.camAtDefaultPos = false;
		
		float initialDistance = cam.distance;
		Vector3 initialPos = transform.position;
		
		// initialRotY takes the pitch (Euler x) and initialRotX takes the yaw (Euler y), to match
		// cam.y and cam.x.
		float initialRotY = cam.transform.eulerAngles.x;
		float initialRotX = cam.transform.eulerAngles.y;
		float initialMinX = cam.xMinLimit;
		float initialMaxX = cam.xMaxLimit;
		
		StaticCamTarget camTgtInfo = (StaticCamTarget)moveTo.gameObject.GetComponent(typeof(StaticCamTarget));
		float toDistance = camTgtInfo.camDistance;
		float speed = camTgtInfo.speed;
		float toYrot = camTgtInfo.verticalRotation;
		float toXrot = camTgtInfo.horizontalRotation;
		
		float xMin = camTgtInfo.xMinLimit;
		float xMax = camTgtInfo.xMaxLimit;
		
		if(camTgtInfo.initialLimiting)
		{
			cam.xMinLimit = xMin;
			cam.xMaxLimit = xMax;
		}
		
		float lerp = 0;
		
		if(toDefaultPos)
			StartCoroutine(cam.RotateCamToDefault());		
		
		//normalizing values - to a different format
		if(initialRotX <= 180)
		{
		}
		else
		{
			// Example: a yaw of 300 becomes -60, so the plain Lerp toward a target such as 20
			// passes through 0 and not 180.
			initialRotX = -(360 - initialRotX);
			
		}
		
		while(lerp <= 1 && !Statics.stopWhiles)
		{
			// Example: with speed 2 and deltaTime 0.02, lerp grows by 0.04 a frame, so the move
			// takes about 25 frames.
			lerp += (Time.deltaTime * speed);
			
			float curveLerp = curve.Evaluate(lerp);
			
			cam.distance = Mathf.Lerp(initialDistance, toDistance, curveLerp);
			
			cam.y = Mathf.LerpAngle(initialRotY, toYrot, curveLerp);
			
			if(camTgtInfo.doHorizontalRotation)
				cam.x = CameraControl.ClampAngle(Mathf.Lerp(initialRotX, toXrot, curveLerp), cam.xMinLimit, cam.xMaxLimit);
			
			transform.position = Vector3.Slerp(initialPos, moveTo.position, curveLerp);
			
			yield return null;
		}
		
		if(!Statics.stopWhiles)
		{
			if(!camTgtInfo.initialLimiting)
			{
				cam.xMinLimit = xMin;
				cam.xMaxLimit = xMax;
			}
			
			cam.x = CameraControl.ClampAngle(cam.x, xMin, xMax);
			
			Quaternion rotation = Quaternion.Euler(cam.y, cam.x, 0);
			// Places the camera toDistance behind the destination along the final rotation, so it
			// lands exactly there.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -toDistance) + moveTo.transform.position;
			
			cam.transform.rotation = rotation;
			cam.transform.position = position;
			
			Statics.rotateCamOnDemand = false;
			
			Statics.canControl++;
		}
		
	}
	
	void Main() {}
}
