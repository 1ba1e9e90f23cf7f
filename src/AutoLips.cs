using UnityEngine;
using System;

// Added to each lip by MonsterController.SetupMouth: after the animation has posed the lips it
// sits between its lower and upper pair, followRatio of the way to the upper one.
[Serializable]
public class AutoLips : MonoBehaviour
{
	public Transform upperPair;
	public Transform lowerPair;
	public float followRatio;
	
	public virtual void LateUpdate()
	{
		transform.position = Vector3.Lerp(lowerPair.position, upperPair.position, followRatio);
		transform.rotation = Quaternion.Slerp(lowerPair.rotation, upperPair.rotation, followRatio);
	}
}
