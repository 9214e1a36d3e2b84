/*
 * Moves the player one whole unit per step from W, S, A and D input, at most once per cooldown,
 * and copies its facing and walking state into a child NPCAnimatorScript. Update adds frame time
 * to a timer. When the timer passes cooldownMovement, Movement takes the step, drives the
 * footsteps source and resets the timer.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {
    /// <summary>
    /// Seconds between steps. At 60 frames per second the timer first exceeds 0.15 after about ten
    /// frames, which gives roughly six steps per second while a key is held.
    /// </summary>
    public float cooldownMovement = 0.15f;
    private float _timePassed;
    public AudioSource footsteps;

    public BardEnums.Directions Direction = BardEnums.Directions.None;
    public bool IsWalking = false;
    public NPCAnimatorScript NPCAnimator;
    private Rigidbody2D _rigidBody;

    // Use this for initialization
    void Start () {
        NPCAnimator = GetComponentInChildren<NPCAnimatorScript>();
        _rigidBody = GetComponent<Rigidbody2D>();
        _timePassed = 0;
    }
	
	// Update is called once per frame
	void Update () {
        _timePassed = _timePassed + Time.deltaTime;

        // The animator is updated both before and after a possible step, so it sees the new
        // direction and walking flag in the same frame the step is taken.
        TryUpdateAnimator();

        if (_timePassed > cooldownMovement) {
            Movement();
        }

        TryUpdateAnimator();
    }

    public void TryUpdateAnimator() {
        if (NPCAnimator == null) {
            return;
        }
        NPCAnimator.IsWalking = IsWalking;
        NPCAnimator.Direction = Direction;
    }

    void Movement() {

        if (!footsteps.isPlaying) {
            footsteps.Play();
        }

        // Only one key counts per step, and the keys are checked in the order W, S, A, D. Holding
        // W and D together therefore moves north.
        if (Input.GetKey(KeyCode.W)) {
            Debug.Log("Button Press UP");
            _rigidBody.MovePosition(_rigidBody.position + new Vector2(0, 1));
            Direction = BardEnums.Directions.North;
            IsWalking = true;
        } else if (Input.GetKey(KeyCode.S)) {
            Debug.Log("Button Press DOWN");
            _rigidBody.MovePosition(_rigidBody.position + new Vector2(0, -1));
            Direction = BardEnums.Directions.South;
            IsWalking = true;
        } else if (Input.GetKey(KeyCode.A)) {
            Debug.Log("Button Press LEFT");
            _rigidBody.MovePosition(_rigidBody.position + new Vector2(-1, 0));
            Direction = BardEnums.Directions.West;
            IsWalking = true;
        } else if (Input.GetKey(KeyCode.D)) {
            Debug.Log("Button Press RIGHT");
            _rigidBody.MovePosition(_rigidBody.position + new Vector2(1, 0));
            Direction = BardEnums.Directions.East;
            IsWalking = true;
        } else {
            // With no key held, the position is rounded to whole units, which puts the player back
            // on the grid the unit steps assume, and the walking flag is cleared.
            transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
            IsWalking = false;
            footsteps.Stop();
        }
        // The timer is reset on every call, whether or not a key was held.
        _timePassed = 0;
    }
}
