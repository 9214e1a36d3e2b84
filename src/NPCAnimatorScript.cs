/*
 * Animates a four-direction sprite sheet on a fixed timer. Every Speed seconds, if the owner is
 * walking, AlwaysAnimate is set or the facing has changed, it shows the next of three frames for
 * the current direction. Movement components write IsWalking and Direction, and this class only
 * reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCAnimatorScript : MonoBehaviour {
    public bool AlwaysAnimate;
    public bool IsWalking;
    public BardEnums.Directions Direction = BardEnums.Directions.None;
    private BardEnums.Directions _lastDirection = BardEnums.Directions.None;
    public int Frame = 0;
    public float Speed = 0.2f;
    public float CalculatedTime = 0f;

    /// <summary>
    /// Needs at least twelve sprites, three per direction: South 0 to 2, West 3 to 5, East 6 to 8
    /// and North 9 to 11.
    /// </summary>
    public Sprite[] Sprites;
    public SpriteRenderer ActiveSprite;
    
    // Use this for initialization
    public void Start() {
        ActiveSprite = GetComponent<SpriteRenderer>();
        StartCoroutine(SlowUpdate());
    }

    private IEnumerator SlowUpdate() {
        while (Application.isPlaying) {
            yield return new WaitForSeconds(Speed);
            
            // A change of Direction forces one update even when idle, so a turn shows at once.
            if (AlwaysAnimate || IsWalking || _lastDirection != Direction) {
                int directionalOffset = 0;

                switch (Direction) {
                    // 9,10,11
                    case BardEnums.Directions.North:
                        directionalOffset = 9;
                        break;

                    // 6,7,8
                    case BardEnums.Directions.East:
                        directionalOffset = 6;
                        break;

                    // 0,1,2
                    case BardEnums.Directions.South:
                        directionalOffset = 0;
                        break;

                    // 3,4,5
                    case BardEnums.Directions.West:
                        directionalOffset = 3;
                        break;

                    // Default South
                    case BardEnums.Directions.None:
                        directionalOffset = 0;
                        // With no direction and no forced animation, the first South frame is
                        // shown as the standing pose.
                        if (!AlwaysAnimate) {
                            Frame = 0;
                        }
                        break;
                }

                // Example: facing East at Frame 1 shows Sprites[7] and sets CalculatedTime to
                // 0.07.
                CalculatedTime = (directionalOffset + Frame) / 100.0f;
                ActiveSprite.sprite = Sprites[directionalOffset + Frame];

                Frame++;

                if (Frame >= 3) {
                    Frame = 0;
                }

                _lastDirection = Direction;
            }
        }
    }
}
