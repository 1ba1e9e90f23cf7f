using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
	[Fact]
	public void TheGameBootsToTheMainMenuWithItsProfileLoaded()
	{
		Boot();
		Assert.False(UberManager.initialization);
		GUI_Control gui = GameObject.Find("UI Root").GetComponent<GUI_Control>();
		Assert.True(gui.menuContainers[(int)Containers.MainMenu].activeSelf);
		NoErrors();
	}

}
