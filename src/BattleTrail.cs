/*
 * Projectile or trail effect that, when disabled, spawns its impact prefab at its last position.
 * The prefab comes from the manager on the same object's PrefabManagerItem and is parented to
 * target; if the spawned object also carries a BattleTrail, it is deactivated after that trail's
 * speedScale.
 */
using UnityEngine;

public class BattleTrail : MonoBehaviour
{
    [Tooltip("Time this effect will be active")]
    public float speedScale = 1;

    [Tooltip("If set this effect will spawn as a projectile")]
    public bool             isTraveling = true;
    [Tooltip("If set this projectile will not move towards the target")]
    public bool             dontMoveProjectile = false;
    [Tooltip("Not yet implemented")]
    public bool             applyAsContinuousEffect = false;

    [RangedTooltip("How much the trail will be curved", 0f, 1f)]
    public float trailCurveSizeMultiplier = 1;

    public string           impactPrefab;

    [HideInInspector]
    public Transform        target = null;

    /// <summary>
    /// Runs whenever the object is disabled, so an impact spawns at each deactivation, not only on
    /// arrival.
    /// </summary>
    void OnDisable()
    {
        if(hasImpact)
        {
            PrefabManagerItem   p = GetComponent<PrefabManagerItem>();
            if (p && p.manager)
            {
                GameObject  go = p.manager.create(impactPrefab, transform.position);
                if(go)
                {
                    // A null target leaves the impact at the root of the scene.
                    go.transform.SetParent(target);
                    go.SetActive(true);

                    BattleTrail trail = go.GetComponent<BattleTrail>();

                    if (trail != null)
                        DeactivateWithDelay.CreateOrAdd(go, trail.speedScale);
                }
            }
        }
    }

    public bool hasImpact
    {
        get
        {
            return !string.IsNullOrEmpty(impactPrefab);
        }
    }
}
