/*
 * Fills the referenced carousel with the more-games entries and then activates its object.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class GUI_MoreGames : MonoBehaviour
{
	public GUI_Carousel myCarousel;
	
	public virtual void SetMoreGames()
	{
		this.myCarousel.SetMoreGames();
		this.myCarousel.gameObject.SetActive(true);
	}
	
	public virtual void Main()
	{
	}
}
