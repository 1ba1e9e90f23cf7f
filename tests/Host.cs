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
		.Where(v => v is ICollection && !(v is string)).Distinct().ToDictionary(v => v, v => ((ICollection)v).Cast<object>().ToArray());

	protected HostTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "playerprefs-tests.txt");
		File.Delete(PlayerPrefs.path);
		Restart();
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
}
