using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ConsumableItems : MonoBehaviour {
	
	public ConsumableItem[] consumableItems;
	/// <summary>
	/// Static list shared by all instances; each Awake appends again, so a second instance or
	/// reload leaves duplicates.
	/// </summary>
	[NonSerialized]
	public static List<ConsumableItem> items = new List<ConsumableItem>();
	
	
	public void Awake()
	{
		foreach(ConsumableItem item in consumableItems)
			items.Add(item);
	}
	
	
	void Main() {}
}
