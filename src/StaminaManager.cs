using UnityEngine;

/// <summary>
/// The player's stamina, kept in PlayerPrefs: it grows by StaminaPerSec as game time passes, up
/// to StaminaMax. It lives on its own GameObject, made when first asked for.
/// </summary>
public class StaminaManager : MonoBehaviour {
	static StaminaManager instance;
	float perSec;
	float gained;

	public static StaminaManager Instance {
		get {
			if (!instance) instance = new GameObject("StaminaManager").AddComponent<StaminaManager>();
			return instance;
		}
	}

	public int StaminaMax { get; set; }

	public int Stamina {
		get { return PlayerPrefs.GetInt("stamina"); }
		set { PlayerPrefs.SetInt("stamina", value); }
	}

	public float StaminaPerSec {
		set { perSec = value; }
	}

	void Update() {
		if (Stamina >= StaminaMax) {
			gained = 0f;
			return;
		}
		gained += perSec * Time.deltaTime;
		int whole = (int)gained;
		if (whole > 0) {
			gained -= whole;
			Stamina = System.Math.Min(Stamina + whole, StaminaMax);
		}
	}
}
