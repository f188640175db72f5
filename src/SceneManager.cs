using UnityEngine;

/// <summary>
/// The game's scene switcher.
/// </summary>
public class SceneManager {
	public static readonly SceneManager sharedManager = new SceneManager();

	public void changeScene(string sceneId) {
		Application.LoadLevel(sceneId);
	}

	public void changeSceneAsync(string sceneId) {
		Application.LoadLevelAsync(sceneId);
	}
}
