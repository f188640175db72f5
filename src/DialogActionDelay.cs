/*
 * Dialog action that finishes after a fixed delay: Start resets the timer, and Update adds frame
 * time and calls End once totalTime is reached.
 */
using UnityEngine;

using Saga;

public class DialogActionDelay : IDialogAction
{
    public float totalTime = 1.0f;
    public float elapsedTime = 1.0f;

    public override void Start()
    {
        base.Start();
        elapsedTime = 0.0f;
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        elapsedTime += dt;

        if (elapsedTime >= totalTime)
        {
            End();
        }
    }

    public override void Read(System.Xml.XmlElement element)
    {
        base.Read(element);

        // 2 seconds is the fallback passed for the time attribute.
        totalTime = Saga.Utils.Convert.toFloat(element.GetAttribute("time"), 2.0f);
    }
}
