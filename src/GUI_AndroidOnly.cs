/*
 * Component with an empty Start, so it does nothing at runtime on its own.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class GUI_AndroidOnly : MonoBehaviour {
	
	void Start () {
	
	}
}
