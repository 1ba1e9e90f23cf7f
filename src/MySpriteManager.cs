using UnityEngine;
using System;

// On the SpriteManager_HD/_SD prefabs GUI_Control.SetAtlas instantiates; Awake publishes the
// inspector arrays (trailing underscore) to the static tables.
[Serializable]
public class MySpriteManager : MonoBehaviour
{
	// Five per bug species, in species order: rest, closed eyes, look +, open eyes, look -.
	public Sprite[] bugSprites_;
	public Sprite[] indicatorSprites_;	// caught, escaped
	public Sprite[] itemSprites_;
	public static Sprite[][] bugSprites;
	public static Sprite[] indicatorSprites;
	public static Sprite[] itemSprites;
	
	public virtual void Awake()
	{
		bugSprites = new Sprite[bugSprites_.Length / 5][];
		for (int i = 0; i < bugSprites.Length; i++)
		{
			bugSprites[i] = new Sprite[5];
			Array.Copy(bugSprites_, i * 5, bugSprites[i], 0, 5);
		}
		indicatorSprites = indicatorSprites_;
		itemSprites = itemSprites_;
	}
}
