/*
 * Shows the player's best time and celebrates a new one. OnEnable hides the new-best group, stops
 * and clears both particle systems, hides both labels while Statics.bestScore equals 9999, and
 * then refreshes the text one frame later. CheckBestScore treats a lower secondsPlayed as better.
 * When a run beats the best, it stores the time in Statics and in UberManager.bestScores, and then
 * turns on the labels, a sound, the tween and the particles.
 */
using System;

[Serializable]
public class GUI_BestScore : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject bestScoreLabel;
	public UILabel bestScoreNoLabel;
	public UnityEngine.GameObject newBestParent;
	public UIPlayTween newBestTweener;
	public UnityEngine.ParticleSystem newBestPrt_1;
	public UnityEngine.ParticleSystem newBestPrt_2;
	
	public GUI_BestScore()
	{
	}
	
	public virtual void OnEnable()
	{
		this.newBestParent.SetActive(false);
		
		if (Statics.bestScore == 9999f)
		{
			((UnityEngine.Behaviour)((UILabel)this.bestScoreLabel.GetComponent(typeof(UILabel))))
				.enabled = false;
			((UnityEngine.Behaviour)this.bestScoreNoLabel).enabled = false;
		}
		this.newBestPrt_1.Stop();
		this.newBestPrt_2.Stop();
		this.newBestPrt_1.Clear();
		this.newBestPrt_2.Clear();
		this.StartCoroutine_Auto(this.SetScoreTextYield(true));
	}
	
	public virtual System.Collections.IEnumerator SetScoreTextYield(bool doYield)
	{
 		if (doYield)
		{
			yield return null;
		}
		
		((GUI_Label)this.bestScoreLabel.GetComponent(typeof(GUI_Label)))
			.SetText();
		// The format gives two decimals and optional whole digits, so 12.5 becomes "12.50" and 0.5
		// becomes ".50".
		this.bestScoreNoLabel.text = Statics.bestScore.ToString("######.00");
	}
	
	public virtual void CheckBestScore()
	{
		// Only a time strictly below the current best gets through. For example, 41.2 against 45
		// replaces the best, but an equal time does not.
		if (!(Statics.secondsPlayed >= Statics.bestScore))
		{
			Statics.bestScore = Statics.secondsPlayed;
			// The slot index is loadedMonster minus one, so loadedMonster 1 writes slot 0.
			UberManager.bestScores[UberManager.loadedMonster - 1] = Statics.secondsPlayed;
			
			// Here the refresh skips the one-frame wait, and it is not started while the label is
			// inactive, because OnEnable refreshes the text when the label is shown again.
			if (this.bestScoreLabel.gameObject.activeInHierarchy)
			{
				this.StartCoroutine_Auto(this.SetScoreTextYield(false));
			}
			
			((UnityEngine.Behaviour)((UILabel)this.bestScoreLabel.GetComponent(typeof(UILabel))))
				.enabled = true;
			((UnityEngine.Behaviour)this.bestScoreNoLabel).enabled = true;
			SoundManager.PlaySFX(SoundManager.Load("Firecracker_01"), 1f, 1f);
			this.newBestParent.SetActive(true);
			this.newBestTweener.Play(true);
			this.newBestPrt_1.Play();
			this.newBestPrt_2.Play();
		}
	}
	
	public virtual void Main()
	{
	}
}
