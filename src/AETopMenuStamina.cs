/// <summary>
/// The top menu's stamina entry: asking to refill opens the stamina refill popup.
/// </summary>
public static class AETopMenuStamina {
	public static void RefillStaminaRequest() {
		StaminaRefillPopup.self.Show();
	}
}
