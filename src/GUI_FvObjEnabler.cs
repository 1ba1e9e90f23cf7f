/*
 * Keeps this object active at start only when UberManager.fv is true.
 */
using UnityEngine;

public class GUI_FvObjEnabler : MonoBehaviour {

    public GUI_FvObjEnabler()
    {
    }

	public void Start () {
		this.gameObject.SetActive(UberManager.fv);
	}
	
    public void Main(){}
}
