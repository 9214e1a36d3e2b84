/*
 * Plays the clip for each theme audio type raised through PlaySound and pauses the music
 * meanwhile. Each theme restarts a ten-second timer, after which the music is unpaused, so
 * back-to-back themes keep the music paused until ten seconds after the last one. Other audio
 * types are ignored here.
 */
using UnityEngine;
using System.Collections;

public class ThemePlayer : MonoBehaviour
{
	public AudioSource SFXPlayer;
    public AudioClip Pop;
    public AudioClip Trap;
    public AudioClip Serenade;
    public AudioClip Chiptune;
    public AudioClip Rap;
    public AudioClip Latin;
    public AudioClip Classical;
    bool PlayingSound;

	// Use this for initialization
	void Start ()
	{
		AddListeners();
	}

	void OnDestroy()
	{
		RemoveListeners();
	}

	private void AddListeners ()
	{
		// Subscribing in Start relies on GameManager.Instance being set by then.
		GameManager.Instance.BardEventSystem.PlaySound += PlaySound;
	}

	private void RemoveListeners ()
	{
		GameManager.Instance.BardEventSystem.PlaySound -= PlaySound;
	}

    IEnumerator DelayUnpauseMusic()
    {
        yield return new WaitForSeconds(10f);

        if (PlayingSound)
            GameManager.Instance.BardEventSystem.InvokePauseMusic(false);

        PlayingSound = false;
    }

    void Jamming()
    {
        GameManager.Instance.BardEventSystem.InvokePauseMusic(true);
        PlayingSound = true;
        // Stopping the running timer first means only the latest theme's ten seconds count; this
        // also stops any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(DelayUnpauseMusic());
    }

    void PlaySound(BardEnums.AudioTypes AudioType)
    {
        switch(AudioType)
        {
            case BardEnums.AudioTypes.Pop:
                // PlayOneShot lets clips overlap on the one SFXPlayer instead of replacing the
                // clip already playing.
                SFXPlayer.PlayOneShot(Pop);
                Jamming();
                break;
            case BardEnums.AudioTypes.Trap:
                SFXPlayer.PlayOneShot(Trap);
                Jamming();
                break;
            case BardEnums.AudioTypes.Serenade:
                SFXPlayer.PlayOneShot(Serenade);
                Jamming();
                break;
            case BardEnums.AudioTypes.Chiptune:
                SFXPlayer.PlayOneShot(Chiptune);
                Jamming();
                break;
            case BardEnums.AudioTypes.Rap:
                SFXPlayer.PlayOneShot(Rap);
                Jamming();
                break;
            case BardEnums.AudioTypes.Latin:
                SFXPlayer.PlayOneShot(Latin);
                Jamming();
                break;
            case BardEnums.AudioTypes.Classical:
                SFXPlayer.PlayOneShot(Classical);
                Jamming();
                break;
        }
    }
}
