/*
 * Judges songs the player plays near an NPC. Once an exchange has set WaitingForAudio, a PlaySound
 * broadcast of one of the four song types, with the player within ViewRange, starts a five-second
 * Reaction. The reaction compares the song with FavoriteAudio and changes the NPC's personal
 * happiness and the global fame and happiness. It records AudioResult for DialogExchange's audio
 * requirement and can end the game through CheckHappiness. AlreadyListening blocks overlapping
 * reactions and also pauses NPCMovement's wandering.
 */
using UnityEngine;
using System.Collections;

public class NPCElement : MonoBehaviour {
    public enum AudioResults {
        Good,
        Bad,
        Neutral
    }

    public bool WaitingForAudio;
    public GameObject EnableWhenAudioGood;
    public GameObject EnableWhenAudioBad;
    public float PersonalHappiness = 0.5f;
    public float ViewRange = 5f;
    public bool AlreadyListening;

    public AudioResults AudioResult = AudioResults.Neutral;

    public BardEnums.AudioTypes FavoriteAudio = BardEnums.AudioTypes.Chiptune;

    // Use this for initialization
    void Start () {
        AddListeners();
    }

    void OnDestroy() {
        RemoveListeners();
    }

    void AddListeners() {
        GameManager.Instance.BardEventSystem.PlaySound += CheckSound;
    }

    void RemoveListeners() {
        GameManager.Instance.BardEventSystem.PlaySound -= CheckSound;
    }

    void CheckSound(BardEnums.AudioTypes audioType) {
        if (WaitingForAudio) {
            // Distance is measured from the object tagged Player at the moment the sound plays.
            if (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) > ViewRange) {
                Debug.Log(gameObject.name + ":Player is out of listening distance", this);
                return;
            }

            // Other sound types, such as the reward or pressed sounds, are ignored. The reward
            // sound played below therefore does not start a new reaction.
            switch (audioType) {
                case BardEnums.AudioTypes.Pop:
                    StartCoroutine(Reaction(audioType));
                    break;
                case BardEnums.AudioTypes.Trap:
                    StartCoroutine(Reaction(audioType));
                    break;
                case BardEnums.AudioTypes.Serenade:
                    StartCoroutine(Reaction(audioType));
                    break;
                case BardEnums.AudioTypes.Chiptune:
                    StartCoroutine(Reaction(audioType));
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator Reaction(BardEnums.AudioTypes AudioType) {
        // A second song played during the five-second wait is dropped rather than queued.
        if (!AlreadyListening) {
            AlreadyListening = true;

            yield return new WaitForSeconds(5);

            if (AudioType == FavoriteAudio) {
                print(gameObject.name + ":This NPC liked this song");

                PersonalHappiness += .25f;
                AudioResult = AudioResults.Good;

                // Both global stats are clamped to the range 0 to 1.
                GameManager.Instance.Data.Fame = Mathf.Clamp(GameManager.Instance.Data.Fame + 0.1f, 0, 1);
                GameManager.Instance.Data.Happiness = Mathf.Clamp(GameManager.Instance.Data.Happiness + 0.1f, 0, 1);


                EnableWhenAudioGood.SetActive(true);

                GameManager.Instance.CheckHappiness();
                GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Reward);
                
            } else {
                PersonalHappiness -= .25f;
                AudioResult = AudioResults.Bad;
                print(gameObject.name + ":This NPC did not like this song");

                // Fame still rises by 0.1 for a disliked song while happiness falls by 0.1. For
                // example, happiness of 0.1 drops to 0 and CheckHappiness loads the death scene.
                GameManager.Instance.Data.Fame = Mathf.Clamp(GameManager.Instance.Data.Fame + 0.1f, 0, 1);
                GameManager.Instance.Data.Happiness = Mathf.Clamp(GameManager.Instance.Data.Happiness - 0.1f, 0, 1);


                EnableWhenAudioBad.SetActive(true);

                GameManager.Instance.CheckHappiness();
            }
            AlreadyListening = false;
        }
    }
}
