/*
 * Tests single scripts in a nearly empty scene that Engine.Load builds, each checking what one
 * component does on load or over a few frames.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : HostTest
{
	[Fact]
	public void ConsumableItemsPublishTheInspectorItemsWhenTheSceneLoads()
	{
		// The static list is cleared first because it outlives a single scene.
		ConsumableItems.items.Clear();
		ConsumableItem pepper = new ConsumableItem();
		Engine.Load(() => new GameObject("__UberManager").AddComponent<ConsumableItems>().consumableItems = new[] { pepper });
		Assert.Equal(new[] { pepper }, ConsumableItems.items);
	}

	[Fact]
	public void FrozenScreenPlacesItsCornersAtTheScreenCornersBeforeTheFirstFrame()
	{
		FrozenScreen screen = null;
		Engine.Load(() =>
		{
			new GameObject("_Camera_Main", typeof(Camera)) { tag = "MainCamera" };
			screen = new GameObject("FrozenScreen").AddComponent<FrozenScreen>();
			screen.localScale = Vector3.one * 2f;
			screen.topLeft = new GameObject("TL").transform;
			screen.bottomLeft = new GameObject("BL").transform;
			screen.topRight = new GameObject("TR").transform;
			screen.bottomRight = new GameObject("BR").transform;
		});
		Engine.Frame();
		// After one frame the corners sit at z 4 and lie toward their own screen corners, and each
		// takes the screen's localScale of 2.
		Assert.Equal(4f, screen.topLeft.position.z, 3);
		Assert.True(screen.topLeft.position.x < 0f && screen.topLeft.position.y > 0f);
		Assert.True(screen.bottomRight.position.x > 0f && screen.bottomRight.position.y < 0f);
		Assert.Equal(Vector3.one * 2f, screen.topRight.localScale);
	}

	[Fact]
	public void DiscoRotateSpinsAtItsSpeedInDegreesPerSecond()
	{
		DiscoRotate disco = null;
		Engine.Load(() => disco = new GameObject("DiscoBall").AddComponent<DiscoRotate>());
		Engine.RunSeconds(2f);
		// Two seconds that end at 6 degrees mean a speed of 3 degrees per second.
		Assert.Equal(6f, disco.transform.eulerAngles.z, 1);
	}
}
