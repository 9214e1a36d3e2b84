/*
 * Shows particle effects for ten seconds when a theme sound is raised and turns on the main
 * camera's CC_Wiggle for that time. Pop, Trap, Serenade and Chiptune show their own particles,
 * while Rap, Classical and Latin reuse the Trap particles. IsPlaying blocks new effects while one
 * is showing, so themes raised during those ten seconds show nothing.
 */
using UnityEngine;
using System.Collections;

public class VFXListener : MonoBehaviour
{
    bool IsPlaying;
    public ParticleSystem Chiptune;
    public ParticleSystem Trap;
    public ParticleSystem Serenade;
    public ParticleSystem Pop;

    // Use this for initialization
    void Start()
    {
        AddListeners();
    }

    void OnDestroy()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        GameManager.Instance.BardEventSystem.PlaySound += PlaySound;
    }

    private void RemoveListeners()
    {
        GameManager.Instance.BardEventSystem.PlaySound -= PlaySound;
    }

    void PlaySound(BardEnums.AudioTypes AudioType)
    {
        
        switch (AudioType)
        {
            case BardEnums.AudioTypes.Pop:
                if (!IsPlaying)
                    StartCoroutine(ShowVFX(AudioType));
                break;
            case BardEnums.AudioTypes.Trap:
                if (!IsPlaying)
                    StartCoroutine(ShowVFX(AudioType));
                break;
            case BardEnums.AudioTypes.Serenade:
                if (!IsPlaying)
                    StartCoroutine(ShowVFX(AudioType));
                break;
            case BardEnums.AudioTypes.Chiptune:
                if (!IsPlaying)
                    StartCoroutine(ShowVFX(AudioType));
                break;

            // These three have no particle system of their own and use the Trap one.
            case BardEnums.AudioTypes.Rap:
            case BardEnums.AudioTypes.Classical:
            case BardEnums.AudioTypes.Latin:
                if (!IsPlaying)
                    StartCoroutine(ShowVFX(BardEnums.AudioTypes.Trap));
                break;
            default: break;
        }
    }

    IEnumerator ShowVFX(BardEnums.AudioTypes audioType)
    {
        // Set before the first yield, so calls in the same frame already see an effect running.
        IsPlaying = true;

        // IsPlaying is cleared at the end of the pass, so the loop runs once: show, wait ten
        // seconds, then hide.
        while (IsPlaying)
        {
            switch (audioType)
            {
                case BardEnums.AudioTypes.Pop:
                    Pop.gameObject.SetActive(true);
                    break;
                case BardEnums.AudioTypes.Trap:
                    Trap.gameObject.SetActive(true);
                    break;
                case BardEnums.AudioTypes.Serenade:
                    Serenade.gameObject.SetActive(true);
                    break;
                case BardEnums.AudioTypes.Chiptune:
                    Chiptune.gameObject.SetActive(true);
                    break;
                default: break;
            }

            // Requires the main camera to carry a CC_Wiggle component.
            CC_Wiggle wiggle = Camera.main.GetComponent<CC_Wiggle>();
            wiggle.enabled = true;
            yield return new WaitForSeconds(10f);

            // All four are hidden, whichever one was shown.
            Pop.gameObject.SetActive(false);
            Trap.gameObject.SetActive(false);
            Serenade.gameObject.SetActive(false);
            Chiptune.gameObject.SetActive(false);

            IsPlaying = false;

            wiggle.enabled = false;
        }
    }
}
