/*
 * Moves a bug in a two-phase hop, one step per frame: first up along per-axis curves to a point
 * above the midpoint of fromPlace and toPlace, then down onto toPlace. Setting Statics.stopWhiles
 * ends either phase early and skips all landing steps. A finished hop either hides the bug inside
 * a HidingPlace or makes it fly, and then clears Statics.bugJumping.
 */
using UnityEngine;
using System.Collections;
using System;


[Serializable]
public class PolypBug : MonoBehaviour
{
	public int timesJumped;
	
	public IEnumerator JumpFromTo ( GameObject fromPlace, GameObject toPlace, float speed, AnimationCurve xCurve, AnimationCurve yCurve, AnimationCurve zCurve, float toScale  )
	{
		transform.parent = null;
		((Bug)GetComponent(typeof(Bug))).Visibility(true);
		
		// For from (0,0,0) and to (10,0,0): (-10,0,0) * 0.5 + (10,0,0) = (5,0,0), then lifted to
		// (5,3,0).
		Vector3 midPoint = (fromPlace.transform.position - toPlace.transform.position) * 0.5f + toPlace.transform.position;
		midPoint += (Vector3.up * 3);
		
		float lerp = 0;
		Vector3 initialPosition = transform.position;
		Vector3 initialScale = transform.localScale;
		while(lerp < 1 && !Statics.stopWhiles)
		{
			// Each phase lasts about 1/speed seconds, so 0.5 s at speed 2, and the clamp makes it
			// finish at exactly 1.
			lerp += (Time.deltaTime * speed);
			lerp = Mathf.Clamp (lerp, 0, 1);
			
			transform.position = new Vector3(Mathf.Lerp(initialPosition.x, midPoint.x, xCurve.Evaluate(lerp)), Mathf.Lerp(initialPosition.y, midPoint.y, yCurve.Evaluate(lerp)), Mathf.Lerp(initialPosition.z, midPoint.z, zCurve.Evaluate(lerp)));
			transform.localScale = Vector3.Slerp(initialScale, Vector3.one * toScale, lerp);
			yield return null;
		}
		
		lerp = 1;
		initialPosition = transform.position;
		initialScale = transform.localScale;
		
		// Lerp runs from 1 back to 0, so a curve value of 0 lands exactly on toPlace's position
		// read in that frame.
		while(lerp > 0 && !Statics.stopWhiles)
		{
			lerp -= (Time.deltaTime * speed);
			lerp = Mathf.Clamp (lerp, 0, 1);
			
			transform.position = new Vector3(Mathf.Lerp(toPlace.transform.position.x, initialPosition.x, xCurve.Evaluate(lerp)), Mathf.Lerp(toPlace.transform.position.y, initialPosition.y, yCurve.Evaluate(lerp)), Mathf.Lerp(toPlace.transform.position.z, initialPosition.z, zCurve.Evaluate(lerp)));
			transform.localScale = Vector3.Slerp(initialScale, Vector3.one * toScale, lerp);
			yield return null;
		}
		
		if(!Statics.stopWhiles)
		{
			// Only a target with a HidingPlace takes the bug as a child, records it and counts the
			// jump; any other target sends it flying unparented.
			if(toPlace.GetComponent(typeof(HidingPlace)))
			{
				transform.parent = toPlace.transform;
				((HidingPlace)toPlace.GetComponent(typeof(HidingPlace))).myBug = gameObject;
				((Bug)GetComponent(typeof(Bug))).Visibility(false);
				timesJumped++;
			}
			else
			{
				((Bug)GetComponent(typeof(Bug))).Fly();
				transform.parent = null;
			}
			
			Statics.bugJumping = false;
		}
	}
}
