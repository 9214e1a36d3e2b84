/*
 * Steps an NPC one unit every delay seconds toward the target object, closing the gap on one axis
 * before the other as XFirst chooses. It passes facing and walking state to the animator. The
 * target's position is read on every step, so a moving target is followed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCWaypoint : MonoBehaviour {
    public GameObject target;
    public float delay;
    public bool XFirst;

    public bool IsWalking = false;

    public BardEnums.Directions Direction = BardEnums.Directions.None;
    public NPCAnimatorScript NPCAnimator;
    private Rigidbody2D _rigidBody;

    // Use this for initialization
    void Start () {
        NPCAnimator = GetComponentInChildren<NPCAnimatorScript>();
        _rigidBody = GetComponent<Rigidbody2D>();
        StartCoroutine(movement());
    }

    IEnumerator movement() {
        while (Application.isPlaying) {
            yield return new WaitForSeconds(delay);

            // Set before each step; the path methods clear it only when the NPC is already at the
            // target.
            IsWalking = true;
            if (XFirst) {
                _rigidBody.MovePosition(_rigidBody.position + findWayXFirst());
            } else {
                _rigidBody.MovePosition(_rigidBody.position + findWayYFirst());
            }
            TryUpdateAnimator();
        }
    }

    public void TryUpdateAnimator() {
        if (NPCAnimator == null) {
            return;
        }
        NPCAnimator.IsWalking = IsWalking;
        NPCAnimator.Direction = Direction;
    }

    /// <summary>
    /// Example: at (0,0) with the target at (2,1), the steps go east, east, north, then zero with
    /// IsWalking false. Stopping needs exact matches on both axes, so the NPC and the target should
    /// be a whole number of units apart.
    /// </summary>
    Vector2 findWayXFirst() {
        if (transform.position.x > target.transform.position.x) {
            Direction = BardEnums.Directions.West;
            return new Vector2(-1, 0);
        } else if (transform.position.x < target.transform.position.x) {
            Direction = BardEnums.Directions.East;
            return new Vector2(1, 0);
        } else if (transform.position.y > target.transform.position.y) {
            Direction = BardEnums.Directions.South;
            return new Vector2(0, -1);
        } else if (transform.position.y < target.transform.position.y) {
            Direction = BardEnums.Directions.North;
            return new Vector2(0, 1);
        } else {
            // On arrival, Direction keeps its last value, so the NPC stays facing the way it came.
            IsWalking = false;
            return Vector2.zero;
        }
    }

    /// <summary>
    /// Works like findWayXFirst, but closes the vertical gap first.
    /// </summary>
    Vector2 findWayYFirst() {
        if (transform.position.y > target.transform.position.y) {
            Direction = BardEnums.Directions.South;
            return new Vector2(0, -1);
        } else if (transform.position.y < target.transform.position.y) {
            Direction = BardEnums.Directions.North;
            return new Vector2(0, 1);
        } else if (transform.position.x > target.transform.position.x) {
            Direction = BardEnums.Directions.West;
            return new Vector2(-1, 0);
        } else if (transform.position.x < target.transform.position.x) {
            Direction = BardEnums.Directions.East;
            return new Vector2(1, 0);
        } else {
            IsWalking = false;
            return Vector2.zero;
        }
    }
}
