/*
 * Drives the top menu bar: it switches between the back button and the stamina layout, fades the
 * three social buttons in or out, and fills the level, gem and stamina displays from server status
 * data. RequestData queues a status request with the player ID. It also queues a daily generation
 * request when the target chamber is "Map" or "ShopUnits". It then passes a completion delegate to
 * the caller's callback. When that delegate runs, it applies the data through UpdateStatusBar,
 * shows the social buttons when going to the map, marks the scene ready and sets IsReady. The
 * static self is set in Awake and cleared in OnDestroy, and other top-menu components read Info
 * through it.
 */
using UnityEngine;
using System;
using AE;
/// <summary>
/// Модель верхнего меню
/// </summary>
public class AETopMenu : MonoBehaviour
{
	public enum Mode { BackMode, StaminaMode }
	public Mode mode;
	public GameObject bt_back, stamina_layout;
	public AETopMenuNotifyHandler notifyHandler;

    public static AE.voidEmpty OnLeaveSceneDelegated;

	/// <summary>
	/// The social buttons are found through the button registry, so their Awake must have run
	/// first. Each fade takes 0.5 s. On fade-in the three buttons start at 0 s, 0.125 s and 0.25 s.
	/// Fade-out uses the same stagger in reverse order.
	/// </summary>
	void ToogleVisibleButtons(bool visible)
	{
		var bt_fb = AETopMenuButton.FindByAction(AETopMenuButton.Action.GoFacebook).transform;
		var bt_tw = AETopMenuButton.FindByAction(AETopMenuButton.Action.GoTwitter).transform;
		var bt_yt = AETopMenuButton.FindByAction(AETopMenuButton.Action.GoYoutube).transform;
		float time = 0.5f;
		if (visible)
		{
			bt_fb.gameObject.SetActive(true);
			bt_tw.gameObject.SetActive(true);
			bt_yt.gameObject.SetActive(true);
			AE.Tween.Create(bt_fb, AE.TweenParam.tk2dSpriteColor, time).Range(Color.clear, Color.white).LerpMode(TweenMode.SlowEnd).Start();
			AE.Tween.Create(bt_tw, AE.TweenParam.tk2dSpriteColor, time).Range(Color.clear, Color.white).LerpMode(TweenMode.SlowEnd).Delayed(time * 0.250f).Start();
			AE.Tween.Create(bt_yt, AE.TweenParam.tk2dSpriteColor, time).Range(Color.clear, Color.white).LerpMode(TweenMode.SlowEnd).Delayed(time * 0.500f).Start();
			// The notify list is shown and rebuilt together with the social buttons. UpdateItems
			// reads AETopMenu.self.Info, so Info must already be set.
			notifyHandler.gameObject.SetActive(true);
			notifyHandler.UpdateItems();
		}
		else
		{
			notifyHandler.gameObject.SetActive(false);
			AE.Tween.Create(bt_yt, AE.TweenParam.tk2dSpriteColor, time).Range(Color.white, Color.clear).LerpMode(TweenMode.SlowEnd).Start();
			AE.Tween.Create(bt_tw, AE.TweenParam.tk2dSpriteColor, time).Range(Color.white, Color.clear).LerpMode(TweenMode.SlowEnd).Delayed(time * 0.250f).Start();
			AE.Tween.Create(bt_fb, AE.TweenParam.tk2dSpriteColor, time).Range(Color.white, Color.clear).LerpMode(TweenMode.SlowEnd).Delayed(time * 0.500f).Start();
			// Deactivation waits for the last fade-out, delayed by half the tween time, to end.
			// Returning false makes the callback run once.
			AE.TweenEngine.Instance.InvokeDelayed(delegate()
			                                      {
				bt_fb.gameObject.SetActive(false);
				bt_tw.gameObject.SetActive(false);
				bt_yt.gameObject.SetActive(false);
				return false;
			}, time * 1.5f);
		}
	}
	/// <summary>
	/// Устанавливает Мод меню: маленькое, либо большое со стаминой
	/// </summary>
	/// <param name="mode">Mode.</param>
	public void SetMode(Mode mode)
	{
		// The two modes exclude each other: each case turns one object on and the other off.
		switch (mode)
		{
			case Mode.BackMode:
				stamina_layout.SetActive(false);
				bt_back.SetActive(true);
				break;
			case Mode.StaminaMode:
				stamina_layout.SetActive(true);
				bt_back.SetActive(false);
				break;
		}
	}
	/// <summary>
	/// Holds the last status data received, so a response without status data leaves the previous
	/// values in place.
	/// </summary>
	public RequestStatusBarInfo.RequestStatusBarInfoResult Info { get; private set; }
	public static bool IsReady { get; private set; }
    public static bool TrackReady { get; private set; }
	public void UpdateStatusBar()
	{
		// A null StatusBarInfo never clears Info. If no data has ever arrived, the method returns
		// before touching any display.
		if(UnifiedRequest.Data.StatusBarInfo != null)
		{
			Info = UnifiedRequest.Data.StatusBarInfo;
		}
		if (Info == null)
			return;
		AETopMenuLevel.self.UpdateData();
		AETopMenuGems.self.UpdateGems((int)Info.gems);
		var cld = Info.GetCurrentLevelData();
		StaminaManager.Instance.StaminaMax = Info.GetCurrentLevelData().stamina_max;
		// The regeneration rate is the inverse of seconds per point: 30 seconds per stamina gives
		// 1/30, about 0.033 per second.
		StaminaManager.Instance.StaminaPerSec = 1f / cld.sec_per_stamina;
		// Stamina is filled to the level maximum only on the very first run recorded in user
		// prefs. Later runs keep the stamina manager's own value.
		if(!UserPrefs.GetBoolWithKey(UserPrefsKey.key_stamina_set_first_time))
		{
			UserPrefs.SetBoolWithKey(UserPrefsKey.key_stamina_set_first_time, true);
			StaminaManager.Instance.Stamina = Info.GetCurrentLevelData().stamina_max;
		}
	}
	
	
	
	void Awake()
	{
		self = this;
		// These flags are static and outlive the scene, so every new menu instance resets them
		// here.
		IsReady = false;
		TrackReady = false;
		gameObject.AddComponent<TutorialBehaviour>();
	}
	void OnDestroy()
	{
		self = null;
		// Once this delegate is cleared, the back button falls back to loading the last level,
		// unless the next scene sets the delegate again.
		OnLeaveSceneDelegated = null;
	}
	public static AETopMenu self = null;
	public void RequestData(voidVoidEmpty onReceiveData)
	{
		var startTime = Utils.Miliseconds;
		// TrackReady stays true from this call until the completion delegate runs, and IsReady
		// becomes true only at that point.
		TrackReady = true;
		// With the shared data cleared, UpdateStatusBar can only use what this request returns, or
		// the earlier Info.
		UnifiedRequest.Data = null;
		var showSocial = Chamber.GoingToChamberID.Equals("Map");
		// When leaving for any chamber other than the map, the social buttons hide right away.
		// When going to the map, they appear only after the data arrives.
		if(!showSocial)
		{
			ToogleVisibleButtons(showSocial);
		}
		if(Chamber.GoingToChamberID.Equals("Map") ||
		   Chamber.GoingToChamberID.Equals("ShopUnits"))
		{
			UnifiedRequest.Instance.AppendRequest(RequestMode.MercenariesDailyGeneration);
		}
		UnifiedRequest.Instance.AppendRequest(RequestMode.StatusBarInfo);
		UnifiedRequest.Instance.AppendInputField(InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
		// Requests are only queued here, and the version check is registered to run on completion.
		// This method sends nothing itself.
		UnifiedRequest.Instance.OnComplete(delegate(UnifiedRequest.Output data)
		{
			VersionChangesChecker.Instance.Check(data.StatusBarInfo);
		});
		// With a null callback, nothing applies the data, marks the scene ready or sets IsReady.
		if (onReceiveData != null)
		{
			onReceiveData(delegate
			{
				UpdateStatusBar();
				if(showSocial)
				{
					ToogleVisibleButtons(showSocial);
				}
				IScene.CurrentScene.setReady();
				// Logs the milliseconds elapsed between the request call and the data being
				// applied.
				AE.Utils.print(" <color=#0000ff> [" + Application.loadedLevelName + "] SCENE LOADED. TIME FOR ALL INITIAL REQUESTS : " + 
			                 (AE.Utils.Miliseconds - startTime) + " ms! </color>");
				IsReady = true;
                TrackReady = false;
			});
		}
		onReceiveData = null;
	}
}
