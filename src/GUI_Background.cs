/*
 * Swaps between the main and storage background objects; the logo is shown only with the main
 * background.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class GUI_Background : MonoBehaviour 
{
	public GameObject mainBackground;
	public GameObject storageBackground;
	public GameObject logo;
	
	public void ToMainBackground ()
	{
		storageBackground.SetActive(false);
		mainBackground.SetActive(true);
		logo.SetActive	(true);
	}

	public void ToStorageBackground ()
	{
		logo.SetActive(false);
		mainBackground.SetActive(false);
		storageBackground.SetActive(true);
	}

}
