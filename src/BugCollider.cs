/*
 * Holds a bug GameObject reference set in the inspector and does nothing else.
 */
using UnityEngine;
using System;

[Serializable]
public class BugCollider : MonoBehaviour {
	
	public GameObject myBug;
	void Main() {}
}
