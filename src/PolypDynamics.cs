using UnityEngine;
using System;

// Copied into the polyps' DynamicBone.
[Serializable]
public class PolypDynamics
{
	public float m_Stiffness;
	public Vector3 m_Gravity;
}
