/*
 * Drives two screen effects from game state. Each frame it raises pixelate scale toward a target
 * based on fame and saturation toward one based on happiness. On ChangeDayTime, setting IsDayTime
 * starts a hue and value fade between day and night. The InTransition flag makes a new fade wait
 * while another is running.
 */
using UnityEngine;
using System.Collections;

public class CameraEffect : MonoBehaviour
{
	public CC_Pixelate Pixelate ;
	public CC_HueSaturationValue Hue ;
	
	private bool _isDayTime = true ;
	
	public bool IsDayTime
	{
		get { return _isDayTime ; }
		set
		{
			_isDayTime = value ;
			
			if ( !_isDayTime )
			{
				StartCoroutine ( FadeToNight () ) ;
			}
			else
			{
				StartCoroutine ( FadeToDay () ) ;
			}
		}
	}
	
	bool InTransition ;
	
	public float Speed = 10 ;
	
	float targScale = 250 ;
	float targSat = -50 ;
	
	IEnumerator FadeToDay ()
	{
		Debug.Log ( "Fading to Day" ) ;
		
		while ( InTransition == true )
		{
			yield return new WaitForEndOfFrame () ;
		}
		
		InTransition = true ;
		
		float targVal = 0 ;
		float targHue = 0 ;
		
		while ( InTransition == true )
		{
			yield return new WaitForEndOfFrame () ;
		
			// Value rises by Speed per second and hue falls six times as fast. With Speed 10,
			// value climbs from -20 to 0 in 2 seconds, and hue drops 60 per second, from 146 to 0
			// in about 2.4 seconds.
			if ( Hue.value < targVal )
			{
				Hue.value += Time.deltaTime * Speed ;
			}
			else
			{
				Hue.value = targVal ;
			}
			
			if ( Hue.hue > targHue )
			{
				Hue.hue -= Time.deltaTime * 6 * Speed ;
			}
			else
			{
				Hue.hue = targHue ;
			}
		
			// An overshoot is snapped to its target on the next frame, so both values end exactly
			// equal and the loop can stop.
			if ( Hue.value == targVal && Hue.hue == targHue )
			{
				InTransition = false ;
			}
		}
	}
	
	/// <summary>
	/// Sets the night targets that FadeToNight would reach, with no fade.
	/// </summary>
	public void InstantNight ()
	{
		Hue.hue = 146 ;
		Hue.value = -20 ;
	}
	
	IEnumerator FadeToNight ()
	{
		Debug.Log ( "Fading to Night" ) ;
		
		while ( InTransition == true )
		{
			yield return new WaitForEndOfFrame () ;
		}
		
		InTransition = true ;
		
		float targVal = -20 ;
		float targHue = 146 ;
		
		while ( InTransition == true )
		{
			yield return new WaitForEndOfFrame () ;
		
			if ( Hue.value > targVal )
			{
				Hue.value -= Time.deltaTime * Speed ;
			}
			else
			{
				Hue.value = targVal ;
			}
			
			if ( Hue.hue < targHue )
			{
				Hue.hue += Time.deltaTime * 6 * Speed ;
			}
			else
			{
				Hue.hue = targHue ;
			}
		
			if ( Hue.value == targVal && Hue.hue == targHue )
			{
				InTransition = false ;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		UpdatePixelateAndSaturation () ;
		AddListeners () ;
	}
	
	void OnDestroy ()
	{
		RemoveListeners () ;
	}
	
	private void AddListeners ()
	{
		GameManager.Instance.BardEventSystem.ChangeDayTime += ChangeDayTime ;
	}
	
	private void RemoveListeners ()
	{
		GameManager.Instance.BardEventSystem.ChangeDayTime -= ChangeDayTime ;
	}

	// Update is called once per frame
	void Update ()
	{
		UpdatePixelateAndSaturation () ;
	}
	
	private void ChangeDayTime ( bool IsDay )
	{
		Debug.Log ( "Changing day to " + IsDay ) ;
		IsDayTime = IsDay ;
	}

	private void UpdatePixelateAndSaturation ()
	{
		// Fame 0.5 gives a scale target of 250 + 200 = 450. Happiness 0.4 gives a saturation
		// target of -50 + 20 = -30.
		targScale = 250 + Mathf.RoundToInt ( 400 * GameManager.Instance.Data.Fame ) ;
		targSat = -50 + Mathf.RoundToInt ( 50 * GameManager.Instance.Data.Happiness ) ;

		// Both values only rise here: scale by 100 per second and saturation by 10 per second,
		// each capped at its target. When fame or happiness falls, they stay where they are.
		if ( Pixelate.scale < targScale )
		{
			Pixelate.scale = Mathf.Clamp ( Pixelate.scale + Time.deltaTime * 100 , 10 , targScale ) ;
		}

		if ( Hue.saturation < targSat )
		{
			Hue.saturation = Mathf.Clamp ( Hue.saturation + Time.deltaTime * 10 , -50 , targSat ) ;
		}
	}
}
