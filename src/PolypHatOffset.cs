using UnityEngine;
using System;

[Serializable]
public class PolypHatOffset : MonoBehaviour
{
	// Sets the hat offset along its polyp bone (local x).
	public virtual void SetHatOffset(float offset)
	{
		transform.localPosition = new Vector3(offset, transform.localPosition.y, transform.localPosition.z);
	}
}
