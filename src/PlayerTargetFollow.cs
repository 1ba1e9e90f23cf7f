/*
 * Smoothly moves this object after the main camera until the camera reaches zLimit in z. From then
 * on it heads to zLimit, or to zLimit mirrored in x, depending on which side of the
 * camReactionLimit x band the camera is on, and it stays put inside the band. All branches share
 * one SmoothDamp velocity.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerTargetFollow : MonoBehaviour
{

	public float followTime = 0.2F;

	public Transform zLimit;

	private Vector3 myVelocity;

	private Vector3 newPosition;

	private Vector3 camReactionLimit;

	public virtual void Start()
	{
		newPosition = transform.position;
		// Read once, so later moves of camReactionLimit are not seen, and a CameraControl must be
		// on the main camera at start.
		camReactionLimit = ((CameraControl)Camera.main.gameObject.GetComponent(typeof(CameraControl))).camReactionLimit.position;
	}

	public virtual void Update()
	{
		if (Camera.main)
		{
			if (!(Camera.main.transform.position.z >= zLimit.position.z))
			{
				newPosition = Vector3.SmoothDamp(transform.position, Camera.main.transform.position, ref myVelocity, followTime);
				transform.position = newPosition;
				return;
			}
		}
		if (Camera.main)
		{
			// With the camera left of the band, zLimit at x 3 gives a target x of -3.
			if (!(Camera.main.transform.position.x >= (-camReactionLimit.x)))
			{
				newPosition = Vector3.SmoothDamp(transform.position, new Vector3((-zLimit.position.x), zLimit.position.y, zLimit.position.z), ref myVelocity, followTime);
				transform.position = newPosition;
				return;
			}
		}
		if (Camera.main)
		{
			if (!(Camera.main.transform.position.x <= camReactionLimit.x))
			{
				newPosition = Vector3.SmoothDamp(transform.position, zLimit.position, ref myVelocity, followTime);
				transform.position = newPosition;
			}
		}
	}

	public virtual void Main()
	{
	}
}
