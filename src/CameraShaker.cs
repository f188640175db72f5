/*
 * Shakes a camera by moving the x position of its viewport rect. Awake records the resting
 * position and registers the instance as Current for the static shake call; crit actions also
 * start a shake. Update adds an offset each frame for duration seconds of unscaled time, then
 * snaps back to the resting position.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    [HideInInspector]
    public Camera   thisCamera;

    public float    duration;
    public float    amplitude;

    public float    frequency;

    bool            isShaking = false;
    float           durationElapsed = 0;
    Vector3         position0;

    public static   CameraShaker Current = null;

    float           phase = 0;

    public static void shake()
    {
        if (Current) Current.startShaking();
    }
    // Use this for initialization
    void Awake()
    {
        Current = this;
        thisCamera = GetComponent<Camera>();
        // Resting position captured once; each shake ends by restoring it.
        position0 = getPosition();
    }

    void Start()
    {
        BattleHandler.Instance.OnActionPerformed += Instance_OnActionPerformed;
    }

    void Instance_OnActionPerformed(BattleSlotBase caster, BattleSlotBase target, Saga.Database.Entities.Action action, SkillPerformFlag flag, float power)
    {
        if((flag & SkillPerformFlag.Crit) != 0)
        {
            startShaking();
        }
    }
    void OnDestroy()
    {
        if (Current == this) Current = null;
    }

    // Update is called once per frame
    void Update()
    {
        if(isShaking)
        {
            // Unscaled time keeps the shake running at the same pace when the time scale is
            // changed or zero.
            durationElapsed += Time.unscaledDeltaTime;
            // Normalised progress from 0 to 1; e.g. duration 0.5 and 0.25 s elapsed gives t 0.5.
            float   t = Mathf.Clamp01(durationElapsed / duration);

            // The envelope amplitude*t never exceeds amplitude for t up to 1, so it grows
            // linearly: amplitude 0.02 at t 0.5 gives 0.01.
            float   x = Mathf.Sin(2 * Mathf.PI * t * frequency + phase) * Mathf.PingPong(amplitude * t, amplitude);
            float   y = Mathf.Sin(2 * Mathf.PI * t * frequency + phase) * Mathf.PingPong(amplitude * t, amplitude);

            // Offsets add to the current position each frame, so drift builds up until the final
            // reset.
            setPosition(getPosition() + new Vector3(x, y, 0));

            if(t == 1)
            {
                isShaking = false;
                setPosition(position0);
            }
        }
    }

    public void startShaking()
    {
        // A shake already running is not restarted or extended.
        if(!isShaking)
        {
            isShaking = true;
            durationElapsed = 0;

            // Random phase makes successive shakes start at different points of the wave.
            phase = Random.Range(0, 2 * Mathf.PI);
        }
    }

    void setPosition(Vector3 position)
    {
        Rect    r = thisCamera.rect;
        // Only x is moved; the rect keeps its y.
        r.position = new Vector2(position.x, r.position.y);
        thisCamera.rect = r;
    }

    Vector3 getPosition()
    {
        return thisCamera.rect.position;
    }
}
