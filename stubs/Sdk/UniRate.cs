// Stand-in for the rating prompt SDK (not here): one object kept across levels that records what
// was asked. There is no network here, so no prompt is shown.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public bool ratedThisVersion;
	public int promptsAsked, remindersAsked;
	// Where the store page would open: this machine.
	public string storeUrl = "http://127.0.0.1/rate";

	public static UniRate Instance
	{
		get
		{
			UniRate instance = FindObjectOfType<UniRate>();
			if (!instance)
			{
				instance = new GameObject("UniRate").AddComponent<UniRate>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public void PromptIfNetworkAvailable() { promptsAsked++; }

	public void UniRateUserWantToRate()
	{
		ratedThisVersion = true;
		Application.OpenURL(storeUrl);
	}

	public void UniRateUserWantRemind() { remindersAsked++; }
}
