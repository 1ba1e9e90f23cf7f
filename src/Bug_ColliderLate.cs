/*
 * Makes this object trail the bug by one physics step. Each FixedUpdate it copies its parent's and
 * grandparent's positions into Statics, moves itself to the bug position stored on the previous
 * step, then shifts the position history.
 */
using UnityEngine;
using System;

[Serializable]
public class Bug_ColliderLate : MonoBehaviour {
	
	//===============================
	public Transform myBug;
	private Vector3 lastPos;
	private Vector3 lastLastPos;
	private Vector3 lastLastLastPos;
	private Vector3 lastLastLastLastPos;
	private Vector3 lastLastLastLastLastPos;
	//===============================
	
	public void Start ()
	{
	    // Fills every history slot with the current bug position so the first FixedUpdate moves
	    // here and not to the zero vector.
	    lastPos = myBug.position;
	    lastLastPos = myBug.position;
	    lastLastLastPos = myBug.position;
	    lastLastLastLastPos = myBug.position;
	    lastLastLastLastLastPos = myBug.position;
	}
	
	public void FixedUpdate ()
	{	
	    
		Statics.trueBugPos = transform.parent.position;
		Statics.animgPos = transform.parent.parent.position;
	    // Example: the bug is at x=1 on one step and x=2 on the next, so on the second step this
	    // object goes to x=1.
	    transform.position = lastPos;
		Statics.testingBugPos = lastPos;

	    lastLastLastLastLastPos = lastLastLastLastPos;
	    lastLastLastLastPos = lastLastLastPos;
	    lastLastLastPos = lastLastPos;
	    lastLastPos = lastPos;
		lastPos = myBug.position;
	
	}
	void Main() {}
}
