/*
 * Runs the stamina refill popup. Show fills in the description, the gem price and the button
 * states from the top menu's status data. ButtonClick handles the two popup buttons. A refill is
 * requested from the server only when the local gem count covers the cost. Stamina and gems change
 * locally only when the response reports that the refill happened. The popup buttons are reached
 * through the static references that StaminaRefillPopupButton keeps.
 */
using UnityEngine;
using System;

public class StaminaRefillPopup : MonoBehaviour 
{
	public TMPro.TextMeshPro desc;
	public TMPro.TextMeshPro price;
	public Color tc;
	public static StaminaRefillPopup self;
	AEPopup pop;
	void Awake()
	{
		self = this;
	}
	
	void Start ()
	{
		// pop stays null until Start has run, and both ButtonClick and Show depend on it.
		pop = AEPopup.GetPopUpByID("stamina_refill");
	}
	void OnDestroy()
	{
		self = null;
	}

	public void ButtonClick(StaminaRefillPopupButton.Action action)
	{
		switch (action)
		{
			case StaminaRefillPopupButton.Action.Dismiss:
				pop.Hide();
				break;
			case StaminaRefillPopupButton.Action.DismissRestore:

                // With 10 gems and a cost of 10 the request is sent. With 9, the no-funds popup
                // opens instead.
                if (AETopMenuGems.self.Gems >= AETopMenu.self.Info.refillStaminaCost)
                {
                    AE.UnifiedRequest.Instance.AppendRequest(AE.RequestMode.RefillStamina);
                    AE.UnifiedRequest.Instance.AppendInputField(AE.InputParam.PlayerID, PlayerInfo.sharedInstance.playerId.ToString());
                    AE.UnifiedRequest.Instance.Send(delegate(AE.UnifiedRequest.Output data)
                                                       {
                                                           if (data.RefillStamina.StaminaRefilled)
                                                           {
                                                               AESoundManager.Instance.PlaySFX("stamina_increase");
                                                               StaminaManager.Instance.Stamina = StaminaManager.Instance.StaminaMax;
                                                               // Gems drop by the cost only after the server
                                                               // confirms, and the change is animated.
                                                               AETopMenuGems.self.UpdateGems(AETopMenuGems.self.Gems - AETopMenu.self.Info.refillStaminaCost, true);
                                                               GoogleAnaliticsComponent.Instance.LogEvent("currency_gems", "spent", "service_stamina", AETopMenu.self.Info.refillStaminaCost);
                                                               GA.FirstPurchaseForGemsAndAfterGemsPurchase("service_stamina", AETopMenu.self.Info.refillStaminaCost);
                                                           }
                                                       });

                    // The popup closes right after the request is sent, without waiting for the
                    // reply.
                    pop.Hide();
                }
                else
                {
                    AENoFunds.self.Show(AENoFunds.Mode.Gems);
                    pop.Hide();
                }
				break;
		}
	}
	public void Show()
	{
		// The description template receives the highlight colour as hex, the value 1, and the
		// seconds needed for one stamina point.
		desc.text = AE.Utils.ReplaceStrings(LocalLang.findTextWithStringId("stamina_refill_desc"),
		                                    AE.Utils.ColorToHex(tc),
		                                    1,
		                                    AETopMenu.self.Info.refill1StaminaInSeconds);
		desc.ForceMeshUpdate();
		price.text = AETopMenu.self.Info.refillStaminaCost.ToString();
		// At full stamina the restore button is disabled and the dismiss button reads as close.
		// Otherwise restore is enabled and dismiss reads as wait.
		if (StaminaManager.Instance.Stamina == StaminaManager.Instance.StaminaMax)
		{
			StaminaRefillPopupButton.bt_dismiss.label.text = LocalLang.findTextWithStringId("stamina_refill_close");
			StaminaRefillPopupButton.bt_restore.Active = false;
		}
		else
		{
			StaminaRefillPopupButton.bt_dismiss.label.text = LocalLang.findTextWithStringId("stamina_refill_wait");
			StaminaRefillPopupButton.bt_restore.Active = true;
		}
		pop.Show();
	}
}
