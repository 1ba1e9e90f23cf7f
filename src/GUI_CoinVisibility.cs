/*
 * Keeps myMesh active only while this object's renderer is seen by a camera. CheckVisibility
 * applies the same rule on demand and does nothing if myMesh is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class GUI_CoinVisibility : MonoBehaviour {

	
	public GameObject            myMesh;
	
	public void OnBecameVisible () {
		myMesh.SetActive(true);
	}

	public void OnBecameInvisible () {
		myMesh.SetActive(false);
	}
	
	public void CheckVisibility () {
		if(myMesh) {
			if(renderer.isVisible)
				myMesh.SetActive(true);
			else
				myMesh.SetActive(false);
		}
	}
	
}
