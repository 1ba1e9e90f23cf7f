/*
 * Component with empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ItemWheel : MonoBehaviour {

	public void Start () {	
		
	}
	
	public void Update () {
		
	}

}
