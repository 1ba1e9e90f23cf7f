/*
 * At start, fills slot 0 of this object's GUI_Container additionalContainers. It uses the
 * coin-and-gem header when UberManager.fv is set and the coin header otherwise.
 */
using UnityEngine;

public class GUI_FvHeaderMod : MonoBehaviour {

	public UIPlayTween coinHeader;
	public UIPlayTween coinGemHeader;

    public GUI_FvHeaderMod(){
    }

	public void Start () {
		if(UberManager.fv){
			((GUI_Container)this.gameObject.GetComponent(typeof(GUI_Container))).additionalContainers[0] = coinGemHeader;
		}else{
			((GUI_Container)this.gameObject.GetComponent(typeof(GUI_Container))).additionalContainers[0] = coinHeader;
		}
	}
	
    public void Main(){}
}
