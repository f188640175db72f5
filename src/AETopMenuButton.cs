/*
 * A top-menu button that adds itself to a static list on Awake and removes itself on OnDestroy, so
 * FindByAction can find the instance bound to an action. A click branches on that action. It can
 * leave the scene, open the stamina refill, premium currency or profile popup, or open a social
 * page and log an analytics event. The three social buttons start transparent and inactive until
 * AETopMenu shows them and fades them in.
 */
using UnityEngine;

public class AETopMenuButton : AE.Button
{
	public enum Action {
        LeaveScene,                 // 0
        ShowPopupStaminaRefill,     
        ShowPopupPremiumCurrency,
        ShowPopupPlayerInfo,
        GoFacebook,                 // 4         
		GoTwitter,
        GoYoutube                   // 6   
    }

    public Action action;
	public tk2dBaseSprite glow;

    /// <summary>
    /// Returns the first registered button with this action, or null if none is registered. If two
    /// buttons share an action, the one that woke first wins.
    /// </summary>
    public static AETopMenuButton FindByAction(Action action)
    {
        return items.Find(obj => obj.action == action);
    }
	private void set_desc()
	{

	}

    /// <summary>
    /// The list is static, so it spans scenes. Each instance removes itself when destroyed.
    /// </summary>
    static System.Collections.Generic.List<AETopMenuButton> items = new System.Collections.Generic.List<AETopMenuButton>();

	protected override void Awake()
	{
		base.Awake();
		items.Add(this);

		if (action == AETopMenuButton.Action.LeaveScene)
		{
			// The leave-scene button starts with its glow hidden.
			glow.gameObject.SetActive(false);
		}
		if(action == AETopMenuButton.Action.GoFacebook ||
		   action == AETopMenuButton.Action.GoTwitter ||
		   action == AETopMenuButton.Action.GoYoutube)
		{
			// Social buttons start fully transparent, so the menu's fade-in tween begins from
			// clear.
			rend2.color = Color.clear;
			gameObject.SetActive(false);
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		items.Remove(this);
	}
	protected override void OnClick()
	{
		base.OnClick();
		switch (action)
		{
			case AETopMenuButton.Action.LeaveScene:
                // A scene can take over the back action by setting this delegate. Otherwise the
                // last level is loaded.
                if (AETopMenu.OnLeaveSceneDelegated != null)
                {
                    AETopMenu.OnLeaveSceneDelegated();
                }
                else
                {
				    AE.Utils.LoadLastLevel();
                }
				break;
			case AETopMenuButton.Action.ShowPopupStaminaRefill:
				AETopMenuStamina.RefillStaminaRequest();
				break;
			case AETopMenuButton.Action.ShowPopupPremiumCurrency:
				// The purchase popup opens on diamonds in the lottery chamber and on stamina
				// anywhere else.
				BuyPremiumPopUp.Instance.Show(
                    Chamber.CurrentChamberID.Equals("Lottery")
                    ? BuyPremiumPopUp.Mode.Diamonds
                    : BuyPremiumPopUp.Mode.Stamina);
                break;
			case AETopMenuButton.Action.ShowPopupPlayerInfo:
				PlayerProfilePopup.self.Show();
                break;
            case AETopMenuButton.Action.GoFacebook:
                // Each social action opens its page and logs a tap event labelled with the
                // network, with value 0.
                Application.OpenURL("https://www.facebook.com/ExampleGamePage");
                GoogleAnaliticsComponent.Instance.LogEvent("social", "link_tap", "social_facebook", 0);
                break;
            case AETopMenuButton.Action.GoTwitter:
                Application.OpenURL("https://twitter.com/ExampleGameNews");
                GoogleAnaliticsComponent.Instance.LogEvent("social", "link_tap", "social_twitter", 0);
                break;
            case AETopMenuButton.Action.GoYoutube:
                Application.OpenURL("https://www.youtube.com/user/examplestudio");
                GoogleAnaliticsComponent.Instance.LogEvent("social", "link_tap", "social_youtube", 0);
                break;
		}
	}
}
