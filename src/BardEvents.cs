/*
 * Holds the game's shared events. Each one has a delegate type and an Invoke method that raises it
 * only when something is subscribed, so callers can fire events before any listener exists.
 * AudioManager, CameraEffect and the intro scene reach it through
 * GameManager.Instance.BardEventSystem.
 */
using UnityEngine ;

public class BardEvents : MonoBehaviour
{
	//	Toast Event
	public delegate void AddToastHandler ( string message ) ;
	public event AddToastHandler AddToast ;

	//	Force Cloudy
	public delegate void ForceWeatherHandler ( bool cloudy ) ;
	public event ForceWeatherHandler ForceWeather ;

	//	Set Day Or Night
	public delegate void ChangeDayTimeHandler ( bool isDay ) ;
	/// <summary>
	/// True means day and false means night. CameraEffect starts the matching colour fade.
	/// </summary>
	public event ChangeDayTimeHandler ChangeDayTime ;

	//	Force To Play
	public delegate void AddForceToPlayHandler () ;
	public event AddForceToPlayHandler AddForceToPlay ;
	
	//	Sound Play Event
	public delegate void PlaySoundHandler ( BardEnums.AudioTypes AudioType ) ;
	public event PlaySoundHandler PlaySound ;
	
	//	Music Select Event
	public delegate void PlayMusicHandler ( BardEnums.MusicTypes MusicType ) ;
	public event PlayMusicHandler PlayMusic ;

	//	Pause The Music
	public delegate void PauseMusicHandler ( bool isPaused ) ;
	/// <summary>
	/// AudioManager pauses the music on true and calls Play on false.
	/// </summary>
	public event PauseMusicHandler PauseMusic ;

	//	Set Dialog State For Input System
	public delegate void SetDialogStateHandler ( bool inDialog ) ;
	public event SetDialogStateHandler SetDialogState ;
	
	//	Dialog Helper Event
	public delegate void AddDialogHandler ( Dialog dialogMsg ) ;
	public event AddDialogHandler AddDialog ;

	public void InvokeSetDialogState ( bool inDialog )
	{
		// The check skips raising the event when no one is subscribed, because calling a null
		// delegate throws.
		if ( SetDialogState != null )
		{
			SetDialogState ( inDialog ) ;
		}
	}

	public void InvokePauseMusic ( bool isPaused )
	{
		if ( PauseMusic != null )
		{
			PauseMusic ( isPaused ) ;
		}
	}

	/// <summary>
	/// The intro scene sends its opening line through this.
	/// </summary>
	public void InvokeAddToast ( string message )
	{
		if ( AddToast != null )
		{
			AddToast ( message ) ;
		}
	}
	
	public void InvokeForceWeather ( bool Cloudy )
	{
		if ( ForceWeather != null )
		{
			ForceWeather ( Cloudy ) ;
		}
	}
	
	public void InvokeChangeDayTime ( bool IsDay )
	{
		if ( ChangeDayTime != null )
		{
			ChangeDayTime ( IsDay ) ;
		}
	}

	public void InvokeAddForceToPlay ()
	{
		if ( AddForceToPlay != null )
		{
			AddForceToPlay () ;
		}
	}

	public void InvokePlaySound ( BardEnums.AudioTypes AudioType )
	{
		if ( PlaySound != null )
		{
			PlaySound ( AudioType ) ;
		}
	}

	/// <summary>
	/// Raises PlayMusic, which AudioManager handles by swapping the music clip.
	/// </summary>
	public void InvokePlayMusic ( BardEnums.MusicTypes MusicType )
	{
		if ( PlayMusic != null )
		{
			PlayMusic ( MusicType ) ;
		}
	}

	public void InvokeAddDialog ( Dialog DialogMsg )
	{
		if ( AddDialog != null )
		{
			AddDialog ( DialogMsg ) ;
		}
	}
}
