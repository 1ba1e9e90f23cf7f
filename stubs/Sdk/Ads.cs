// Stand-in for the ad SDKs (not here): the script on the `AdManager` object. No ad is ever
// available, so nothing is offered, shown or rewarded.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	// No video to offer: UberManager.gemVideoReward stays 0, and GUI_Control has no callback for "none".
	public void CheckAvailability() { }

	// GUI_Control stopped the music before asking; the video is over at once, unwatched.
	public void ShowV4VAd() { GameObject.Find("UI Root").SendMessage("FinishedVideoReward"); }

	// No interstitial is ready, so none is offered and none shows.
	public void TryInterstitial() { }

	public void ShowInterstitial() { }
}

public static class AdsonViewer
{
	public static bool adson;
}
