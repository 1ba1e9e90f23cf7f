using System;

// Switches of a build flavour; UberManager.buildInfo holds the one in use.
[Serializable]
public class BuildInfo
{
	public bool rate = true;	//the rating prompt and button (off for trial builds)
	public bool photoMode;
	public bool moreGames;
	public bool crossPromo;
	public bool chineseVersion;	//hides the FB, video and in-app parts
}
