/*
 * Coroutine that shows a coin pop-up at the local origin, keeping z. It fills the labels, sets a
 * random tilt and a scale from the multiplier, plays the tweens and a tiered sound with slight
 * pitch variation, and waits duration in unscaled time. It then plays the tweens again and awards
 * multiplier times coins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_CoinGainEffect : MonoBehaviour {

	public UILabel          myLabel;
	public UILabel          bonusLabel;
	public UIPlayTween      myTweener;
	public float            duration = 0.5f;
	
	public IEnumerator DisplayCoinGain (int multiplier, int coins) {
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		transform.localPosition = new Vector3(transform.localPosition.x, 0   , transform.localPosition.z);
		
		myLabel.text = coins.ToString();
		// Shows bonus multiplier only if it is above 1
		if(multiplier > 1) {
			bonusLabel.text = multiplier + "X";
		}
		else {
			bonusLabel.text = string.Empty;
		}
		
		// Example: multiplier 1 gives scale 0.26 and multiplier 3 gives 0.78. Multiplier 6 would
		// give 1.56, which is capped at 1.5, and multiplier 0 rises to the 0.2 floor.
		Vector3 toScale = Vector3.one * Mathf.Clamp(0.26f * multiplier, 0.2f, 1.5f);
		
		float randomRot = Random.Range(-20f, 20f);
		
		// Resets the z rotation so the rotation tween always runs from 0 to a tilt between -20 and
		// 20 degrees.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
		((TweenRotation)gameObject.GetComponent(typeof(TweenRotation))).to = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, randomRot);
		
		((TweenRotation)gameObject.GetComponent(typeof(TweenRotation))).duration = duration;
		((TweenAlpha)gameObject.GetComponent(typeof(TweenAlpha))).duration = duration;
		((TweenScale)gameObject.GetComponent(typeof(TweenScale))).duration = duration;
		((TweenScale)gameObject.GetComponent(typeof(TweenScale))).to = toScale;
		
		myTweener.Play(true);
		
		float randomPitch = Random.Range(0.95f, 1.05f);
		
		// Sound tiers: multipliers up to 4, multipliers 5 to 9, and 10 or more.
		if(multiplier <= 4) {
			SoundManager.PlaySFX(SoundManager.Load("Positive Award 01"), 1, randomPitch);
		}
		else if(multiplier < 10) {
			SoundManager.PlaySFX(SoundManager.Load("Collect Item"), 1, randomPitch);
		}
		else {
			SoundManager.PlaySFX(SoundManager.Load("Success Sound- main"), 0.8f, randomPitch);
		}
		float timer = duration;
		// Uses NGUI's RealTime, so the wait ignores Time.timeScale. Statics.stopWhiles ends the
		// wait early.
		while(timer > 0 && !Statics.stopWhiles) {
			timer -= RealTime.deltaTime;
			yield return null;
		}
		
		
		myTweener.Play(true);
		
		//FINAL
		GUI_Control.AwardCoins(multiplier*coins);
	}
	
}
