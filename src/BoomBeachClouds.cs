/*
 * Each left mouse press toggles a set of clouds. On show, the four left and four right Transforms
 * tween from -p1 and p1 respectively to p2 with SlowEnd easing. On hide, they tween back out with
 * SlowStart easing. On hide, clouds 1 and 2 wait 0.3 and 0.6 of animTime, so with their 0.7 and
 * 0.4 durations they finish together with cloud 0 at animTime, and cloud 3 finishes at 1.1 times
 * animTime.
 */
using UnityEngine;

public class BoomBeachClouds : MonoBehaviour
{

    public float animTime = 1f;

    /// <summary>
    /// This is the right clouds' start; the left clouds use its negation, (-20, -20, 0.01).
    /// </summary>
    public Vector3 p1 = new Vector3(20, 20, -0.01f);
    public Vector3 p2 = new Vector3(0f, 0f, -0.01f);

    /// <summary>
    /// Both arrays need at least four entries, because Update uses only indexes 0 to 3.
    /// </summary>
    public Transform[] left;
    public Transform[] right;

    /// <summary>
    /// Starts false, so the first click shows the clouds.
    /// </summary>
    private bool visible = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            visible = !visible;
            if (visible)
            {
                // Showing uses no delays, so the clouds arrive at 0.4, 0.7, 1 and 1.1 times
                // animTime. The fixed start points mean a click during a tween snaps the clouds
                // back to their start.
                AE.Tween.Create(left[0], AE.TweenParam.Position, animTime).Range(-p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(left[1], AE.TweenParam.Position, animTime * 0.7f).Range(-p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(left[2], AE.TweenParam.Position, animTime * 0.4f).Range(-p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(left[3], AE.TweenParam.Position, animTime * 1.1f).Range(-p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();

                AE.Tween.Create(right[0], AE.TweenParam.Position, animTime).Range(p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(right[1], AE.TweenParam.Position, animTime * 0.7f).Range(p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(right[2], AE.TweenParam.Position, animTime * 0.4f).Range(p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
                AE.Tween.Create(right[3], AE.TweenParam.Position, animTime * 1.1f).Range(p1, p2).LerpMode(AE.TweenMode.SlowEnd).Start();
            }
            else
            {
                AE.Tween.Create(left[0], AE.TweenParam.Position, animTime).Range(p2, -p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(left[1], AE.TweenParam.Position, animTime * 0.7f).Delayed(animTime * 0.3f).Range(p2, -p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(left[2], AE.TweenParam.Position, animTime * 0.4f).Delayed(animTime * 0.6f).Range(p2, -p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(left[3], AE.TweenParam.Position, animTime * 1.1f).Range(p2, -p1).LerpMode(AE.TweenMode.SlowStart).Start();

                AE.Tween.Create(right[0], AE.TweenParam.Position, animTime).Range(p2, p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(right[1], AE.TweenParam.Position, animTime * 0.7f).Delayed(animTime * 0.3f).Range(p2, p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(right[2], AE.TweenParam.Position, animTime * 0.4f).Delayed(animTime * 0.6f).Range(p2, p1).LerpMode(AE.TweenMode.SlowStart).Start();
                AE.Tween.Create(right[3], AE.TweenParam.Position, animTime * 1.1f).Range(p2, p1).LerpMode(AE.TweenMode.SlowStart).Start();
            }
        }
    }

}
