// Stand-in for the LeanTween tween library, not the library: scale and rotate tweens toward a
// target, stepped linearly each frame, once or back and forth for ever.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LeanTween's own LeanTweenType also names easing curves and other loop kinds; this stub keeps
/// only once and pingPong, and every tween here moves linearly.
/// </summary>
public enum LeanTweenType { once, pingPong }

public class LTDescr {
    public LeanTweenType loopType;
    internal Transform target;
    internal bool rotate;
    internal Vector3 from, to;
    internal float time, passed;

    /// <summary>False once the tween has ended.</summary>
    internal bool Step() {
        if (target == null) return false;
        passed += Time.deltaTime;
        float t = loopType == LeanTweenType.pingPong ? Mathf.PingPong(passed / time, 1) : Mathf.Clamp01(passed / time);
        Vector3 value = from + (to - from) * t;
        if (rotate) target.eulerAngles = value;
        else target.localScale = value;
        return loopType == LeanTweenType.pingPong || passed < time;
    }
}

public class LeanTween : MonoBehaviour {
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => Add(rect, false, to, time);

    public static LTDescr scale(GameObject obj, Vector3 to, float time) => Add(obj.transform, false, to, time);

    public static LTDescr rotate(RectTransform rect, Vector3 to, float time) => Add(rect, true, to, time);

    public static LTDescr rotate(GameObject obj, Vector3 to, float time) => Add(obj.transform, true, to, time);

    static LTDescr Add(Transform target, bool rotate, Vector3 to, float time) {
        if (runner == null) {
            tweens.Clear();
            runner = new GameObject("LeanTween").AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { target = target, rotate = rotate, from = rotate ? target.eulerAngles : target.localScale, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    void Update() => tweens.RemoveAll(t => !t.Step());
}
