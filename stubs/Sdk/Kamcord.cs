// Stand-in for the video recording SDK (not here): the recording state, kept as the buttons drive
// it through the messages GUI_Control sends to the `KamcordPrefab` object, which carries this script.
using UnityEngine;

public class Kamcord : MonoBehaviour
{
	// Whether the SDK is available on this device: no recording on a desktop run; a test may set it.
	public static bool available;
	// A paused recording is not recording, as the callers' "IsRecording() || IsPaused()" reads.
	public static bool recording, paused;
	public static int menuRequests;

	public static bool IsEnabled() { return available; }
	public static bool IsRecording() { return recording; }
	public static bool IsPaused() { return paused; }

	public void DoKamcordButton()
	{
		recording = !recording;
		paused = false;
	}

	public void PauseKamcord()
	{
		if (recording)
		{
			recording = false;
			paused = true;
		}
	}

	public void ResumeKamcord()
	{
		if (paused)
		{
			paused = false;
			recording = true;
		}
	}

	public void PauseKamcordToggle()
	{
		if (recording)
			PauseKamcord();
		else
			ResumeKamcord();
	}

	public void ForceFinishKamcord() { recording = paused = false; }

	public void KamcordMenu() { menuRequests++; }
}
