// Stand-in for the game engine's Behaviour: a component that can be enabled; it gets Awake once,
// then OnEnable/OnDisable as it or its GameObject is switched on and off.
namespace UnityEngine {
	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled {
			get { return isEnabled && gameObject.activeInHierarchy; }
		}

		internal void Activated(bool on) {
			if (on && !awoken) {
				awoken = true;
				Call("Awake");
			}
			if (isEnabled) Call(on ? "OnEnable" : "OnDisable");
		}

		internal override void DestroyNow() {
			if (destroyed) return;
			if (awoken) {
				if (isActiveAndEnabled) Call("OnDisable");
				Call("OnDestroy");
			}
			base.DestroyNow();
		}
	}
}
