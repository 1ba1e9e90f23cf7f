/*
 * Drives one slot of the storage grid, shown as a coin, a gem or an item sprite. itemTypeIndex
 * encodes which one: -1 (the default) is the coin, SetGem sets -2, and SetItem sets an index of
 * zero or above into MySpriteManager.itemSprites. Free and CheckGlow derive clickability, the
 * amount badge and the glow/star highlight from isFree, activated and the type. Clicked forwards
 * the slot to GUI_Control, and Zwinng plays the collect effect and then destroys the object.
 */
using System;

[Serializable]
public class GUI_BugCoin : UnityEngine.MonoBehaviour
{
	public UIPlayTween myCoinTween;
	public TweenScale myGlowTween;
	public UnityEngine.ParticleSystem myParticles;
	public GUI_CoinVisibility visibilator;
	public UnityEngine.GameObject myGem;
	public UnityEngine.SpriteRenderer mySpriteRenderer;
	public UnityEngine.SpriteRenderer mySpriteStar;
	public UnityEngine.GameObject myItemAmtIndicator;
	public UILabel myItemAmtNo;
	public UnityEngine.Vector2 myPlaceInGrid;
	public bool isFree;
	public bool activated;
	public int itemTypeIndex;
	public int itemAmt;
	
	public GUI_BugCoin()
	{
		this.isFree = true;
		this.itemTypeIndex = -1;
	}
	
	public virtual System.Collections.IEnumerator Zwinng()
	{
		this.myCoinTween.Play(true);
		this.myGlowTween.PlayForward();
		this.myParticles.Play();
		
		// The object is destroyed only after the particles stop, so the effect is not cut short; a
		// looping system would keep it alive.
		while (this.myParticles.isPlaying)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void SetItem(UnityEngine.Vector2 itemDef)
	{
		// x carries the item type and y the amount, both truncated to int. For example, (3, 2)
		// shows sprite 3 with a badge reading 2.
		this.itemTypeIndex = (int)itemDef.x;
		this.itemAmt = (int)itemDef.y;
		this.myCoinTween.gameObject.renderer.enabled = false;
		this.mySpriteRenderer.gameObject.SetActive(true);
		this.mySpriteRenderer.sprite = MySpriteManager.itemSprites[this.itemTypeIndex];
		
		// The badge is only turned on here and never hidden, so it appears only for amounts above
		// one.
		if (this.itemAmt > 1)
		{
			this.myItemAmtIndicator.SetActive(true);
			this.myItemAmtNo.text = this.itemAmt.ToString();
		}
	}
	
	public virtual void SetGem()
	{
		this.itemTypeIndex = -2;
		this.itemAmt = 1;
		this.myCoinTween.gameObject.renderer.enabled = false;
		this.myGem.SetActive(true);
	}
	
	public virtual void SetSpriteAlpha(float toAlpha)
	{
		// Color is a struct, so it is copied, changed and assigned back.
		UnityEngine.Color spriteColor = this.mySpriteRenderer.color;
		spriteColor.a = toAlpha;
		this.mySpriteRenderer.color = spriteColor;
		
		if (this.itemAmt > 1)
		{
			UnityEngine.Color amtColor = ((UIWidget)this.myItemAmtIndicator.GetComponent(typeof(UIWidget)))
				.color;
			amtColor.a = toAlpha;
			
			((UIWidget)this.myItemAmtIndicator.GetComponent(typeof(UIWidget))).color =
				amtColor;
		}
	}
	
	public virtual void ChangeMtl(UnityEngine.Material toMtl)
	{
		// Coins and gems take the new material; for items the material is ignored and the sprite
		// is simply reassigned.
		if (this.itemTypeIndex == -1)
		{
			this.myCoinTween.gameObject.renderer
				.material = toMtl;
		}
		else if (this.itemTypeIndex == -2)
		{
			this.myGem.gameObject.renderer.material = toMtl;
		}
		else
		{
			this.mySpriteRenderer.sprite = MySpriteManager.itemSprites[this.itemTypeIndex];
		}
	}
	
	public virtual void Free(bool free)
	{
		this.isFree = free;
		
		// The amount badge shows only when the slot is free and holds more than one item.
		if (this.itemAmt > 1)
		{
			if (free)
			{
				this.myItemAmtIndicator.SetActive(true);
			}
			else
			{
				this.myItemAmtIndicator.SetActive(false);
			}
		}
		else
		{
			this.myItemAmtIndicator.SetActive(false);
		}
		
		if (free)
		{
			this.mySpriteRenderer.gameObject.collider.enabled =
				true;
			
			// The highlight applies only to activated items, never to coins (-1) or gems (-2).
			if (this.activated && this.itemTypeIndex >= 0)
			{
				this.myGlowTween.gameObject.transform
						.localScale = UnityEngine.Vector3.one * 9f;
				((UnityEngine.Renderer)this.mySpriteStar).enabled = true;
				
				// The item-get tutorial appears only after the storage tutorial has been seen and
				// while the item tutorial is not done.
				if (UberManager.stats[(int)Stat.doneItemGetTut] == 0 &&
				    UberManager.stats[(int)Stat.everSeenStorageTutorial] == 1)
				{
					((GUI_Storage)UnityEngine.GameObject
						.Find("Container_Storage")
						.GetComponent(typeof(GUI_Storage)))
						.ShowItemGetTut(this.transform.position);
				}
			}
		}
		else
		{
			this.mySpriteRenderer.gameObject.collider.enabled =
				false;
		}
	}
	
	public virtual void CheckGlow()
	{
		if (this.activated && this.isFree && this.itemTypeIndex >= 0)
		{
			this.myGlowTween.gameObject.transform.localScale =
				UnityEngine.Vector3.one * 9f;
			((UnityEngine.Renderer)this.mySpriteStar).enabled = true;
		}
		else
		{
			// The glow is hidden by shrinking it to 0.001 scale rather than disabling it; 9 is the
			// shown size.
			this.myGlowTween.gameObject.transform.localScale =
				UnityEngine.Vector3.one * 0.001f;
			((UnityEngine.Renderer)this.mySpriteStar).enabled = false;
		}
	}
	
	public virtual void Clicked()
	{
		((GUI_Control)UnityEngine.GameObject.Find("UI Root").GetComponent(
			typeof(GUI_Control))).ClickedStorageItem(this.myPlaceInGrid,
		                                         this.itemTypeIndex,
		                                         this.activated);
	}
	
	public virtual void Main()
	{
	}
}
