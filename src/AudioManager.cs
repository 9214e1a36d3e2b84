/*
 * Starts menu music, then switches between the happy and sad village tracks as happiness crosses
 * 0.5. It also plays music and sound effects on request from the BardEvents system. Listeners are
 * added in Start and removed in OnDestroy, and both go through GameManager.Instance.
 */
using UnityEngine ;

public class AudioManager : MonoBehaviour 
{
	public AudioClip MenuMusic ;
	public AudioClip HappyCityMusic ;
	public AudioClip SadCityMusic ;
	public AudioClip NightHappyCityMusic ;
	public AudioClip NightSadCityMusic ;
	
	
	public AudioClip PressOK ;
	public AudioClip Toast ;
	public AudioClip Reward ;
	public AudioClip Teleport ;

	public AudioSource MusicPlayer ;
	public AudioSource SFXPlayer ;

	/// <summary>
	/// Holds which village track Update last chose, so the track changes once per crossing instead
	/// of every frame.
	/// </summary>
	private bool _happy = false ;

	// Use this for initialization
	void Start () 
	{
		MusicPlayer.clip = MenuMusic ;
		MusicPlayer.Play () ;
		
		AddListeners ();
	}

	void OnDestroy()
	{
		RemoveListeners ();
	}

	private void AddListeners()
	{
		GameManager.Instance.BardEventSystem.PlaySound += PlaySound ;
		GameManager.Instance.BardEventSystem.PlayMusic += PlayMusic ;
		GameManager.Instance.BardEventSystem.PauseMusic += PauseMusic ;
	}
	
	private void RemoveListeners()
	{
		GameManager.Instance.BardEventSystem.PlaySound -= PlaySound ;
		GameManager.Instance.BardEventSystem.PlayMusic -= PlayMusic ;
		GameManager.Instance.BardEventSystem.PauseMusic -= PauseMusic ;
	}

	/// <summary>
	/// Maps each sound type to its clip. PlayOneShot lets effects overlap on one source. Types
	/// without a case, such as Typing or Pop, play nothing.
	/// </summary>
	private void PlaySound ( BardEnums.AudioTypes AudioType )
	{
		switch ( AudioType )
		{
			case BardEnums.AudioTypes.Pressed :
			{
				SFXPlayer.PlayOneShot ( PressOK ) ;
				break ;
			}
			case BardEnums.AudioTypes.Toast :
			{
				SFXPlayer.PlayOneShot ( Toast ) ;
				break ;
			}
			case BardEnums.AudioTypes.Reward :
			{
				SFXPlayer.PlayOneShot ( Reward ) ;
				break ;
			}
			case BardEnums.AudioTypes.Teleport :
			{
				SFXPlayer.PlayOneShot ( Teleport ) ;
				break ;
			}
		}
	}
	
	private void PauseMusic ( bool pause )
	{
		if ( pause == true )
		{
			MusicPlayer.Pause () ;
		}
		else
		{
			MusicPlayer.Play () ;
		}
	}

	void Update()
	{
		// Since _happy starts false, menu music plays until happiness first goes above 0.5. A
		// value of exactly 0.5 matches neither check. For example, a rise from 0.4 to 0.6 plays
		// HappyCity once and sets _happy.
		if ( _happy == false && GameManager.Instance.Data.Happiness > 0.5f )
		{
			PlayMusic ( BardEnums.MusicTypes.HappyCity ) ;
			_happy = !_happy ;
		}
		
		if ( _happy == true && GameManager.Instance.Data.Happiness < 0.5f )
		{
			PlayMusic ( BardEnums.MusicTypes.SadCity ) ;
			_happy = !_happy ;
		}
	}
	
	
	/// <summary>
	/// Each case swaps the clip and calls Play, while Room leaves the music as it is. The night
	/// tracks are reached only through the PlayMusic event.
	/// </summary>
	private void PlayMusic ( BardEnums.MusicTypes MusicType )
	{
		switch ( MusicType )
		{
			case BardEnums.MusicTypes.Menu :
			{
				MusicPlayer.clip = MenuMusic ;
				MusicPlayer.Play () ;
				break ;
			}
			case BardEnums.MusicTypes.SadCity :
			{
				MusicPlayer.clip = SadCityMusic ;
				MusicPlayer.Play () ;
				break ;
			}
			case BardEnums.MusicTypes.HappyCity :
			{
				MusicPlayer.clip = HappyCityMusic ;
				MusicPlayer.Play () ;
				break ;
			}
			case BardEnums.MusicTypes.Room :
			{
				break ;
			}
			case BardEnums.MusicTypes.NightSad :
			{
				MusicPlayer.clip = NightSadCityMusic ;
				MusicPlayer.Play () ;
				break ;
			}
			case BardEnums.MusicTypes.NightHappy :
			{
				MusicPlayer.clip = NightHappyCityMusic ;
				MusicPlayer.Play () ;
				break ;
			}
		}
	}
}
