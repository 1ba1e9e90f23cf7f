using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BugSpecies
{
	public int specieType;
	/// <summary>
	/// Row 3 means the species is among the caught 16.
	/// </summary>
	public int row;  // 0 for first row, 1 for second row, 2 for third row, 3 for caught 16 images
	public int column; // -1 for not met yet, 0-6 for images
	public int caughtIndex; // -1 for when not caught 16, 0-15 for caught 16
	public bool collected; //need this so if you upgrade the vacuum you don't get free bugs
	
	public BugSpecies(int specieTypeDef, int rowDef, int columnDef, int caughtIndexDef, bool collectedDef)
	{
		this.specieType = specieTypeDef;
		this.row = rowDef;
		this.column = columnDef;
		this.caughtIndex = caughtIndexDef;
		this.collected = collectedDef;
	}	
}

[Serializable]
public class SortedBugSpecies //made for popular passed value in dictionary SortedSpecies
{
	public BugSpecies species;
	public int numberCaught;
	
	public SortedBugSpecies(BugSpecies speciesDef, int numberCaughtDef)
	{
		this.species = speciesDef;
		this.numberCaught = numberCaughtDef;
	}
}

[Serializable]
public class BugsManager : MonoBehaviour {
	
	
	public GameObject defaultBugPrefab;
	
	//===============================
	public GameObject bugPrefab;
	//===============================
	
	
	//the 16 caught
	public List<BugSpecies> inGameBugSpecies = new List<BugSpecies>();
	
	//These functions are for the player vacuum - it starts out generating this default, drawn with opaque - meaning that it has no stats at all.
	//the bug drawn later has all the stats.
	public static GameObject CreateRandomBug(Vector3 atPosition, bool defaultBug)
	{
		GameObject newBug = null;
		
		if(defaultBug)
			newBug = (GameObject)Instantiate(((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).defaultBugPrefab, atPosition, Quaternion.identity);
		else
		newBug = (GameObject)Instantiate(((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).bugPrefab, atPosition, Quaternion.identity);
		
		// Assumes the chosen prefab carries a Bug component; otherwise MakeSpecies throws on null.
		Bug newBugScript = (Bug)newBug.GetComponent(typeof(Bug));
		
		// Range with int bounds excludes the max, so the index stays within bugTypes; an empty
		// bugTypes makes the indexing throw.
		int randomType = UnityEngine.Random.Range(0, Statics.bugTypes.Count);
		
		int realType = Statics.bugTypes[randomType];
		
		// -1 in row, column and caughtIndex marks a species not yet met or caught, and collected
		// starts false.
		BugSpecies randomSpecies = new BugSpecies(realType, -1, -1, -1, false);
		
		newBugScript.MakeSpecies(randomSpecies);
		
		
		return newBug;
	}
	
	public static BugSpecies CreateRandomBugSpecies()
	{
		// The fetched Bug script is not used; the call still throws if the manager or prefab is
		// missing.
		Bug bugScript = (Bug)((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).bugPrefab.GetComponent(typeof(Bug));
		
		int randomType = Statics.bugTypes[UnityEngine.Random.Range(0, Statics.bugTypes.Count)];
		
		return new BugSpecies(randomType, -1, -1, -1, false);
	}
	
	
	
	
	
	
	/// <summary>
	/// Like CreateRandomBug but with a given species instance, which is passed on rather than
	/// rebuilt.
	/// </summary>
	public static GameObject CreateBug(Vector3 atPosition, BugSpecies speciesDef, bool defaultBug)
	{
		GameObject newBug = null;
		
		if(defaultBug)
			newBug = (GameObject)Instantiate(((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).defaultBugPrefab, atPosition, Quaternion.identity);
		else
		newBug = (GameObject)Instantiate(((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).bugPrefab, atPosition, Quaternion.identity);
		
		Bug newBugScript = (Bug)newBug.GetComponent(typeof(Bug));
		
		newBugScript.MakeSpecies(speciesDef);
		
		return newBug;
	}
	
	
	
	
	
	
	public static BugSpecies CreateBugSpecies(int createdType)
	{
		
		Bug bugScript = (Bug)((BugsManager)GameObject.Find("__UberManager").GetComponent(typeof(BugsManager))).bugPrefab.GetComponent(typeof(Bug));
		
		return new BugSpecies(createdType, -1, -1, -1, false);
	}
	
	public void Start()
	{
	}
	
	void Update()
	{
	}
	
	#region UNIVERSAL UNUT TEST SCREENSHOT COROUTINE
	    /// <summary>
	    /// Waits for end of frame so the capture sees the fully rendered frame.
	    /// </summary>
	    public IEnumerator CaptureScshotWAlpha()
	        {
	            yield return new WaitForEndOfFrame();
	            zzTransparencyCapture.CaptureAndSave();
	        }
	#endregion
	void Main() {}
}
