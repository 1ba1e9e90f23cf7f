// Stand-in for the NGUI 3 UI plug-in (a renderer, not rebuilt): NGUITools helpers and RealTime
// (time that runs on while Time.timeScale is 0).
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A game object leaves its parent at once, so the parent no longer counts it as a child.
	public static void Destroy(Object obj)
	{
		if (obj is GameObject go && go)
			go.transform.parent = null;
		Object.Destroy(obj);
	}

	// Both ends included.
	public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
