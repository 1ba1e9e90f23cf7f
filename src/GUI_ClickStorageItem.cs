/*
 * Passes a click up to the great-grandparent object as a "Clicked" message.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ClickStorageItem : MonoBehaviour {

	public void OnClick () {
		transform.parent.parent.parent.gameObject.SendMessage("Clicked");
	}

}
