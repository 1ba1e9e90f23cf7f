using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new process would: no objects, the statics as the program starts
/// with them, and no saved profile unless the test keeps one.</summary>
public abstract class HostTest
{
	static readonly List<KeyValuePair<FieldInfo, object>> firstStatics = new[] { typeof(GUI_Control), typeof(Engine) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
	// The first contents of the collections, put back into the same objects so that a list kept in
	// another list stays the same object.
	static readonly Dictionary<object, object[]> firstContents = firstStatics.Select(f => f.Value)
		.Where(v => v is ICollection && !(v is string)).Distinct().ToDictionary(v => v, Contents);

	static object[] Contents(object collection)
	{
		if (!(collection is IDictionary d))
			return ((ICollection)collection).Cast<object>().ToArray();
		List<object> entries = new List<object>();
		for (IDictionaryEnumerator e = d.GetEnumerator(); e.MoveNext();)
			entries.Add(e.Entry);
		return entries.ToArray();
	}

	protected HostTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "playerprefs-tests-" + Environment.ProcessId + ".txt");
		Restart();
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>Quits and starts again: the saved profile stays.</summary>
	protected static void Restart()
	{
		PlayerPrefs.Save();
		foreach (KeyValuePair<FieldInfo, object> f in firstStatics)
			f.Key.SetValue(null, f.Value);
		foreach (KeyValuePair<object, object[]> c in firstContents)
			if (c.Key is Array a)
				Array.Copy(c.Value, a, a.Length);
			else if (c.Key is IDictionary d)
			{
				d.Clear();
				foreach (DictionaryEntry e in c.Value)
					d.Add(e.Key, e.Value);
			}
			else
			{
				((IList)c.Key).Clear();
				foreach (object o in c.Value)
					((IList)c.Key).Add(o);
			}
		Engine.Reset();
		UnityEngine.Random.seed = 7;	// every run the same
		Debug.quiet = true;
	}

	protected static void NoErrors()
	{
		Xunit.Assert.True(Debug.errors.Count == 0, string.Join("\n", Debug.errors));
	}

	protected static void Boot()
	{
		Scenes.Boot();
		Engine.RunSeconds(3f);
	}

	/// <summary>Boots and starts a round of the monster, as a player who has seen the tutorials
	/// and the quality check would; returns once the in-game panel shows.</summary>
	protected static void StartRound(int monster = 1)
	{
		Boot();
		foreach (Stat seen in new[] { Stat.everSeenScriptedTutorial, Stat.everSeenTutorial, Stat.everSeenStorageTutorial })
			UberManager.stats[(int)seen] = 1;
		GUI_Control.quality = "High";
		PlayMonster(monster);
		GameObject inGame = Menu(Containers.InGame);
		Until(() => inGame.activeSelf && Statics.GUI_Controllable == 0, 20f);
	}

	/// <summary>From the main menu, the start button, then the monster's button.</summary>
	protected static void PlayMonster(int monster)
	{
		Click(Containers.MainMenu, "Panel_MainMenu/Carousel/Carrier/Btn_Start");
		Click(Containers.Monsters, "Panel_Monsters/Carousel/Carrier/Btn_Monster_" + monster);
	}

	/// <summary>Presses the item, drags it to the screen point of the monster's head over 10 frames
	/// and lets it go (what the UI camera sends the pressed item).</summary>
	protected static void DragItemToHead(GameObject item)
	{
		Vector2 by = ScreenOf(GameObject.Find("Bn_Head").transform.position) - (Vector2)GUI_Control.nGuiCam.WorldToScreenPoint(item.transform.position);
		item.SendMessage("OnPress", true);
		Engine.Frame();
		for (int i = 0; i < 10; i++)
		{
			item.SendMessage("OnDrag", by * 0.1f);
			Engine.Frame();
		}
		item.SendMessage("OnPress", false);
		Engine.RunSeconds(1f);
	}

	/// <summary>Runs frames until done, for the given game seconds at most.</summary>
	protected static void Until(Func<bool> done, float seconds = 10f)
	{
		for (int frames = 0; frames < seconds * 30 && !done(); frames++)
			Engine.Frame();
	}

	protected static GUI_Control Gui { get { return GameObject.Find("UI Root").GetComponent<GUI_Control>(); } }

	/// <summary>A menu container of UI Root, and the object at the path in one.</summary>
	protected static GameObject Menu(Containers c) { return Gui.menuContainers[(int)c]; }

	protected static GameObject At(Containers c, string path) { return Menu(c).transform.Find(path).gameObject; }

	/// <summary>A click on the button, then the given seconds for the menus to switch.</summary>
	protected static void Click(GameObject button, float seconds = 1f)
	{
		button.SendMessage("OnClick");
		Engine.RunSeconds(seconds);
	}

	protected static void Click(Containers c, string path) { Click(At(c, path)); }

	protected static float Alpha(GameObject widget) { return widget.GetComponent<UIWidget>().alpha; }

	/// <summary>The back key, then a second for the menus to switch.</summary>
	protected static void Escape()
	{
		Input.PressKey(KeyCode.Escape);
		Engine.RunSeconds(1f);
	}

	/// <summary>Where a world point shows on the screen of the main camera (or the given one).</summary>
	protected static Vector2 ScreenOf(Vector3 world, Camera cam = null)
	{
		return (cam ?? Camera.main).WorldToScreenPoint(world);
	}

	static Vector2 lastTouch;

	/// <summary>One finger for the given frames at a screen point, in the given phase.</summary>
	protected static void Touch(Vector2 at, TouchPhase phase, int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Input.SetTouches(new Touch { position = at, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : at - lastTouch, phase = phase, tapCount = 1 });
			lastTouch = at;
			Engine.Frame();
		}
	}

	protected static void Tap(Vector2 at)
	{
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
	}

	/// <summary>Presses at the point and moves the finger on by step each frame, steps times; the
	/// finger stays down.</summary>
	protected static void Press(Vector2 at, Vector2 step, int steps = 10)
	{
		Touch(at, TouchPhase.Began);
		for (int i = 1; i <= steps; i++)
			Touch(at + step * i, TouchPhase.Moved);
	}

	/// <summary>Presses at from, moves to to in steps frames, and lifts the finger there.</summary>
	protected static void Drag(Vector2 from, Vector2 to, int steps = 10)
	{
		Touch(from, TouchPhase.Began);
		for (int i = 1; i <= steps; i++)
			Touch(from + (to - from) * ((float)i / steps), TouchPhase.Moved);
		Touch(to, TouchPhase.Ended);
	}
}
