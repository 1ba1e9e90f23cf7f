/*
 * Shows each of two tutorial overlays on enable only while its stat flag is still 0; DoneUseTut
 * and DoneSelectTut set that flag to 1 and hide the overlay.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ItemCarouselTut : MonoBehaviour{
	
	
	public GameObject useTut;
	public GameObject selectTut;
	
	public void OnEnable(){
		
		// During UberManager.initialization nothing is touched, so both overlays keep their
		// current active state.
		if(!UberManager.initialization){
			if(UberManager.stats[(int)Stat.doneItemSelectTut] == 0){
				selectTut.SetActive(true);
			}
			else{
				selectTut.SetActive(false);
			}
		
	
			if(UberManager.stats[(int)Stat.doneItemUseTut] == 0){
				useTut.SetActive(true);
			}
			else{
				useTut.SetActive(false);			
			}
		}
	}
	
	public void DoneUseTut(){
		UberManager.stats[(int)Stat.doneItemUseTut] = 1;
		useTut.SetActive(false);
	}
	
	public void DoneSelectTut(){
		UberManager.stats[(int)Stat.doneItemSelectTut] = 1;
		selectTut.SetActive(false);
	}
}
