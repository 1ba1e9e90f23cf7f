/*
 * Lays out one GUI coin item per entry of UberManager.gainedItems, in a row centred on the
 * spawner, whenever this object is enabled. It destroys those items when the object is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_DiscoItemsSpawner : MonoBehaviour {

	public Transform spawner;
	public float offset;
	public float itemSize;
	public GameObject guiItemPrefab;
	
	private List<GameObject> gainedItemGos;
	
	public GUI_DiscoItemsSpawner(){
		offset = 0.1f;
		itemSize = 0.4f;
		gainedItemGos = new List<GameObject>();
	}

	public void OnEnable (){
		ShowGainedItems();
	}
	
	public void OnDisable (){
		DeleteGainedItems();
	}
	
	public void ShowGainedItems(){
		int gainedItemCount = UberManager.gainedItems.Count;
		// This is the distance from the centre of the first item to the centre of the last. With 3
		// items it is 2*0.4 + 2*0.1 = 1.0, so the items land at -0.5, 0 and 0.5; with no items the
		// loop never runs.
		float totalSpan = ((gainedItemCount-1)*itemSize)+((gainedItemCount-1)*offset);
		float startPos = 0-(totalSpan/2.0f);
		foreach(Vector2 item in UberManager.gainedItems){
			GameObject g = (GameObject)Instantiate(guiItemPrefab, spawner.position, Quaternion.identity);
			GUI_BugCoin bCo = (GUI_BugCoin)g.GetComponent(typeof(GUI_BugCoin));
			bCo.SetItem(item);
			g.transform.parent = spawner;
			float currentOffset = startPos;
			Vector3 localPos = g.transform.localPosition;
			localPos.x = currentOffset;
			g.transform.localPosition = localPos;
			g.transform.localScale = (Vector3.one)*0.02477f;
			startPos += (offset)+itemSize;
			((TweenScale)g.GetComponent(typeof(TweenScale))).enabled = true; 
			gainedItemGos.Add(g);
		}
	}
	
	public void DeleteGainedItems(){
		for (int i = 0; i < gainedItemGos.Count; i++){
			GameObject b = gainedItemGos[i];
			// Every tracked item is destroyed, and its slot is set to null rather than removed.
			gainedItemGos[i] = null;
			Destroy(b);
		}
	}
	
    public void Main(){}
}
