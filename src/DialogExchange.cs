/*
 * Runs an NPC's scripted list of exchanges. When the player is within MinDistance and presses
 * Return, the first EventStruct is processed if all of its requirements hold against GameManager
 * data and the NPC's NPCElement. A processed event queues a dialog or starts a forced performance
 * through BardEventSystem, applies its rewards and is removed from the list; with ReuseLastDialog,
 * the last event stays and is repeated. Interaction pauses while SetDialogState reports an open
 * dialog. Once the list is empty, the next Return press in range removes this component.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// One entry in the exchange list: what is shown or triggered, the conditions that must all hold
/// first, and the rewards granted afterwards.
/// </summary>
[System.Serializable]
public class EventStruct {
    [SerializeField]
    public ExchangeStruct Exchange;
    [SerializeField]
    public List<RequirementStruct> Requirements = new List<RequirementStruct>();
    [SerializeField]
    public List<RewardStruct> Rewards = new List<RewardStruct>();
}

[System.Serializable]
public class ExchangeStruct {
    [SerializeField]
    public BardEnums.Exchanges Exchange;
    [SerializeField]
    public float SceneEventID;
    [SerializeField]
    public Sprite DialogImage;
    [SerializeField]
    public string DialogMessage;
}

/// <summary>
/// One condition on an event. RequirementValue is compared with &gt;=, so a stat equal to the
/// threshold passes.
/// </summary>
[System.Serializable]
public class RequirementStruct {
    [SerializeField]
    public BardEnums.Requirements Requirement = BardEnums.Requirements.None;
    [SerializeField]
    public float RequirementValue = 0.1f;
    [SerializeField]
    public BardEnums.AudioTypes AudioTrigger;
}

/// <summary>
/// One stat change granted after an event succeeds; RewardValue is added to the chosen stat.
/// </summary>
[System.Serializable]
public class RewardStruct {
    [SerializeField]
    public BardEnums.Rewards Reward = BardEnums.Rewards.None;
    [SerializeField]
    public float RewardValue;
}

public class DialogExchange : MonoBehaviour {

    [SerializeField]
    public List<EventStruct> DialogEvents = new List<EventStruct>();
    public Transform Player;
    public float MinDistance = 1.5f;
    public NPCElement NPC;
    /// <summary>
    /// InDialog sets this to false while a dialog box is open, so this component ignores Return
    /// presses while a dialog is showing.
    /// </summary>
    public bool Available = true;

    /// <summary>
    /// When true and only one event remains, that event is kept after processing, so every later
    /// interaction repeats it.
    /// </summary>
    public bool ReuseLastDialog;

    // Use this for initialization
    void Start () {

        if (NPC == null) {
            NPC = GetComponent<NPCElement>();
        }

        AddListeners();
    }

    void OnDestroy() {
        RemoveListeners();
    }

    void AddListeners() {
        GameManager.Instance.BardEventSystem.SetDialogState += InDialog;
    }

    void RemoveListeners() {
        GameManager.Instance.BardEventSystem.SetDialogState -= InDialog;
    }


    private void InDialog(bool inDialog) {
        Available = !inDialog;
    }

    // Update is called once per frame
    void Update () {
        // This runs before the availability check, so the player is looked up by tag even while
        // interaction is paused. Player must be found before the distance test below can run.
        FindPlayer();

        if (!Available) {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Return) && Vector3.Distance(transform.position, Player.position) < MinDistance) {

            if (DialogEvents.Count > 0) {
                EventStruct CurrEvent = DialogEvents.First();

                if (CurrEvent != null) {
                    if (ProcessEvent(CurrEvent)) {
                        // An event whose requirements fail stays at the front and is retried on
                        // the next press. A processed event is kept only when it is the last one
                        // and ReuseLastDialog is set.
                        if (!ReuseLastDialog || DialogEvents.Count > 1) {
                            DialogEvents.Remove(CurrEvent);
                        }
                    }
                }
            } else {
                // Only this component is destroyed; the NPC's game object remains.
                Destroy(this);
            }
        }

    }

    /// <summary>
    /// Returns false with no side effects when any requirement fails. Otherwise it performs the
    /// exchange, applies the rewards and returns true, which tells Update to drop the event.
    /// </summary>
    bool ProcessEvent(EventStruct eventStruct) {

        if (!CheckRequirements(eventStruct.Requirements)) {
            return false;
        }

        switch (eventStruct.Exchange.Exchange) {
            case BardEnums.Exchanges.Dialog:
                GameManager.Instance.BardEventSystem.InvokeAddDialog(new Dialog(eventStruct.Exchange.DialogImage, eventStruct.Exchange.DialogMessage));
                break;
            // Marks the NPC as waiting for the next played sound, so NPCElement.CheckSound will
            // judge the player's song.
            case BardEnums.Exchanges.ForcedToPlay:
                NPC.WaitingForAudio = true;
                GameManager.Instance.BardEventSystem.InvokeAddForceToPlay();
                break;
            // Scene events trigger nothing here, but they still grant rewards and count as
            // processed.
            case BardEnums.Exchanges.SceneEvent:
                break;
            default:
                break;
        }

        ProcessRewards(eventStruct.Rewards);

        return true;
    }

    /// <summary>
    /// Every requirement must pass, and the first failure returns false. Example: a Fame
    /// requirement of 0.3 fails with Data.Fame at 0.25 and passes at 0.3. FlagCount, None and any
    /// other value pass.
    /// </summary>
    bool CheckRequirements(List<RequirementStruct> requirements) {
        if (requirements.Count <= 0) {
            return true;
        }


        foreach (RequirementStruct requirement in requirements) {
            switch (requirement.Requirement) {
                case BardEnums.Requirements.Fame:
                    if (GameManager.Instance.Data.Fame >= requirement.RequirementValue) {
                        continue;
                    }
                    return false;
                case BardEnums.Requirements.Happiness:
                    if (GameManager.Instance.Data.Happiness >= requirement.RequirementValue) {
                        continue;
                    }
                    return false;
                case BardEnums.Requirements.Energy:
                    if (GameManager.Instance.Data.Energy >= requirement.RequirementValue) {
                        continue;
                    }
                    return false;
                // Without an NPCElement, personal-happiness and audio requirements fail.
                case BardEnums.Requirements.PersonalHappiness:
                    if (NPC != null) {
                        if (NPC.PersonalHappiness >= requirement.RequirementValue) {
                            continue;
                        }
                    }
                    return false;
                // This passes only after NPCElement.Reaction has recorded a liked song; a Bad or
                // Neutral result fails.
                case BardEnums.Requirements.Audio:
                    if (NPC != null) {
                        if (NPC.AudioResult == NPCElement.AudioResults.Good) {
                            continue;
                        }
                    }
                    return false;
                case BardEnums.Requirements.FlagCount:
                    continue;
                case BardEnums.Requirements.None:
                    continue;
                default:
                    break;
            }
        }


        return true;
    }

    void ProcessRewards(List<RewardStruct> rewards) {
        // One reward sound plays per event, however many rewards it has.
        if (rewards.Any()) {
            GameManager.Instance.BardEventSystem.InvokePlaySound(BardEnums.AudioTypes.Reward);
        }

        // Values are added as given, so a negative RewardValue lowers the stat. Nothing here keeps
        // the result within 0 to 1.
        foreach (RewardStruct reward in rewards) {
            switch (reward.Reward) {
                case BardEnums.Rewards.Fame:
                    GameManager.Instance.Data.Fame += reward.RewardValue;
                    break;
                case BardEnums.Rewards.Happiness:
                    GameManager.Instance.Data.Happiness += reward.RewardValue;
                    break;
                case BardEnums.Rewards.Energy:
                    GameManager.Instance.Data.Energy += reward.RewardValue;
                    break;
                case BardEnums.Rewards.PersonalHappiness:
                    if (NPC != null) {
                        NPC.PersonalHappiness += reward.RewardValue;
                    }
                    break;
                case BardEnums.Rewards.FlagCount:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The tag search runs only while the reference is missing and stops once the player is found.
    /// </summary>
    void FindPlayer() {
        if (Player == null) {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null) {
                Player = player.transform;
            }
        }
    }
}
