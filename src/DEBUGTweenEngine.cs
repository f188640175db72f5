/*
 * Exercises AE.Tween wrap modes and overlapping tweens. In Start, t3 gets an endless ping-pong
 * move and a looping rotation. In Update, every 100th frame sends t1 toward a random point within
 * 5 units, and every 300th frame gives t2 a random scale.
 */
using UnityEngine;

public class DEBUGTweenEngine : MonoBehaviour
{

    public Transform t1, t2, t3;

    void Start()
    {
        AE.Tween.Create(t3, AE.TweenParam.Position, 5f)
               .Range(new Vector3(-5f, 10f, 0f), new Vector3(5f, -10f, 0f))
               .WrapMode(AE.TweenWrapMode.PingPong)
               .Start();

        AE.Tween.Create(t3, AE.TweenParam.Rotation, 5f)
                .RangeEnd(Vector3.one * 360)
                .WrapMode(AE.TweenWrapMode.Loop)
               .Start();
    }

    void Update()
    {
        if (Time.frameCount % 100 == 0)
            AE.Tween.Create(t1, AE.TweenParam.Position, 1f)
                .RangeEnd(Random.insideUnitCircle * 5f)
               .Start();
        if (Time.frameCount % 300 == 0)
            AE.Tween.Create(t2, AE.TweenParam.Scale, 1f)
                .RangeEnd(Random.insideUnitSphere)
               .Start();
    }
}
