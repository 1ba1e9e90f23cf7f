using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh host for each test: no objects, no saved profile.</summary>
public abstract class HostTest
{
	protected HostTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "playerprefs-tests.txt");
		File.Delete(PlayerPrefs.path);
		Debug.quiet = true;
		Engine.Reset();
	}
}
