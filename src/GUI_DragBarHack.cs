/*
 * Turns a press into the start of a drag by sending OnDragStart and then OnDragOver to this
 * object.
 */
using UnityEngine;

public class GUI_DragBarHack : MonoBehaviour {

    public GUI_DragBarHack(){
    }

    public void OnPress (bool isPressed){
        if(isPressed){
					gameObject.SendMessage("OnDragStart");
					gameObject.SendMessage("OnDragOver");
				}	
    }

    public void Main(){}
}
