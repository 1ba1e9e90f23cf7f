/*
 * Spells the localized "Clear" text one character per label object, centred on x = 0. The first
 * character reuses characterGo, and each later one is a clone added under this object. Characters
 * alternate between two scale-tween delays.
 */
using UnityEngine;

[System.Serializable]
public class GUI_ClearLabel : MonoBehaviour {
	
	public GameObject         characterGo;
	public float              spacing;
	public float              chineseSpacing;
	public string   	      clearLocalized;
	
	public void Start () {
		SetLocalizedChars();
	}
	
	public void SetLocalizedChars () {
		// The Chinese spacing applies only when it is set above zero.
		if(UberManager.language == "Chinese" && chineseSpacing > 0) {
			spacing = chineseSpacing;
		} 
		clearLocalized = GUI_LabelReader.labels[(int)LabelText.Clear];
		int t          = clearLocalized.Length;
		float initialX = (float) ((t*1.0f)/2);
		int   part1    = Mathf.FloorToInt(initialX);
		float x        = 0;
		// Example: a 5-letter word gives t = 5, part1 = 2, start x = -2 spacing.
		if(t % 2 == 0) {
			// Even example: t = 4 gives part1 = 2 and x = -1.5 spacing, so the characters sit at
			// -1.5, -0.5, 0.5 and 1.5 spacing.
			x = -(spacing/2 + (part1 - 1) * spacing);
		}
		else {
			x = -(part1 * spacing);
		}
		UITweener tScale = null;
		for (int i = 0; i < t ; i++) {
			if(i==0) {
				characterGo.transform.localPosition = new Vector3(x, characterGo.transform.localPosition.y, characterGo.transform.localPosition.z);
				((UILabel)characterGo.GetComponent(typeof(UILabel))).text = clearLocalized[i].ToString();
				tScale = ((TweenScale)characterGo.GetComponent(typeof(TweenScale)));
				// Even indices pop in immediately and odd ones after 0.25 s, which gives the
				// staggered effect.
				if(i%2==0) 
					tScale.delay = 0;
				else
					tScale.delay = 0.25f;
				x += spacing;
				// Shrinks the gap before the last character by a third of spacing.
				if(i == t-2) 
					x -= spacing/3;
			}
			else {
				//Duplicate
				GameObject goNew = NGUITools.AddChild(gameObject, characterGo);
				// Clones keep the template's y and z, and only x advances.
				goNew.transform.localPosition = new Vector3(x, goNew.transform.localPosition.y, goNew.transform.localPosition.z);
				((UILabel)goNew.GetComponent(typeof(UILabel))).text = clearLocalized[i].ToString();
				tScale = ((TweenScale)goNew.GetComponent(typeof(TweenScale)));
				if(i%2==0) 
					tScale.delay = 0;
				else
					tScale.delay = 0.25f;
				x += spacing;
				if(i == t-2) 
					x -= spacing/3;
			}
		}
	}

}
