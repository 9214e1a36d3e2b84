/*
 * Makes an NPC wander one unit at a time in random directions while keeping it near its starting
 * point. The SlowUpdate coroutine waits half of waitMove, shows the idle pose, waits the other
 * half and then steps. It does this only while the NPC is not frozen, no dialog is open and the
 * NPC is not reacting to a song. MakeValidMove draws random directions until rangeLimit allows
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCMovement : MonoBehaviour {
    /// <summary>
    /// Captured in Start; every range check measures from this point.
    /// </summary>
    private Vector2 _startingLoc;
    public float cooldownMovement = 0.15f;
    public float waitMove = 2f;

    public bool Available = true;

    public BardEnums.Directions Direction = BardEnums.Directions.None;

    public bool IsWalking = false;

    public bool FreezeInPlace = false;

    public float rangeLimit = 4f;

    public NPCAnimatorScript NPCAnimator;

    public NPCElement NPCEle;
    private Rigidbody2D _rigidBody;

    // Use this for initialization
    void Start () {
        NPCAnimator = GetComponentInChildren<NPCAnimatorScript>();
        NPCEle = gameObject.GetComponent<NPCElement>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _startingLoc = transform.position;
        StartCoroutine(SlowUpdate());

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

    public IEnumerator SlowUpdate() {
        while (Application.isPlaying) {
            // With waitMove at 2, the NPC stands for one second and then steps, giving one step
            // every two seconds while active. While blocked, it checks again every second.
            yield return new WaitForSeconds(waitMove / 2);

            if (!FreezeInPlace && Available) {
                if (NPCEle == null || !NPCEle.AlreadyListening) {
                    IsWalking = false;
                    TryUpdateAnimator();
                    yield return new WaitForSeconds(waitMove / 2);

                    Movement();

                    TryUpdateAnimator();
                }
            }
        }
    }

    public void TryUpdateAnimator() {
        if (NPCAnimator == null) {
            return;
        }
        NPCAnimator.IsWalking = IsWalking;
        NPCAnimator.Direction = Direction;
    }

    void Movement() {
        Vector2 move = MakeValidMove();

        _rigidBody.MovePosition(_rigidBody.position + move);
    }

    int GenRandom() {
        return Random.Range(0, 4);
    }

    /// <summary>
    /// Direction and IsWalking are set for every candidate, so they end up describing the accepted
    /// move.
    /// </summary>
    Vector2 MakeValidMove() {
        Vector2 potentialPosition = Vector2.zero;
        Vector2 move = Vector2.zero;

        // A candidate is rejected only when it lies beyond rangeLimit and is no closer to the
        // start than the current spot, so any move inside the range is accepted. Example with the
        // start at (0,0), rangeLimit 4 and the NPC at (4,0): (5,0), (4,1) and (4,-1) are rejected,
        // and (3,0) is taken.
        do {
            switch (GenRandom()) {
                case 0:
                    move = new Vector2(0, 1);
                    potentialPosition = _rigidBody.position + move;
                    Direction = BardEnums.Directions.North;
                    IsWalking = true;
                    break;
                case 1:
                    move = new Vector2(0, -1);
                    potentialPosition = _rigidBody.position + move;
                    Direction = BardEnums.Directions.South;
                    IsWalking = true;
                    break;
                case 2:
                    move = new Vector2(-1, 0);
                    potentialPosition = _rigidBody.position + move;
                    Direction = BardEnums.Directions.West;
                    IsWalking = true;
                    break;
                case 3:
                    move = new Vector2(1, 0);
                    potentialPosition = _rigidBody.position + move;
                    Direction = BardEnums.Directions.East;
                    IsWalking = true;
                    break;
                default:
                    break;
            }
        } while (Vector2.Distance(potentialPosition, _startingLoc) > rangeLimit
            && Vector2.Distance(potentialPosition, _startingLoc) >= Vector2.Distance(_rigidBody.position, _startingLoc));
        return move;
    }
}
