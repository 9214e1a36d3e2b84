/*
 * Plain value holder; Energy starts at 1 and Day at 1.
 */
using UnityEngine;

public class SceneData : MonoBehaviour
{
    public float Fame;
    public float Happiness;
    public float Energy = 1f;
    public int Day = 1;
}
