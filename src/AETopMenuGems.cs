/*
 * Shows the player's gem count in the top menu and animates changes to it. Gems is the local
 * count. UpdateGems sets it to an absolute value, and AddGems adds to it through UpdateGems.
 * AddGemsAnimated adds and plays the floating change label between positions the caller gives. The
 * floating label moves between two points and fades out in its second half, while the main label
 * counts from the old value to the new one.
 */
using UnityEngine;

public class AETopMenuGems : MonoBehaviour
{
	public tk2dBaseSprite icon;
	public TMPro.TextMeshPro lb_gems_count;
	public TMPro.TextMeshPro lb_anim_change;
	public tk2dBaseSprite icon_anim_change;
	public static readonly float animTime = 1f;
	public int Gems { get; private set; }
	public static AETopMenuGems self;
	public Vector3 pos_anim_top, pos_anim_bottom;
	
	
	void Awake()
	{
		self = this;
		Gems = 0;
		lb_gems_count.text = Gems.ToString();
		lb_anim_change.color = Color.clear;
		icon_anim_change.color = Color.clear;
	}
	void OnDestroy()
	{
		self = null;
	}
	void anim_change_val(int change, Vector3 pos1, Vector3 pos2)
	{
		// A zero or positive change gets an explicit plus sign: 5 shows "+5", and -3 shows "-3".
		lb_anim_change.text = (change >= 0 ? "+" + change : change.ToString());
		lb_anim_change.color = Color.white;
		icon_anim_change.color = Color.white;
		// A gain moves from the first position to the second, and a loss moves the other way.
		lb_anim_change.transform.localPosition = (change >= 0) ? pos1 : pos2;
		AE.Tween.Create(lb_anim_change.transform, AE.TweenParam.Position, animTime).RangeEnd((change >= 0) ? pos2 : pos1).LerpMode(AE.TweenMode.Smooth).Start();
		// The colour fades wait for half of the one-second animation and then take the other half.
		AE.Tween.Create(lb_anim_change.transform, AE.TweenParam.TextMeshProColor, animTime*0.5f).Delayed(animTime*0.5f).RangeEnd(Color.clear).LerpMode(AE.TweenMode.Smooth).Start();
		AE.Tween.Create(icon_anim_change.transform, AE.TweenParam.tk2dSpriteColor, animTime*0.5f).Delayed(animTime*0.5f).RangeEnd(Color.clear).LerpMode(AE.TweenMode.Smooth).Start();
	}
	public void AddGemsAnimated(int addGems, Vector3 bottom, Vector3 top)
	{
		// A zero add returns without any animation.
		if (addGems == 0)
		    return;
		anim_change_val(addGems, bottom, top);
		int was = Gems;
		Gems += addGems;
		AE.Utils.AnimateLabelNumberText(lb_gems_count, was, Gems);
	}
	public void AddGems(int addGems, bool animated=false)
	{
		if (addGems == 0)
		    return;
		UpdateGems(Gems + addGems, animated);
	}
	public void UpdateGems(int gems, bool animated = false)
	{
		// Setting the current value again does nothing, so no zero-change animation plays.
		if (Gems == gems)
            return;
		int was = Gems;
		if (animated)
			anim_change_val(gems - Gems, pos_anim_bottom, pos_anim_top);
		Gems = gems;
		if (lb_gems_count != null)
		{
			AE.Utils.AnimateLabelNumberText(lb_gems_count, was, Gems);

		}
	}
}
