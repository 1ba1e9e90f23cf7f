// The start: the part Unity plays for these scripts. It builds the first scene and runs frames until
// the game quits or the frame limit given on the command line (default: none) has passed.
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 0;
		Scenes.Boot();
		int ran = Engine.Run(frames);
		Debug.Log("Ran " + ran + " frames, level " + Application.loadedLevel + ", " + Debug.errors.Count + " errors logged");
		return Debug.errors.Count == 0 ? 0 : 1;
	}
}
