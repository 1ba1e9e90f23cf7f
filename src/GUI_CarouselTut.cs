/*
 * Three frames after enabling, shows the carousel tutorial object only if the seen-tutorial stat
 * is 0, and hides it otherwise. PlayedCarousel sets the stat to 1 and hides it.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GUI_CarouselTut : MonoBehaviour {

	public GameObject    carouselTut;

	public void OnEnable () {
		StartCoroutine (DelayedEnable());
	}

	public IEnumerator  DelayedEnable () {
		yield return null;
		yield return null;
		yield return null;
		if(UberManager.stats[(int)Stat.everSeenMonsterCarouselTutorial] == 0) {
			Debug.Log("set carousel tut to active");
			carouselTut.SetActive(true);
		}
		else
			carouselTut.SetActive(false);
	}

	public void PlayedCarousel () {
		// Setting the stat to 1 makes the next DelayedEnable hide the tutorial.
		UberManager.stats[(int)Stat.everSeenMonsterCarouselTutorial] = 1;
		carouselTut.SetActive(false);
	}

}
