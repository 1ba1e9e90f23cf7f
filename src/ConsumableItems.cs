using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ConsumableItems : MonoBehaviour {
	
	public ConsumableItem[] consumableItems;
	/// <summary>
	/// Static list shared by all instances; each Awake fills it again with its own items.
	/// </summary>
	[NonSerialized]
	public static List<ConsumableItem> items = new List<ConsumableItem>();
	
	
	public void Awake()
	{
		items.Clear();
		foreach(ConsumableItem item in consumableItems)
			items.Add(item);
	}
	
	
	void Main() {}
}
