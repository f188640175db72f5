using System;
using UnityEngine;

/// <summary>
/// Tutorial state machine that leads the player through learning and then crafting the first
/// schematic in collection slot 0. Each state subscribes its own popup and button callbacks, and
/// the handler that leaves the state unsubscribes them before _Perform runs the next state.
/// </summary>
public class BlacksmithTutorialCraft : MonoBehaviour
{
	/// <summary>
	/// State_01 points at learn, State_02 waits for the learn popup answer, State_03 points at
	/// craft, State_04 waits for the craft popup answer, State_05 marks the tutorial passed. None
	/// removes this component.
	/// </summary>
	private enum State : int
	{
		None 		= 0,
		State_01	= 1,
		State_02	= 2,
		State_03	= 3,
		State_04	= 4,
		State_05	= 5
	}

	/// <summary>
	/// Cached BlacksmithCollectionUI
	/// </summary>
	private BlacksmithCollectionUI bcui;

	/// <summary>
	/// Cached Button
	/// </summary>
	private AE.Button bt;

	/// <summary>
	/// State
	/// </summary>
	private State state = State.State_01;

	private void Awake()
	{
		// Awake subscribes to a singleton event, so OnDestroy has to remove the same handler, or
		// the destroyed component stays referenced.
		tk2dUIManager.Instance.OnAnyPress += OnClickAny;
	}

	private void OnDestroy()
	{
		tk2dUIManager.Instance.OnAnyPress -= OnClickAny;
	}

	public void Perform()
	{
		// Perform has to run after the scroll view has filled slot 0. If the scene has no
		// schematics, slot 0 holds a null item and the tutorial ends at once.
		bcui = BlacksmithCollectionUI.FindByIndex(0);
		if (bcui.item == null)
		{
			// BS param invalid
			this.state = State.None;
		}
		else
		{
			/// Specific state according BS param
			if (bcui.item.isLearned)
			{
				// A learned schematic skips the learn steps. Without craftable materials and gems
				// there is nothing to point at, so the tutorial quits without setting the passed
				// flag and runs again next time.
				this.state = bcui.CanCraft && bcui.HasGems ? State.State_03 : State.None;
			}
			else
				this.state = SceneBlacksmith.self.data.costLearnSchematicGems <= AETopMenuGems.self.Gems ? State.State_01 : State.None;
		}

		// State.None falls through to destroying this component, so an invalid start leaves no
		// listeners behind.
		_Perform();
	}

	private void _Perform()
	{
		AE.Utils.print(" CraftTutorialBhaviour : " + state);
		switch (this.state)
		{
			case State.State_01:
				bcui = BlacksmithCollectionUI.FindByIndex(0);

				// HandControl pointer
				TutorialHandControl.Instance.PointAt(
					pointer: bcui.bt_learn.transform.position + new Vector3(1f, 0f, -1f),
					duration: 0.25f
				);
				// listen the learn popUp appear
				BlacksmithPopupAddSchematic.self.pop.OnDidShow += state_01_learn;
				break;

			case State.State_02:
				// listen the learn popUp disappear
				BlacksmithPopupAddSchematic.self.pop.OnDidHide += state_02_no;

				// listen the learn popUp click "NO"
				BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelLearn).del_OnClick += state_02_no;

				// cache the button
				bt = BlacksmithButton.FindByAction(BlacksmithButton.Action.DoLearn);
				// bt caches the DoLearn button so the hand can point at it. The unsubscribe in the
				// handlers looks the button up again by action.
				bt.del_OnClick += state_02_yes;

				// HandControl pointer
				TutorialHandControl.Instance.PointAt(
					pointer: bt.transform.position + new Vector3(1f, 0f, -1f),
					duration: 0.25f
				);

				break;

			case State.State_03:
				bcui = BlacksmithCollectionUI.FindByIndex(0);

				// listen the craft popUp appear
				BlacksmithPopupCraft.self.pop.OnDidShow += state_03_craft;
				// HandControl pointer
				TutorialHandControl.Instance.PointAt(
					pointer: bcui.bt_craft.transform.position + new Vector3(1f, 0f, -1f),
					duration: 0.25f
				);
				break;

			case State.State_04:

				// listen the craft popUp disappear
				BlacksmithPopupCraft.self.pop.OnDidHide += state_04_no;

				// listen the craft popUp click "NO"
				BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelCraft).del_OnClick += state_04_no;

				// cache the button
				bt = BlacksmithButton.FindByAction(BlacksmithButton.Action.Craft);
				bt.del_OnClick += state_04_yes;

				// HandControl pointer
				TutorialHandControl.Instance.PointAt(
					pointer: bt.transform.position + new Vector3(1f, 0f, -1f),
					duration: 0.25f
				);

				break;
			case State.State_05:
				// The passed flag is set only once the player has confirmed a craft, so cancelling
				// keeps the tutorial alive for later visits.
				UserPrefs.SetBoolWithKey(UserPrefsKey.key_bs_tut_passed, true);
				// C# forbids implicit fall-through, so goto reuses the None cleanup.
				goto case State.None;

			case State.None:
				GameObject.Destroy(this);
				break;
		}
	}

	private void state_01_learn()
	{
		// unlisten the learn popUp appear
		BlacksmithPopupAddSchematic.self.pop.OnDidShow -= state_01_learn;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		// Arriving here means the learn popup has shown. The next state waits for a yes or no
		// inside that popup.
		state = State.State_02;
		_Perform();
	}

	private void state_02_yes()
	{
		// Unlistener callback popUp hide callback
		BlacksmithPopupAddSchematic.self.pop.OnDidHide -= state_02_no;

		// Unlisten the learn popUp click "Cancel"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelLearn).del_OnClick -= state_02_no;

		// Unlisten the learn popUp click "OK"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.DoLearn).del_OnClick -= state_02_yes;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		state = State.State_03;
		_Perform();
	}

	/// <summary>
	/// Wired to both the popup hide event and the Cancel button, so it can run twice. Removing a
	/// delegate that is not subscribed does nothing, so the second call only repeats the
	/// unsubscribes and goes back to pointing at learn.
	/// </summary>
	private void state_02_no()
	{
		// Unlistener callback popUp hide callback
		BlacksmithPopupAddSchematic.self.pop.OnDidHide -= state_02_no;

		// Unlisten the learn popUp click "Cancel"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelLearn).del_OnClick -= state_02_no;

		// Unlisten the learn popUp click "OK"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.DoLearn).del_OnClick -= state_02_yes;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		// Going back to State_01 subscribes to OnDidShow again, so the player can reopen the popup
		// and continue.
		state = State.State_01;
		_Perform();
	}

	private void state_03_craft()
	{
		BlacksmithPopupCraft.self.pop.OnDidShow -= state_03_craft;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		state = State.State_04;
		_Perform();
	}

	private void state_04_yes()
	{
		// Unlistener callback popUp hide callback
		BlacksmithPopupCraft.self.pop.OnDidHide -= state_04_no;

		// Unlisten the craft popUp click "Cancel"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelCraft).del_OnClick -= state_04_no;

		// Unlisten the craft popUp click "OK"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.Craft).del_OnClick -= state_04_yes;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		state = State.State_05;
		_Perform();
	}

	/// <summary>
	/// Same double-trigger case as state_02_no: the hide event and Cancel both land here and send
	/// the player back to the craft pointer.
	/// </summary>
	private void state_04_no()
	{
		// Unlistener callback popUp hide callback
		BlacksmithPopupCraft.self.pop.OnDidHide -= state_04_no;

		// Unlisten the craft popUp click "Cancel"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.CancelCraft).del_OnClick -= state_04_no;

		// Unlisten the craft popUp click "OK"
		BlacksmithButton.FindByAction(BlacksmithButton.Action.Craft).del_OnClick -= state_04_yes;

		// hide the hand control
		TutorialHandControl.Instance.Hide();

		state = State.State_03;
		_Perform();
	}

	private void OnClickAny()
	{
		// Debug logging only. PressedUIItem can be null when the press is not on a UI item.
		if (tk2dUIManager.Instance.PressedUIItem != null)
		{
			AE.Utils.print("OnClickAny => tk2dUIManager.Instance.PressedUIItem.name : " +
				tk2dUIManager.Instance.PressedUIItem.name);
		}
	}
}
