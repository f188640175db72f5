/*
 * A single entry in the top-menu notification list. It shows an icon, a red count badge and an
 * optional countdown, and passes clicks to its handler. Each action is tied to an unlock
 * achievement, and while that achievement is locked the icon is hidden behind a lock. The first
 * time the entry is seen unlocked, the lock animates away, the icon fades in and a tutorial hand
 * points at it. Pressing the entry pushes its body sideways in a random direction.
 */
using UnityEngine;
using System.Collections;

public class AETopMenuNotifyItemUI : AE.Button
{
	public enum Action {Lottery, Mercenaries}

	public AETopMenuNotifyHandler handler;
	public RedNotifier red;
	public GameObject red_bg;
	public TMPro.TextMeshPro lb_timer;
	public tk2dBaseSprite icon;
	public LockAnim lock_anim;
	private Rigidbody2D rb2D;
	private AETopMenuNotifyHandler.Item item;
	private AE.AchievementIndex index;
	protected override void Awake()
	{
		base.Awake();
		rb2D = GetComponent<Rigidbody2D>();
	}
	protected override void OnDown()
	{
		base.OnDown();
		rb2D.AddForce(((Random.value < 0.5f) ? Vector2.left : Vector2.right) * 2f, ForceMode2D.Impulse);
	}
	protected override void OnClick()
	{
		base.OnClick();
		// A click goes through when no achievement gates the entry or when the gating achievement
		// is unlocked.
		if(index != AE.AchievementIndex.None && AE.AchievementsManager.Instance.IsUnlocked(index) ||
		   index == AE.AchievementIndex.None)
		{
			handler.ButtonClick(item.action);
		}
	}
	public void SetItem(AETopMenuNotifyHandler.Item item)
	{
		this.item = item;
		red_bg.SetActive(false);
		icon.SetSprite(item.icon);
		if(item.count > 0)
		{
			red.AnimateNumber(item.count);
		}
		else
		{
			red.gameObject.SetActive(false);
		}
		lb_timer.transform.parent.gameObject.SetActive(item.timeLeft > 0);
		// Any countdown from the previous item is stopped first, so each entry runs only one
		// timer.
		StopCoroutine("coTimer");
		if(item.timeLeft > 0)
		{
			StartCoroutine("coTimer");
		}
		switch (item.action)
		{
		case AETopMenuNotifyItemUI.Action.Mercenaries:
			index = AE.AchievementIndex.UnlockMercenaries;
			break;
		case AETopMenuNotifyItemUI.Action.Lottery:
			index = AE.AchievementIndex.UnlockLottery;
			break;
		}
		if(index != AE.AchievementIndex.None)
		{
			if(!AE.AchievementsManager.Instance.IsUnlocked(index))
			{
				lock_anim.Show(false, 0f);
				icon.gameObject.SetActive(false);
			}
			else if(AE.AchievementsManager.Instance.IsUnlocked(index))
			{
				if(AE.AchievementsManager.Instance.IsAnimated(index))
				{
					lock_anim.gameObject.SetActive(false);
					icon.gameObject.SetActive(true);
				}
				else
				{
					lock_anim.Show(true, 0.5f);
					icon.gameObject.SetActive(true);
					AE.Utils.Fade(icon.transform, false, 0f, 0f);
					AE.Utils.Fade(icon.transform, true, 1f, 0.5f);
					// Marking the achievement as animated makes the unlock reveal play only once.
					// Later calls just show the icon.
					AE.AchievementsManager.Instance.MarkAsAnimated(index);
					TutorialHandControl.Instance.PointAt(trans.position + Vector3.forward * -0.010f, 1f);
				}
			}
		}
	}
	IEnumerator coTimer()
	{
		// Counts milliseconds down by 1000 once per second.
		while(item.timeLeft >= 0)
		{
			// 3,725,000 ms gives 3725 s, which is shown as 01:02:05.
			int total = (int)(item.timeLeft * 0.001f);
			int h = Mathf.FloorToInt(total / 3600f); total -= h * 3600;
			int m = Mathf.FloorToInt(total / 60f); total -= m * 60;
			int s = total;
			lb_timer.text = string.Format("{0}:{1}:{2}", h < 10 ? "0" + h : h.ToString(), m < 10 ? "0" + m : m.ToString(), s < 10 ? "0" + s : s.ToString());
			yield return new WaitForSeconds(1f);
			item.timeLeft -= 1000;
		}
		// When a mercenaries countdown ends, their count and time are zeroed in the shared status
		// data. The list is then rebuilt, which drops this entry.
		switch(item.action)
		{
		case AETopMenuNotifyItemUI.Action.Mercenaries:
			AETopMenu.self.Info.mercsCount = 0;
			AETopMenu.self.Info.mercsTimeLeft = 0;
			AETopMenu.self.notifyHandler.UpdateItems();
			break;
		}
	}
}
