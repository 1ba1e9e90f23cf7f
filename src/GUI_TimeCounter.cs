/*
 * Runs an end-of-level stopwatch. OnEnable resets the label, hand and colour. CountTime, a
 * coroutine, then counts the label up to Statics.secondsPlayed while a looping tick sound plays.
 * It sweeps the hand through green, yellow and red thirds of the dial and ends with a sound chosen
 * by the last band reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUI_TimeCounter : MonoBehaviour {
	
	public UILabel timeLabel;
	public Transform clockHand;
	public UIPlayTween clockTweener;
	
	/// <summary>
	/// Counter units per real second: at 20, a time of 60 takes 3 seconds to count up.
	/// </summary>
	public float clockSpeed=20.0f;
	
	public virtual void OnEnable()
	{		
		SoundManager.StopSFXObject(gameObject);
		timeLabel.text="0";
		clockHand.localEulerAngles=Vector3.zero;
		timeLabel.gameObject.GetComponent<UIWidget>().color=Color.green;
	}
	
	public virtual IEnumerator CountTime()
	{
		float timePlayedCounter=0;
		// Clamping to 0 through 999 bounds both the loop's end and the final label.
		var timePlayedClamped=Mathf.Clamp(Statics.secondsPlayed,0,999);
		UIWidget timeLabelWidget=timeLabel.gameObject.GetComponent(typeof(UIWidget))as UIWidget;
		float clockHandAngle=0;
		string wonString="Green";
		
		SoundManager.PlaySFX(gameObject,SoundManager.Load("Stopwatch_Loop_shorter"),true, 1.0f, 1.0f);
		// The loop stops once the counter reaches redLimit or the played time, whichever comes
		// first.
		while(!(timePlayedCounter >= Statics.redLimit))
		{
			if(timePlayedCounter >= timePlayedClamped)
			{
				break;
			}
				
			// Uses NGUI's RealTime delta rather than Time.deltaTime.
			timePlayedCounter+= RealTime.deltaTime*clockSpeed;	
			timePlayedCounter=Mathf.Clamp(timePlayedCounter,0,timePlayedClamped);
			
			timeLabel.text=timePlayedCounter.ToString("###.0");	
			
			if(!(timePlayedCounter >Statics.greenLimit))
			{
				// Each band fills 120 degrees: if greenLimit were 60, a count of 30 would put the
				// hand at 60 degrees. The negative z angle turns the hand clockwise.
				clockHandAngle=(timePlayedCounter/Statics.greenLimit)*120;
				clockHandAngle=CameraControl.ClampAngle(clockHandAngle,0,360);
				clockHand.localEulerAngles=new Vector3(0,0,-clockHandAngle);
				if(timeLabelWidget.color != Color.green)
				{
					timeLabelWidget.color=Color.green;
					wonString="Green";
				}
			}
			else if(!(timePlayedCounter <= Statics.greenLimit) && !(timePlayedCounter >Statics.orangeLimit))
			{
				clockHandAngle=120+((timePlayedCounter-Statics.greenLimit)/(Statics.orangeLimit-Statics.greenLimit))*120;
				clockHandAngle=CameraControl.ClampAngle(clockHandAngle,0,360);
				clockHand.localEulerAngles=new Vector3(0,0,-clockHandAngle);
				if(timeLabelWidget.color != Color.yellow)
				{
					timeLabelWidget.color=Color.yellow;
					wonString="Yellow";
				}
			}
			else if(!(timePlayedCounter <= Statics.orangeLimit) && !(timePlayedCounter >Statics.redLimit))
			{
				clockHandAngle=240+((timePlayedCounter-Statics.orangeLimit)/(Statics.redLimit-Statics.orangeLimit))*120;
				clockHandAngle=CameraControl.ClampAngle(clockHandAngle,0,360);
				clockHand.localEulerAngles=new Vector3(0,0,-clockHandAngle);
				if(timeLabelWidget.color != Color.red)
				{
					timeLabelWidget.color=Color.red;
					wonString="Red";
				}
			}
			yield return null;
		}
		
		// The loop can stop early at redLimit, so the label is set to the full clamped time here.
		timeLabel.text=timePlayedClamped.ToString("###.0");
		SoundManager.StopSFXObject(gameObject);
		// The result sound follows the last band that was coloured; green also plays clockTweener.
		if(wonString == "Green")
		{
			SoundManager.PlaySFX(SoundManager.Load("Vintage Alarm Clock Ringing"),1.0f, 1.0f);
			clockTweener.Play(true);
		}
		else
			if(wonString == "Yellow")
			SoundManager.PlaySFX(SoundManager.Load("Ding"),1.0f, 1.0f); 
		else
			SoundManager.PlaySFX(SoundManager.Load("simple fail ding"), 1.0f, 1.0f); 
	}

}
