/*
 * Shows the widget at half alpha while Kamcord is not recording and fully opaque while it is.
 * Update repaints only when the recording state changes. CheckColor waits two frames and then
 * repaints unconditionally, on enable and from UpdateColorOnFinished.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_KamcordBtn : MonoBehaviour {
	
	private bool kamcordStateWas = false;
	
	
	public void OnEnable () {		
		StartCoroutine(CheckColor());		
	}	

	public void Update () {
		// Nothing is repainted while Kamcord is disabled.
		if(Kamcord.IsEnabled() && kamcordStateWas != Kamcord.IsRecording()){			
			if (!Kamcord.IsRecording()) {
				SetColor(new Color(1.0f, 1.0f, 1.0f, 0.5f));		
			} else {
				SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			}

			kamcordStateWas = Kamcord.IsRecording();
		}
	}
	
	public void SetColor(Color toColor){
		gameObject.GetComponent<UIWidget>().color = toColor;
	}
	
	public void UpdateColorOnFinished(){
		StartCoroutine(CheckColor());
	}
	
	public IEnumerator CheckColor(){
		yield return null;
		yield return null;

		kamcordStateWas = Kamcord.IsRecording();
		
		if (!Kamcord.IsRecording()) {
			SetColor(new Color(1.0f, 1.0f, 1.0f, 0.5f));					
		} else {
			SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
		}
		
		kamcordStateWas = Kamcord.IsRecording();
	}
	
}
