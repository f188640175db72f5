/*
 * Shows the player's gold in the top menu and animates changes to it, in the same way as the gem
 * display. Gold holds the local count. UpdateGold sets an absolute value, AddGold routes through
 * it, and AddGoldAnimated adds and plays the floating change label at the positions the caller
 * gives. The main label counts from the old amount to the new one, and the floating label rises or
 * falls and then fades.
 */
using UnityEngine;

public class AETopMenuGold : MonoBehaviour
{
	public TMPro.TextMeshPro goldQuantity;
	public TMPro.TextMeshPro lb_anim_change;
	public tk2dBaseSprite icon_anim_change;
	public static readonly float animTime = 1f;
	public int Gold { get; private set; }
	public static AETopMenuGold self;
	public Vector3 pos_anim_top, pos_anim_bottom;
	void Awake()
	{
		self = this;
		Gold = 0;
		// The first text uses the shortened number format. Later changes go through the number
		// animation helper.
		goldQuantity.text = AE.Utils.ShortNumber(Gold);
		lb_anim_change.color = Color.clear;
		icon_anim_change.color = Color.clear;
	}
	void OnDestroy()
	{
		self = null;
	}
	void anim_change_val(int change, Vector3 bottom, Vector3 top)
	{
		lb_anim_change.text = (change >= 0 ? "+" + change : change.ToString());
		lb_anim_change.color = Color.white;
		icon_anim_change.color = Color.white;
		// A gain starts at the bottom and ends at the top. A loss starts at the top and ends at
		// the bottom.
		lb_anim_change.transform.localPosition = (change >= 0) ? bottom : top;
		AE.Tween.Create(lb_anim_change.transform, AE.TweenParam.Position, animTime).RangeEnd((change >= 0) ? top: bottom).LerpMode(AE.TweenMode.Smooth).Start();
		AE.Tween.Create(lb_anim_change.transform, AE.TweenParam.TextMeshProColor, animTime*0.5f).Delayed(animTime*0.5f).RangeEnd(Color.clear).LerpMode(AE.TweenMode.Smooth).Start();
		AE.Tween.Create(icon_anim_change.transform, AE.TweenParam.tk2dSpriteColor, animTime*0.5f).Delayed(animTime*0.5f).RangeEnd(Color.clear).LerpMode(AE.TweenMode.Smooth).Start();
	}
	public void AddGoldAnimated(int addGold, Vector3 bottom, Vector3 top)
	{
		// Unlike AddGold, a zero add is stopped here before any animation.
		if (addGold == 0)
		    return;
		anim_change_val(addGold, bottom, top);
		Gold += addGold;
		if (goldQuantity != null)
		{

	// The count runs from the gold before this add, whatever the label shows now.
	AE.Utils.AnimateLabelNumberText(goldQuantity, Gold - addGold, Gold);
		}
	}
    /// <summary>
    /// A zero add has no effect, because UpdateGold returns on an equal value.
    /// </summary>
    public void AddGold(int addGold, bool animated = false)
    {
        UpdateGold(Gold + addGold, animated);
    }
	public void UpdateGold(int gold, bool animated=false)
	{
        // An unchanged value returns early, so no "+0" label is shown.
        if (Gold == gold)
            return;
		if (animated)
			anim_change_val(gold - Gold, pos_anim_bottom, pos_anim_top);
        int was = Gold;
		Gold = gold;
		if (goldQuantity != null)
		{
			AE.Utils.AnimateLabelNumberText(goldQuantity, was, gold);
		}
	}
}
