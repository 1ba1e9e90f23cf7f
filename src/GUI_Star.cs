/*
 * Drives one star of a results-style display and the bug icons drawn beneath it. When starNo is
 * above zero, DefineVars fills the star, tween, glow and particle fields by finding named
 * children, and OnEnable uses them to put the star back in its unlit grey state. StarGained later
 * lights the star and makes its bugs fully opaque. SetAwardedBugsGraphics lays out the bugs that
 * Statics lists for this star. SetCaughtBugsGraphics spawns invisible bugs for what was caught in
 * the playthrough and passes them to AwardBugs, which records myAwardedBugs in UberManager;
 * DeleteMyBugs destroys whatever that list holds.
 */
using UnityEngine;
using System.Collections.Generic; 

public class GUI_Star : MonoBehaviour 
{	
	/// <summary>
	/// Picks which Statics.bugsStar_N list SetAwardedBugsGraphics uses, for values 1 to 5; at zero
	/// or below, Start and OnEnable skip the child lookup and the reset.
	/// </summary>
	public int starNo;
	
	public GameObject myStar;
	public UIPlayTween myStarTween;
	public GameObject myGlow;
	public ParticleSystem myParticle;
	
	/// <summary>
	/// Local y of the first bug row; each further row sits bugsOffset lower.
	/// </summary>
	public float bugStartVert=-49.55f;
	/// <summary>
	/// Spacing in local units between bug columns and between rows.
	/// </summary>
	public float bugsOffset=19.5f;
	private bool varsDefined;
	
	/// <summary>
	/// Bugs created by the last SetAwardedBugsGraphics or SetCaughtBugsGraphics call; StarGained,
	/// AwardBugs and DeleteMyBugs all work on this list.
	/// </summary>
	public List<GameObject> myAwardedBugs;
	
	public virtual void  Start (){
		if(starNo>0)
			DefineVars();
			
	}
	
	public virtual void OnEnable (){
		if(starNo>0)
		{
			// OnEnable can run before Start, so the lookup is done here as well before the fields
			// are used.
			DefineVars();
			(myStar.GetComponent(typeof(UIWidget))as UIWidget).color=new Color(0.5f,0.5f,0.5f,0.5f);
			(myStar.GetComponent(typeof(TweenScale))as Behaviour).enabled=false;
			(myStar.GetComponent(typeof(TweenAlpha))as Behaviour).enabled=false;
			myStar.transform.localScale=Vector3.one;
			myStarTween.enabled=false;
			myParticle.gameObject.SetActive(false);
			myGlow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Finds children named Sprt_Star, ScoreGlow and StarParticle under this transform; if one is
	/// missing, Find returns null and the .gameObject access throws.
	/// </summary>
	public virtual void  DefineVars (){
		if(!varsDefined)
		{
			myStar=transform.Find("Sprt_Star").gameObject;
			myStarTween=myStar.GetComponent(typeof(UIPlayTween))as UIPlayTween;
			myGlow=transform.Find("ScoreGlow").gameObject;
			myParticle=transform.Find("StarParticle").gameObject.GetComponent(typeof(ParticleSystem))as ParticleSystem;
		}
	}
	
	public virtual void  StarGained (){
		(myStar.GetComponent(typeof(UIWidget))as UIWidget).color=new Color(1,1,1,0.5f);
		myStarTween.enabled=true;
		myStarTween.Play(true);
		myGlow.SetActive(true);
	
		// Stopping, activating and then playing restarts the burst from its beginning even if it
		// was still running.
		myParticle.Stop();
		myParticle.gameObject.SetActive(true);
		myParticle.Play();
		
		// The bugs were left at 0.6, or at 0 for caught bugs; gaining the star raises them all to
		// 1.0.
		foreach(GameObject myBug in myAwardedBugs)
		{
			(myBug.GetComponent(typeof(Bug))as Bug).Transparent(1.0f);
		}
	}
	
	public virtual void  SetAwardedBugsGraphics (){
		myAwardedBugs.Clear();
		GameObject bugGo=null;
		Bug bugScript=null;
		int lineNo=1;
		float xHor=-bugsOffset;
		List<BugSpecies> bugsToAward=null;
		// Only starNo 1 to 5 picks a list; any other value leaves bugsToAward null, so the Count
		// read below relies on one of these matching.
		if(starNo==1)
			bugsToAward=Statics.bugsStar_1;
		if(starNo==2)
			bugsToAward=Statics.bugsStar_2;
		if(starNo==3)
			bugsToAward=Statics.bugsStar_3;	
		if(starNo==4)
			bugsToAward=Statics.bugsStar_4;	
		if(starNo==5)
			bugsToAward=Statics.bugsStar_5;	
		
		// Splits the list into full rows of three plus a remainder of 0 to 2: with 7 bugs,
		// baseBugs is 6 and waifBugs is 1.
		int baseBugs=(int)(Mathf.Floor((bugsToAward.Count/3))*3);
		int waifBugs=bugsToAward.Count-baseBugs;
		for(int i=1;i<=baseBugs;i++)
		{
			bugGo=BugsManager.CreateBug(transform.position,bugsToAward[i-1],true);
			UberManager.SetLayerRecursively(bugGo, (int)Layers.GuiBugs);
			bugGo.transform.parent=transform;
			if(bugsToAward.Count>1)
			{
				bugGo.transform.localScale=Vector3.one*16;
				
				Vector3 bugPos=bugGo.transform.localPosition;
				bugPos.x=xHor;
				bugGo.transform.localPosition=bugPos;
				
				// With the defaults, row 1 is at -49.55 and row 2 at -49.55 - 19.5 = -69.05;
				// columns run -19.5, 0, 19.5.
				float height=bugStartVert-bugsOffset*(lineNo-1);
				bugPos=bugGo.transform.localPosition;
				bugPos.y=height;
				bugGo.transform.localPosition=bugPos;
				
				xHor=xHor+bugsOffset;
			}
			else
			{
				bugGo.transform.localScale=Vector3.one*32;
				
				int no2=0;
				Vector3 bugPos=bugGo.transform.localPosition;
				bugPos.x=no2;
				bugGo.transform.localPosition=bugPos;
			
				float height1=bugStartVert-bugsOffset*2;
				bugPos=bugGo.transform.localPosition;
				bugPos.y=height1;
				bugGo.transform.localPosition=bugPos;
			}
			
			// Integer division ends a row after every third bug: i=3 with lineNo 1 gives 3, i=6
			// with lineNo 2 gives 3, while i=4 or 5 give 2. After a full row, x returns to the
			// left column.
			if(i/lineNo==3)
			{
				lineNo=lineNo+1;
				xHor=-bugsOffset;
			}
			
			bugScript=bugGo.GetComponent(typeof(Bug))as Bug;
			//Bugs
			bugScript.WingsVisible(false);
			bugScript.SetParticles(0.2f);
			bugScript.SetAsGuiBug();
			bugScript.Requeue(5000);
			bugScript.Transparent(0.6f);
			
			myAwardedBugs.Add(bugGo);
		}
		// The remainder goes on the next row, which lineNo already points at, and is centred: one
		// bug at x 0, or two at -9.75 and 9.75 with the default offset.
		if(waifBugs>0)
		{
			if(waifBugs==1)
				xHor=0;
			else
				xHor=-bugsOffset/2;
			for(int j=baseBugs+1;j<=baseBugs+waifBugs;j++)
			{
				bugGo=BugsManager.CreateBug(transform.position,bugsToAward[j-1],true);
				UberManager.SetLayerRecursively(bugGo, (int)Layers.GuiBugs);
				bugGo.transform.parent=transform;
				if(bugsToAward.Count>1)
				{
					bugGo.transform.localScale=Vector3.one*16;
					
					Vector3 bugPos=bugGo.transform.localPosition;
					bugPos.x=xHor;
					bugGo.transform.localPosition=bugPos;
					
					float height2=bugStartVert-bugsOffset*(lineNo-1);
					bugPos=bugGo.transform.localPosition;
					bugPos.y=height2;
					bugGo.transform.localPosition=bugPos;
					
					xHor=xHor+bugsOffset;
				}
				else
				{
					// Runs when the list holds exactly one bug, because baseBugs is then 0; that
					// bug is drawn at scale 32, half a row below bugStartVert.
					bugGo.transform.localScale=Vector3.one*32;
					
					int no2=0;
					Vector3 bugPos=bugGo.transform.localPosition;
					bugPos.x=no2;
					bugGo.transform.localPosition=bugPos;
				
					float height1=bugStartVert-bugsOffset/2;
					bugPos=bugGo.transform.localPosition;
					bugPos.y=height1;
					bugGo.transform.localPosition=bugPos;
				}
				//Special Bugs
				bugScript=bugGo.GetComponent(typeof(Bug))as Bug;
				bugScript.WingsVisible(false);
				bugScript.SetParticles(0.2f);
				bugScript.SetAsGuiBug();
				bugScript.Requeue(5000);
				bugScript.Transparent(0.6f);
				
				myAwardedBugs.Add(bugGo);
			}
		}
	}
	
	/// <summary>
	/// Places every bug in UberManager.caughtInPlaythrough at the same centred spot, fully
	/// transparent, then registers all of them through AwardBugs.
	/// </summary>
	public virtual void  SetCaughtBugsGraphics (){
		myAwardedBugs.Clear();
		GameObject bugGo=null;
		Bug bugScript=null;
		for(int i=0;i<UberManager.caughtInPlaythrough.Count;i++)
		{
			bugGo=BugsManager.CreateBug(transform.position,UberManager.caughtInPlaythrough[i],true);
			UberManager.SetLayerRecursively(bugGo, (int)Layers.GuiBugs);
			bugGo.transform.parent=transform;
			bugGo.transform.localScale=Vector3.one*32;
			
			int no2=0;
			Vector3 bugPos=bugGo.transform.localPosition;
			bugPos.x=no2;
			bugGo.transform.localPosition=bugPos;
			
			float height=bugStartVert-bugsOffset/2;
			bugPos=bugGo.transform.localPosition;
			bugPos.y=height;
			bugGo.transform.localPosition=bugPos;

			//Bugs
			bugScript=bugGo.GetComponent(typeof(Bug))as Bug;
			bugScript.WingsVisible(false);
			bugScript.SetParticles(0.2f);
			bugScript.SetAsGuiBug();
			bugScript.Requeue(5000);
			bugScript.Transparent(0);
			
			myAwardedBugs.Add(bugGo);
		}
		AwardBugs();
	}
	
	/// <summary>
	/// Appends each bug object and its species to UberManager's award lists and adds the species to
	/// its totals; calling this twice on the same list records the bugs twice.
	/// </summary>
	public virtual void  AwardBugs (){
		for(int i=0;i<myAwardedBugs.Count;i++)
		{
			BugSpecies speciesDef = (myAwardedBugs[i].GetComponent(typeof(Bug))as Bug).mySpeciesDef;
			
			UberManager.awardedBugsGos.Add(myAwardedBugs[i]);
			UberManager.awardedSpecies.Add(speciesDef);
			UberManager.AddToTotalBugs(speciesDef);
		}
	}
	
	/// <summary>
	/// Nulls each slot before destroying its object, then empties the list so the next fill starts
	/// fresh.
	/// </summary>
	public virtual void  DeleteMyBugs (){
		for(int i=0;i<myAwardedBugs.Count;i++)
		{
			GameObject bug = myAwardedBugs[i];
			myAwardedBugs[i]=null;
			Destroy(bug);
		}
		myAwardedBugs.Clear();
	}
}
