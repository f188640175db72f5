/*
 * Shows the squad level, the rank icon and an experience bar in the top menu. The bar is a mask
 * whose width shrinks as progress grows. UpdateData reads AETopMenu.self.Info and animates the
 * mask width over about half a second.
 */
using UnityEngine;
using System.Collections;

public class AETopMenuLevel : MonoBehaviour
{
	public TMPro.TextMeshPro lb_level;
	public tk2dUIMask mask;
	public tk2dBaseSprite rank;
	public static AETopMenuLevel self;
	void Awake()
	{
		self = this;
	}
	void OnDestroy()
	{
		self = null;
	}
	IEnumerator coUpdateMask(float targetWidth)
	{
		float startWidth = mask.size.x;
		float step = 0f;
		while (step != 1f)
		{
			// Step grows by twice the frame time and is clamped. It reaches exactly 1 after about
			// 0.5 s, which ends the loop.
			step = Mathf.Clamp01(step + Time.deltaTime * 2f);
			Vector2 size = mask.size;
			size.x = Mathf.Lerp(startWidth, targetWidth, step);
			mask.size = size;
			mask.Build();
			yield return new WaitForEndOfFrame();
		}
	}
	public void UpdateData()
	{	
		// Nothing is updated while this object itself is inactive.
		if (gameObject.activeSelf)
		{
			lb_level.text = LocalLang.findTextWithStringId("squad_lvl") + " " + AETopMenu.self.Info.level;
            rank.SetSprite(Ranking.CurrentRank.icon);
			// Lerp clamps progress to 0..1. Progress 0 gives width 8.56, 1 gives 0, and 0.25 gives
			// 6.42.
			float targetWidth = Mathf.Lerp(8.56f, 0f, AETopMenu.self.Info.GetCurrentLevelData().LevelProgress(AETopMenu.self.Info.experienceCurrent));
			StartCoroutine(coUpdateMask(targetWidth));
		}
	}
}
