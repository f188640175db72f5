using UnityEngine;

namespace AE {
	/// <summary>
	/// The base of the game's buttons: a press on the object runs OnDown and a release over it runs
	/// OnClick (the engine's OnMouseDown and OnMouseUpAsButton), unless the button is not Active or
	/// input is switched off (R.InputEnabled). trans and rend2 are its transform and sprite.
	/// </summary>
	public class Button : MonoBehaviour {
		protected Transform trans;
		protected tk2dBaseSprite rend2;

		public bool Active { get; set; } = true;

		protected virtual void Awake() {
			trans = transform;
			rend2 = GetComponent<tk2dBaseSprite>();
		}

		protected virtual void OnDestroy() {
		}

		protected virtual void OnDown() {
		}

		protected virtual void OnClick() {
			if (del_OnClick != null) del_OnClick();
		}

		void OnMouseDown() {
			if (Active && R.InputEnabled) OnDown();
		}

		void OnMouseUpAsButton() {
			if (Active && R.InputEnabled) OnClick();
		}

		protected virtual void Start() {
		}

		/// <summary>Whether the button shows as the chosen one.</summary>
		public bool Highlighted { get; set; }

		/// <summary>Outside listeners of the click, called from OnClick before a subclass's own action.</summary>
		public voidEmpty del_OnClick;
	}
}
