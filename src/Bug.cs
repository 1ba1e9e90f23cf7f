/*
 * Runs one bug or bomb piece on the grid. MakeSpecies stores the species definition and grid
 * coordinates, then picks the wing material, the base sprite and the tag that DoEffects and the
 * bomb methods later check. The sprite row chosen by specieType is reused by the eye and look
 * methods: frame 0 is rest, 1 is closed, 2 is looking positive, 3 is open and 4 is looking
 * negative. SetParticles and SetIceParticles create the particle instances that Fly, Hunted, Fade,
 * Unpack and Freeze play and detach. The flags collected, connectActivated, packaged and frozen
 * decide what the idle coroutines, visibility and hit effects do.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bug : MonoBehaviour {

	public bool isVisible;
	
	public bool caught;
	
	public bool collected;
	
	public bool packaged;
	
	public bool frozen;
	
	public string hiddenAt;
	
	public GameObject bugBody;
	
	public GameObject bugPackage;
	
	public GameObject[] wings;
	
	public GameObject iceCube;
	
	public GameObject bugsConnection;
	
	public Material[] bugMtls;
	
	public AnimationClip flyingAnim;
	
	public float flyingAnimSpeed = 1;
	
	public BugSpecies mySpeciesDef;
	
	public ParticleSystem myFlyingParticle; 
	
	public ParticleSystem myHitParticle;
	
	public ParticleSystem myIceParticle;
	
	public ParticleSystem myUnpackParticle;
	
	public GameObject flyingPtSmall; 
	
	public GameObject flyingPtMedium;
	
	public GameObject flyingPtLarge;
	
	public GameObject hitPtSmall; 
	
	public GameObject hitPtMedium;
	
	public GameObject hitPtLarge; 
	
	public GameObject icePtSmall; 
	
	public GameObject icePtMedium; 
	
	public GameObject icePtLarge; 
	
	public GameObject unpackPtSmall; 
	
	public GameObject unpackPtMedium; 
	
	public GameObject unpackPtLarge; 
	
	public GameObject glow;
	
	public bool connectActivated;
	
	public Vector2 myPlaceInGrid;
	
	public Transform myTransformer;
	
	private bool guiBug;
	
	public Vector3 sightModifier = Vector3.zero;
	
	private bool stopLooking;
	
	private bool bhvStarted;
	
	public int smallBombRadius;
	
	public int bigBombRadius;
	
	public int colorBombColor;
	
	public int bombRadius;
	
	private SpriteRenderer bugSprite;
	
	GUI_BugExtraEffects bugExtraEffects;
	
	private float myScale;

	/// <summary>
	/// Sets up every species-dependent field from the definition. The steps that follow index
	/// sprites with specieType-1, so a type of 0 would give index -1.
	/// </summary>
	public virtual void MakeSpecies (BugSpecies speciesDef){
		mySpeciesDef=speciesDef;

		if (mySpeciesDef.specieType==0){
			mySpeciesDef.specieType=1;
			Debug.LogError("Type = 0!!");
		}

		
		// Row goes to x and column to y.
		myPlaceInGrid.x=speciesDef.row;
		myPlaceInGrid.y=speciesDef.column;
		
		
		
		foreach(GameObject wing in wings){
			// Clamp keeps the material index inside bugMtls. For example, type 14 with six
			// materials uses index 5. Wings stay hidden until Fly turns them on.
			wing.renderer.material=bugMtls[Mathf.Clamp(speciesDef.specieType,0,bugMtls.Length-1)];
			wing.SetActive(false);
			}
		
		bugBody.SetActive(true);
		
		bugSprite=bugBody.GetComponent("SpriteRenderer") as SpriteRenderer;
		bugSprite.sprite=MySpriteManager.bugSprites[speciesDef.specieType-1][0];
		
		// Types 10 to 14 all get the ColorBomb tag and differ only by colorBombColor 1 to 5. Type
		// 9 sets no bombRadius. A type above 14 keeps whatever tag it already had and gets no
		// bugExtraEffects.
		if (speciesDef.specieType==1)
			gameObject.tag="OrangeBug";
		 else if(speciesDef.specieType==2)
			gameObject.tag="PurpleBug";
		 else if(speciesDef.specieType==3)
			gameObject.tag="BlueBug";
		 else if(speciesDef.specieType==4)
			gameObject.tag="RedBug";
		else if(speciesDef.specieType==5)
			gameObject.tag="GreenBug";
		else if(speciesDef.specieType==6)
			gameObject.tag="JokerBug";
		else if(speciesDef.specieType==7)
		{
			gameObject.tag="Bomb";
			bombRadius=smallBombRadius;
			// bugExtraEffects is looked up only for bomb types, and DoEffects uses it only when
			// the tag is Bomb, BigBomb or LineBomb.
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
		}
		else if (speciesDef.specieType==8)
		{
			gameObject.tag="BigBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			bombRadius=bigBombRadius;
		}
		else if (speciesDef.specieType==9)
		{
			gameObject.tag="LineBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
		}
		else if (speciesDef.specieType==10)
		{
			gameObject.tag="ColorBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			colorBombColor=1;
		}
		else if (speciesDef.specieType==11)
		{
			gameObject.tag="ColorBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			colorBombColor=2;
		}
		else if (speciesDef.specieType==12)
		{
			gameObject.tag="ColorBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			colorBombColor=3;
		}
		else if (speciesDef.specieType==13)
		{
			gameObject.tag="ColorBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			colorBombColor=4;
		}
		else if (speciesDef.specieType==14)
		{
			gameObject.tag="ColorBomb";
			bugExtraEffects=GameObject.Find("BugExtraEffects").GetComponent("GUI_BugExtraEffects") as GUI_BugExtraEffects;
			colorBombColor=5;
		}
		
		
	}//END OF MakeSpecies f(x)
	
	public virtual void Requeue (int toQueue){
		
		
		
	}//END OF Requeue f(x)
	/// <summary>
	/// Frame 3 of this species' sprite row.
	/// </summary>
	public virtual void OpenEyes (){
		
		bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][3];
		
	}//END OF OpenEyes f(x)
	
	public virtual void CloseEyes (){
		
		bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][1];
		
	}//END OF CloseEyes f(x)
	
	public virtual void RestoreEyes (){
		
		bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][0];
		
	}//END OF RestoreEyes f(x)
	
	/// <summary>
	/// Resets the tint to white as well as setting alpha, so it also clears the red applied by
	/// Scheduled.
	/// </summary>
	public virtual void Transparent (float alphaTo){
	
		bugSprite.color=new Color(1,1,1,alphaTo);
	
	}//END OF Transparent f(x)
	
	public virtual void SetSpriteDepth (int depthTo){
		
		bugSprite.sortingOrder=depthTo;
		
	}//END OF SetSpriteDepth f(x)
	
	/// <summary>
	/// Stops this object's looping wing sound and its flying particles. A frozen bug hides its ice
	/// cube and bursts the ice particle instead of the hit particle. The particle is unparented so
	/// it keeps playing in place when the bug is moved or disabled. SendMessage with default
	/// options logs an error if nothing on that object has CheckIfAlive.
	/// </summary>
	public virtual void Hunted (){
		
		SoundManager.StopSFXObject(gameObject);
		
		myFlyingParticle.Stop(); 
		
		if (!frozen){
			myHitParticle.transform.parent=null;
			myHitParticle.Play();
		
			myHitParticle.gameObject.SendMessage("CheckIfAlive");
		}else{
			iceCube.SetActive(false);
		
			myIceParticle.transform.parent=null;
		
			myIceParticle.Play();
			
		
			myIceParticle.gameObject.SendMessage("CheckIfAlive");
		}
	}//END OF Hunted f(x)
	
	/// <summary>
	/// The wing sound is registered on this gameObject, which is what lets Hunted stop it with
	/// StopSFXObject. The clip speed is set before Play so the first frame already runs at
	/// flyingAnimSpeed.
	/// </summary>
	public virtual void Fly (){
		GlowVisible(true);
		myFlyingParticle.Play(); 
		
		SoundManager.PlaySFX(gameObject,SoundManager.Load("039137871-wing-flapping-01"),true,0.4f,0.9f);
		
		foreach (GameObject wing in wings){
			wing.SetActive(true);
			}
		animation[flyingAnim.name].speed=flyingAnimSpeed;
		animation.Play(flyingAnim.name);
	}//END OF Fly f(x)
	
	/// <summary>
	/// Unlike Hunted, this leaves the flying particles running and does not check frozen.
	/// </summary>
	public virtual void AwardedBugParticles (){
		
		myHitParticle.transform.parent=null;
		myHitParticle.Play();
		
		myHitParticle.gameObject.SendMessage("CheckIfAlive");
		
		myFlyingParticle.Play();
		
	}//END OF AwardedBugParticles f(x)
	
	public virtual void WingsVisible (bool visible){
	
		foreach (GameObject wing in wings){
			wing.SetActive(visible);
			}
		
	}//END OF WingsVisible f(x)
	
	/// <summary>
	/// Starting LookModifyTo(0) interrupts any look coroutine in progress and returns the gaze to
	/// rest.
	/// </summary>
	public virtual void ConnectActivate (bool activated, GameObject relevantBug, float direction)
	{
		connectActivated=activated;
		
		GlowVisible(activated);
		
		StartCoroutine(LookModifyTo(0));
		
		if (activated){

			var spitch = Random.Range(0.85f,1.1f);
			
			// The integer Random.Range excludes its upper bound, so this picks clip 1 or 2.
			var rndm= Random.Range(1,3);
			
			SoundManager.PlaySFX(SoundManager.Load("small-cartoon-whimp_"+rndm),0.3f,spitch);
			
			OpenEyes();
		}else{
			RestoreEyes();
		}
		
		if (relevantBug){
			
			// The connection object belongs to relevantBug, not to this bug. Its z rotation is set
			// to direction, and its x scale is 0.24 when shown or 0.01 just before it is hidden.
			var myCopyObj=(relevantBug.GetComponent("Bug") as Bug).bugsConnection;
			
			if (activated){
				myCopyObj.SetActive(true);
				
				var im=direction; 
				var iTemp=myCopyObj.transform.localEulerAngles;
				iTemp.z=im; 
				myCopyObj.transform.localEulerAngles=iTemp;
				
				
				var sm=0.24f;
				var sTemp=myCopyObj.transform.localScale;
				sTemp.x=sm;
				myCopyObj.transform.localScale=sTemp;
				

			}else{
				var m=direction;
				var Temp=myCopyObj.transform.localEulerAngles;
				Temp.z=m; 
				myCopyObj.transform.localEulerAngles=Temp;
				
				
				var sn=0.01f;
				var sssTemp=myCopyObj.transform.localScale;
				sssTemp.x=sn;
				myCopyObj.transform.localScale=sssTemp;
				
				
				myCopyObj.SetActive(false);
			}
		}
	}//END OF ConnectActivate f(x)
	
	/// <summary>
	/// Same state, sound and eye changes as the overload above, without touching any connection
	/// object.
	/// </summary>
	public virtual void ConnectActivate (bool activated) {
		
		connectActivated=activated;
		
		GlowVisible(activated);
		
		StartCoroutine(LookModifyTo(0));
		
		if (activated){
			
			var spitch = Random.Range(0.85f,1.1f);
			
			var rndm= Random.Range(1,3);
			
			SoundManager.PlaySFX(SoundManager.Load("small-cartoon-whimp_"+rndm),0.3f,spitch);
			
			OpenEyes();
		}else{
			RestoreEyes();
		}
	}//END OF ConnectActivate f(x)
	
	public virtual void GlowVisible (bool visible){
		
		glow.SetActive(visible);
		
	}//END OF GlowVisible f(x)
	
	/// <summary>
	/// myUnpackParticle is created by SetParticles only when packaged was true at that time. While
	/// Statics.freeze is on, every animation state on the grandparent is slowed by
	/// freezeSlowdownFactor, and then the bug is frozen.
	/// </summary>
	public virtual void Unpack (){
		
		myUnpackParticle.transform.parent=null;
		myUnpackParticle.Play();
		
		myUnpackParticle.gameObject.SendMessage("CheckIfAlive");
		
		Visibility(true);
		
		if (Statics.freeze){
			var a = transform.parent.parent.animation;
			foreach (AnimationState myState in a){
				myState.speed*=Statics.freezeSlowdownFactor;
				}
			Freeze(true);
		}
	}//END OF Unpack f(x)
	
	/// <summary>
	/// When packaged is set, the body is always hidden and only the package follows visible.
	/// Otherwise the package, if any, is hidden and the body follows visible.
	/// </summary>
	public virtual void Visibility (bool visible){
		
		isVisible=visible;
		if (!packaged){
			if (bugPackage) bugPackage.SetActive(false);
		
			bugBody.SetActive(visible);
		}else{
			bugBody.SetActive(false);
			bugPackage.SetActive(visible);
		}
		
	}//END OF Visibility f(x)
	
	/// <summary>
	/// Direction -1 shrinks from the scale captured at the start to zero. Any other value grows
	/// from zero to that captured scale, so a bug that already has zero scale stays at zero. lerp
	/// advances speed units per real-time second; for example, speed 2 finishes in about 0.5 s.
	/// Statics.stopWhiles ends the loop early and leaves the scale partway.
	/// </summary>
	public virtual IEnumerator Fade (int direction ,float speed ,bool playHitParticle)
{
		if (playHitParticle){
			myHitParticle.transform.parent=null;
		myHitParticle.Play();
		
		myHitParticle.gameObject.SendMessage("CheckIfAlive");
		}
		
		Vector3 initialScale= transform.localScale;

		float lerp=0;
		if (direction==-1)
		{
			while (lerp<1&&!Statics.stopWhiles)
			{
				lerp+=RealTime.deltaTime*speed;
				lerp=Mathf.Clamp(lerp,0,1);
				transform.localScale=Vector3.Lerp(initialScale,Vector3.zero,lerp);
				yield return null;
			}
		}
		else
		{
			while (lerp<1&&!Statics.stopWhiles)
			{
				lerp+=RealTime.deltaTime*speed;
				lerp=Mathf.Clamp(lerp,0,1);
				transform.localScale=Vector3.Lerp(Vector3.zero,initialScale,lerp);
				yield return null;
			}
		}
}//END OF Fade f(x)
	
	
	
		
	/// <summary>
	/// Only the Bomb, BigBomb and LineBomb tags produce an explosion and firecracker sound, each at
	/// a random pitch. ColorBomb and plain bugs do nothing here.
	/// </summary>
	public virtual void DoEffects ()
{
		var spitch = Random.Range(0.85f,1.15f);
		
		if (gameObject.tag=="Bomb")
		{
			bugExtraEffects.SmallBombExplode(transform.position);
			
			SoundManager.PlaySFX(SoundManager.Load("Firecracker_01"),1,spitch);
		}
		 else if (gameObject.tag=="BigBomb"){
			 
			 bugExtraEffects.BigBombExplode(transform.position);
			 
			 SoundManager.PlaySFX(SoundManager.Load("Firecracker_01"),1,spitch);
		}
		else if (gameObject.tag=="LineBomb"){
			
			bugExtraEffects.LineBombExplode(transform.position);
			
			SoundManager.PlaySFX(SoundManager.Load("Firecracker_01"),1,spitch);
		}
	}//END OF DoEffects f(x)
	
	/// <summary>
	/// Clears the connection and glow first, then passes bombRadius to GUI_Control. MakeSpecies set
	/// bombRadius to smallBombRadius or bigBombRadius.
	/// </summary>
	public virtual void BombExplode (){
		
		connectActivated=false;
		GlowVisible(false);
		
		(GameObject.Find("UI Root").GetComponent(typeof(GUI_Control)) as GUI_Control).StorageBombExplode(gameObject,bombRadius);

		
	}//END OF BombExplode f(x)
	
	public virtual void LineBombExplode (){
		
		connectActivated=false;
		GlowVisible(false);
		
		(GameObject.Find("UI Root").GetComponent(typeof(GUI_Control)) as GUI_Control).StorageLineBombExplode(gameObject);
		
	}//END OF LineBombExplode f(x)
	
	public virtual void ColorBombExplode (){
		
		connectActivated=false;
		GlowVisible(false);
		
		(GameObject.Find("UI Root").GetComponent(typeof(GUI_Control)) as GUI_Control).ColorBombExplode(gameObject);
		
	}//END OF ColorBombExplode f(x)

	public virtual void GuiIndicatorBug (bool isIndicator){
		
	}//END OF GuiIndicatorBug f(x)

	public virtual void SetAsGameBug (){
		
		guiBug=false; 
		
	}//END OF SetAsGameBug f(x)

	/// <summary>
	/// Turns to face the GUI camera's z position at its own x and y. Setting guiBug also stops
	/// LateUpdate from re-aiming it.
	/// </summary>
	public virtual void SetAsGuiBug (){
		
		guiBug=true;
		
		transform.LookAt(new Vector3(
		transform.position.x,
		transform.position.y,
		GUI_Control.nGuiCam.transform.position.z
		),transform.up);
		
	}//END OF SetAsGuiBug f(x)

	public virtual void LateUpdate (){
	
		// LateUpdate runs after every Update, so this facing is applied after the frame's
		// movement.
		if (!guiBug&&UberManager.bugsLookAt) transform.LookAt(UberManager.bugsLookAt.position,transform.up);
		
	}//END OF LateUpdate f(x)

	/// <summary>
	/// bhvStarted stops two look routines from overlapping. Before each step the flags are checked
	/// again, so a bug collected or connected mid-way skips the rest. A positive target selects
	/// frame 2, then 0 returns it to rest.
	/// </summary>
	public virtual IEnumerator LookLeft (){
		
		if (!bhvStarted){
		
		bhvStarted=true;
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(Random.Range(0.5f,1f)));
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(0));
		
		bhvStarted=false;
		
	}
		
	}//END OF LookLeft f(x)

	/// <summary>
	/// A negative target selects frame 4 before returning to rest.
	/// </summary>
	public virtual IEnumerator LookRight (){
		
		if (!bhvStarted){
		
		bhvStarted=true;
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(Random.Range(-1f,-0.5f)));
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(0));
		
		bhvStarted=false;
		
	}
		
	}//END OF LookRight f(x)

	/// <summary>
	/// Looks negative, then positive, then back to rest, with the same guard and per-step checks as
	/// LookLeft.
	/// </summary>
	public virtual IEnumerator LookLeftRight (){
		
		if (!bhvStarted){
		
		bhvStarted=true;
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(Random.Range(-1f,-0.5f)));
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(Random.Range(0.5f,1f)));
		
		if (!collected&&!connectActivated&&gameObject&&gameObject.activeInHierarchy) yield return StartCoroutine(LookModifyTo(0));
		
		bhvStarted=false;
		
	}
		
	}//END OF LookLeftRight f(x)

	/// <summary>
	/// Closes the eyes for 0.1 to 0.3 s. The flags are checked again after the wait, so a connect
	/// during the blink keeps its open-eyed frame.
	/// </summary>
	public virtual IEnumerator Blink (){
		
		if (!collected&&this.gameObject!=null&&this.gameObject.activeInHierarchy){
		
		if (!collected&&!connectActivated) CloseEyes();
		
		if (!collected&&!connectActivated) yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
		
		if (!collected&&!connectActivated) RestoreEyes();
		
	}
	}//END OF Blink f(x)

	/// <summary>
	/// Setting stopLooking and yielding one frame makes any LookModifyTo instance already in its
	/// loop exit before this one starts. lerp only measures the wait: at a random speed of 0.6 to
	/// 1.6, the wait lasts about 1.67 to 0.63 s. An interrupted instance still applies its own
	/// frame after leaving the loop.
	/// </summary>
	public virtual IEnumerator LookModifyTo (float lookTo){
		
		stopLooking=true;
		yield return null;
		stopLooking=false;
		
		var speed=UnityEngine.Random.Range(0.6f,1.6f);
		
		float lerp=0;
		
		while (!collected&&!(lerp>=1)&&!stopLooking&&gameObject&&gameObject.activeInHierarchy){
		
		lerp+=RealTime.deltaTime*speed;
		
		yield return null;
		
	}
	
		// Only the sign of lookTo matters. Zero also resets sightModifier, while the other cases
		// leave it unchanged.
		if (!collected&&!connectActivated){
		if (lookTo==0){
			sightModifier=Vector3.zero;

			bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][0];
		}else if (lookTo<0){
			bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][4];
		}else if (lookTo>0){
			bugSprite.sprite=MySpriteManager.bugSprites[mySpeciesDef.specieType-1][2];
		}
	}
		
	}//END OF LookModifyTo f(x)

	/// <summary>
	/// The red tint lasts until Transparent sets the color again.
	/// </summary>
	public virtual void Scheduled (){
		
		bugSprite.color=Color.red;
		OpenEyes();
		
		}//END OF Scheduled f(x)

	/// <summary>
	/// Indicator sprite 0 is used when caught, 1 otherwise. The parameter hides the caught field,
	/// which is not changed.
	/// </summary>
	public virtual void Iconize (bool caught){
		
		if (caught)
			bugSprite.sprite=MySpriteManager.indicatorSprites[0];
		else
			bugSprite.sprite=MySpriteManager.indicatorSprites[1];
		
		foreach (GameObject wing in wings){
			wing.SetActive(false);
			}
		
		}//END OF Iconize f(x)

	/// <summary>
	/// Scale above 0.6 uses the large prefabs, below 0.3 the small ones, and anything else the
	/// medium ones. For example, 0.6 exactly gives medium. Each instance is parented 0.5 units
	/// toward negative z from the bug. The scale is stored for SetIceParticles.
	/// </summary>
	public virtual void SetParticles (float scale){
		
		myScale=scale;
		
		GameObject flyingPt=null;
		GameObject hitPt=null;
		GameObject unpackPt=null;
		
		if (scale>0.6f){
			flyingPt=Instantiate(flyingPtLarge,transform.position,Quaternion.identity) as GameObject;
			hitPt=Instantiate(hitPtLarge,transform.position,Quaternion.identity) as GameObject;
			if (packaged) unpackPt=Instantiate(unpackPtLarge,transform.position,Quaternion.identity) as GameObject;
			
		}else if (scale<0.3f){
			flyingPt=Instantiate(flyingPtSmall,transform.position,Quaternion.identity) as GameObject;
			hitPt=Instantiate(hitPtSmall,transform.position,Quaternion.identity) as GameObject;
			if (packaged) unpackPt=Instantiate(unpackPtSmall,transform.position,Quaternion.identity) as GameObject;
			
		}else{
			flyingPt=Instantiate(flyingPtMedium,transform.position,Quaternion.identity) as GameObject;
			hitPt=Instantiate(hitPtMedium,transform.position,Quaternion.identity) as GameObject;
			if (packaged) unpackPt=Instantiate(unpackPtMedium,transform.position,Quaternion.identity) as GameObject;
			
		}
		
		flyingPt.transform.parent=transform;
		flyingPt.transform.localPosition=new Vector3(0,0,-0.5f);
		
		hitPt.transform.parent=transform;
		hitPt.transform.localPosition=new Vector3(0,0,-0.5f);
		
		if (packaged)
		{
			unpackPt.transform.parent=transform;
			unpackPt.transform.localPosition=new Vector3(0,0,-0.5f);
			myUnpackParticle=unpackPt.GetComponent("ParticleSystem") as ParticleSystem;
		}
		
		
		myFlyingParticle=flyingPt.GetComponent("ParticleSystem") as ParticleSystem;
		myHitParticle=hitPt.GetComponent("ParticleSystem") as ParticleSystem;
		

	}//END OF SetParticles f(x)

	/// <summary>
	/// Each freeze instantiates a new ice particle. Unfreezing, like Hunted on a frozen bug, plays
	/// and detaches it.
	/// </summary>
	public virtual void Freeze (bool doFreeze){
		
		if (doFreeze)
		{
			frozen=true;
			SetIceParticles(myScale);
			iceCube.SetActive(true);
		}
		else
		{
			frozen=false;
			iceCube.SetActive(false);
			
			myIceParticle.transform.parent=null;
			
			myIceParticle.Play();
			
			
			myIceParticle.gameObject.SendMessage("CheckIfAlive");
		}

	}//END OF Freeze f(x)
	
	/// <summary>
	/// Uses the same size thresholds as SetParticles, normally with the myScale stored there.
	/// </summary>
	public virtual void SetIceParticles (float scale){

		GameObject icePt=null;
		
		if (scale>0.6f)
		icePt=Instantiate(icePtLarge,transform.position,Quaternion.identity) as GameObject;
		
		else if (scale<0.3f)
		icePt=Instantiate(icePtSmall,transform.position,Quaternion.identity) as GameObject;
		
		else icePt=Instantiate(icePtMedium,transform.position,Quaternion.identity) as GameObject;
		
		icePt.transform.parent=transform;
		icePt.transform.localPosition=new Vector3(0,0,-0.5f);
		
		myIceParticle=icePt.GetComponent("ParticleSystem") as ParticleSystem;

	}//END OF SetIceParticles f(x)

	public virtual void Main (){
		
		
		
		
		
	}//END OF Main f(x)
}//END OF Bug cLaSs
