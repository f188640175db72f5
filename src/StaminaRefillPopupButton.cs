/*
 * A stamina popup button that passes its action to StaminaRefillPopup.self. It publishes itself as
 * the static dismiss or restore button, and clears that reference when destroyed.
 */
using UnityEngine;

public class StaminaRefillPopupButton : AE.Button
{
	public enum Action {Dismiss, DismissRestore}
	public Action action;
	public TMPro.TextMeshPro label;

	/// <summary>
	/// If several buttons share an action, the last one to wake is the one kept.
	/// </summary>
	public static StaminaRefillPopupButton bt_dismiss { get; private set; }
	public static StaminaRefillPopupButton bt_restore { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		if (action == Action.Dismiss)
		{
			bt_dismiss = this;
		}
		if (action == Action.DismissRestore)
		{
			bt_restore = this;
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (action == Action.Dismiss)
		{
			bt_dismiss = null;
		}
		if (action == Action.DismissRestore)
		{
			bt_restore = null;
		}
	}
	protected override void OnClick()
	{
		base.OnClick();
		StaminaRefillPopup.self.ButtonClick(action);
	}
}
