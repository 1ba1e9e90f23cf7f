// Stand-in for the screenshot helper (not here): nothing is rendered here, so nothing is captured.
public static class zzTransparencyCapture
{
	public static void CaptureAndSave() { }
}
