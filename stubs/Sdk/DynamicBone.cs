// Stand-in for the bone dynamics plug-in (not here): it keeps its settings; no bones are simulated.
using System.Collections.Generic;
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
	public float m_Stiffness = 0.1f;
	public Vector3 m_Gravity;
	public List<Transform> m_Exclusions = new List<Transform>();

	public void SetupParticles() { }
}
