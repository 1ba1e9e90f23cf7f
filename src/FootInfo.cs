/*
 * Holds per-foot scene references (camera target, colliders, hiding places and a side label) with
 * an empty Start and Update.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class FootInfo : MonoBehaviour 
{
	public Transform myCamStaticTarget;
	public List<Transform> myColliders = new List<Transform>();
	public List<GameObject> myHidingPlaces = new List<GameObject>();
	public string side;

	void Start ()
	{
		
	}
	
	void Update () 
	{

	}
}
