/*
 * Walks an NPC back and forth along one axis, one unit every delay seconds, between its start and
 * a point distance units away, and passes each step's facing to the animator. The movement
 * coroutine picks the axis from horizontal. moveHorizontal and moveVertical track the offset in
 * _currentDist and flip increment at either end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCMoveInLine : MonoBehaviour {
    public float distance;
    public float delay;
    public bool horizontal;
    private bool increment;
    /// <summary>
    /// Units travelled from the start along the chosen axis.
    /// </summary>
    private float _currentDist = 0;

    public bool IsWalking = false;

    public BardEnums.Directions Direction = BardEnums.Directions.None;

    public NPCAnimatorScript NPCAnimator;
    private Rigidbody2D _rigidBody;

    // Use this for initialization
    void Start () {
        increment = true;
        NPCAnimator = GetComponentInChildren<NPCAnimatorScript>();
        _rigidBody = GetComponent<Rigidbody2D>();
        StartCoroutine(movement());
    }

    IEnumerator movement() {
        while (Application.isPlaying) {
            yield return new WaitForSeconds(delay);

            if (horizontal) {
                _rigidBody.MovePosition(_rigidBody.position + moveHorizontal());
            } else {
                _rigidBody.MovePosition(_rigidBody.position + moveVertical());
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
    
    Vector2 moveHorizontal() {
        Vector2 move = Vector2.zero;
        if (increment) {
            Direction = BardEnums.Directions.East;
            move = new Vector2(1, 0);
            _currentDist += 1;
            // Turning relies on exact equality, so distance needs to be a positive whole number.
            // Example with distance 3: east steps take _currentDist to 1, 2 and 3 and flip, then
            // west steps return it to 0 and flip again.
            if (_currentDist == distance) {
                increment = !increment;
            }
        } else {
            Direction = BardEnums.Directions.West;
            move = new Vector2(-1, 0);
            _currentDist -= 1;
            if (_currentDist == 0) {
                increment = !increment;
            }
        }
        return move;
    }

    Vector2 moveVertical() {
        Vector2 move = Vector2.zero;
        // Works like moveHorizontal, with north as the outward direction and south for the return.
        if (increment) {
            Direction = BardEnums.Directions.North;
            move = new Vector2(0, 1);
            _currentDist += 1;
            if (_currentDist == distance) {
                increment = !increment;
            }
        } else {
            Direction = BardEnums.Directions.South;
            move = new Vector2(0, -1);
            _currentDist -= 1;
            if (_currentDist == 0) {
                increment = !increment;
            }
        }
        return move;
    }
}
