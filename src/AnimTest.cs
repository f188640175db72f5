/*
 * Draws an IMGUI panel over the left quarter of the screen. Each button starts an AE.Tween demo on
 * its own Transform: position, rotation, smoothed rotation, bouncing scale, SpriteRenderer and
 * tk2dSprite colour, a delayed move alongside a rotation, a back-and-forth bounce and three
 * chained moves. Each tween is built with Create, set up through chained calls such as Range,
 * LerpMode and Delayed, and launched by Start. The screen size is read only once, in Start, so the
 * layout does not follow later resizes.
 */
using UnityEngine;

public class AnimTest : MonoBehaviour
{

    public Transform transPosition;
    public Transform transRotation;
    public Transform transRotationSmooth;
    public Transform transScale;
    public Transform transSpriteColor;
    public Transform transtk2dSpriteColor;
    public Transform transDelay;
    public Transform transInterpolation;
    public Transform transChainAnims;

    float x, y;

    void Start()
    {
        x = Screen.width; y = Screen.height;
    }

    /// <summary>
    /// When false, the next custom interpolation move goes right; when true, it goes left.
    /// </summary>
    bool moveLeft = false;

    void OnGUI()
    {
        // Buttons sit at 2.5% of the width and step down by 7.5% of the height from a start at 5%.
        // On a 1000 x 800 screen the second button's top is at y 100.
        GUI.Box(new Rect(0, 0, x * 0.25f, y), "Animations");

        if (GUI.Button(new Rect(x * 0.025f, y * 0.05f, x * 0.2f, y * 0.05f), "position"))
        {
            // The end is a random point on a sphere of radius 3 around the local origin, not
            // around the current position.
            AE.Tween.Create(transPosition, AE.TweenParam.Position, 1f)
                .Range(transPosition.localPosition, Random.onUnitSphere * 3f)
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.125f, x * 0.2f, y * 0.05f), "rotation"))
        {
            // The target is a random vector of length 360, so each angle ends between -360 and
            // 360.
            AE.Tween.Create(transRotation, AE.TweenParam.Rotation, 1f)
                .Range(transRotation.localEulerAngles, Random.onUnitSphere * 360f)
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.20F, x * 0.2f, y * 0.05f), "rotation smooth"))
        {
            AE.Tween.Create(transRotationSmooth, AE.TweenParam.Rotation, 1f)
                .LerpMode(AE.TweenMode.Smooth)
                .Range(transRotationSmooth.localEulerAngles, Random.onUnitSphere * 360f)
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.275f, x * 0.2f, y * 0.05f), "scale"))
        {
            // The target scale is one plus a unit vector, so each axis ends between 0 and 2.
            AE.Tween.Create(transScale, AE.TweenParam.Scale, 1f)
                .Range(transScale.localScale, Vector3.one + Random.onUnitSphere)
                .LerpMode(AE.TweenMode.Bounce)
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.35f, x * 0.2f, y * 0.05f), "sprite color"))
        {
            // The start colour is read from the object's SpriteRenderer, so that component must be
            // present. The alpha is randomised too, so the sprite can end nearly transparent.
            AE.Tween.Create(transSpriteColor, AE.TweenParam.SpriteRendererColor, 1f)
                .Range(transSpriteColor.GetComponent<SpriteRenderer>().color, new Color(Random.value, Random.value, Random.value, Random.value))
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.425f, x * 0.2f, y * 0.05f), "tk2d sprite color"))
        {
            AE.Tween.Create(transtk2dSpriteColor, AE.TweenParam.tk2dSpriteColor, 1f)
                .Range(transtk2dSpriteColor.GetComponent<tk2dSprite>().color, new Color(Random.value, Random.value, Random.value, Random.value))
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.50f, x * 0.2f, y * 0.05f), "delayed animation"))
        {
            // Both tweens begin together on the same Transform. The move waits 1 second and then
            // runs for 1, while the rotation runs for 2, so the two overlap during the second
            // second.
            AE.Tween.Create(transDelay, AE.TweenParam.Position, 1f)
                .Range(transDelay.localPosition, Random.onUnitSphere * 3f)
                .Delayed(1f)
                .Start();
            AE.Tween.Create(transDelay, AE.TweenParam.Rotation, 2f)
                .Range(transDelay.localEulerAngles, Random.onUnitSphere * 180f)
                .Start();
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.575f, x * 0.2f, y * 0.05f), "custom interpolation"))
        {
            // Moves three units right or left of wherever the object is now, so repeated presses
            // send it back and forth.
            AE.Tween.Create(transInterpolation, AE.TweenParam.Position, 3f)
                .LerpMode(AE.TweenMode.Bounce)
                .Range(transInterpolation.localPosition, transInterpolation.localPosition + (!moveLeft ? Vector3.right : Vector3.left) * 3f)
                .Start();
            moveLeft = !moveLeft;
        }
        if (GUI.Button(new Rect(x * 0.025f, y * 0.65f, x * 0.2f, y * 0.05f), "chain anims"))
        {
            AE.Utils.print("first");
            // Each following tween is created inside the previous one's SetOnFinish callback. The
            // three moves therefore run one after another, and each starts from where the last one
            // ended.
            AE.Tween.Create(transChainAnims, AE.TweenParam.Position, 3f)
                .LerpMode(AE.TweenMode.Bounce)
                .Range(transChainAnims.localPosition, Random.onUnitSphere * 3f)
                .SetOnFinish((AE.Tween anim) =>
                {
                    AE.Utils.print("second");
                    AE.Tween.Create(transChainAnims, AE.TweenParam.Position, 3f)
                    .Range(transChainAnims.localPosition, Random.onUnitSphere * 3f)
                    .SetOnFinish((AE.Tween anim1) =>
                    {
                        AE.Utils.print("third");
                        AE.Tween.Create(transChainAnims, AE.TweenParam.Position, 3f)
                        .LerpMode(AE.TweenMode.Bounce)
                        .Range(transChainAnims.localPosition, Random.onUnitSphere * 3f)
                        .Start();

                    }).Start();
                }).Start();
            // Flipping moveLeft here also changes the direction of the next "custom interpolation" press.
            moveLeft = !moveLeft;
        }
    }

}
