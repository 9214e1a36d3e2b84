/*
 * Dims a light linearly from intensity 4 down to 0 over maxTime seconds, counted from Awake.
 */
using UnityEngine;

public class FadeLight : MonoBehaviour {

    public Light lightToDim;

    public float maxTime = 30;
    private float mStartTime;
    private float mEndTime;

    void Awake()
    {
        mStartTime = Time.time;
        mEndTime = mStartTime + maxTime;
    }
    // Update is called once per frame
    void Update () 
    {
        if(lightToDim)
        {
            // With the ends reversed, InverseLerp gives 1 at Awake and 0 at the end, clamped
            // between the two. With maxTime 30, after 15 seconds it yields 0.5, so intensity 2.
            lightToDim.intensity = Mathf.InverseLerp(mEndTime, mStartTime, Time.time) * 4.0f; //we make the max intensity 4 but it could be anything!
        }
    }
}
