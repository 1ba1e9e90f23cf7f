/*
 * Toggles a rating dialog between its prompt and a thank-you label. Every enable resets it to the
 * prompt, and SayThanks swaps to the thank-you label.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_RateDialog : MonoBehaviour
{
	public GameObject rateLbl;
	
	public GameObject thanxLbl;
	
	public virtual void OnEnable()
	{
		this.rateLbl.SetActive(true);
		this.thanxLbl.SetActive(false);
	}
	
	public virtual void SayThanks()
	{
		this.rateLbl.SetActive(false);
		this.thanxLbl.SetActive(true);
	}
	
	public virtual void Main()
	{
	}
}
