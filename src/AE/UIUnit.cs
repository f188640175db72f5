using UnityEngine;

namespace AE {
	/// <summary>
	/// One visual element, whatever shows it (a tk2d sprite, a TextMeshPro label or a
	/// SpriteRenderer), behind one colour; an element that shows none of them takes no colour.
	/// </summary>
	public class UIUnit {
		Transform target;
		TweenParam? param;

		public static UIUnit Generate(Transform t) {
			return new UIUnit { target = t, param = Tween.ColorParamOf(t) };
		}

		public Color Color {
			set { if (param != null) Tween.SetColor(target, param.Value, value); }
		}
	}
}
