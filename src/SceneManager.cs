using UnityEngine;

/// <summary>
/// The game's scene switcher. Scenes are engine assets: the engine loads the scene asked for, and
/// the data handed to it stays in sceneData for the next scene to read.
/// </summary>
public class SceneManager {
	public static readonly SceneManager sharedManager = new SceneManager();

	public object sceneData;

	public void changeScene(string sceneId) {
		Application.LoadLevel(sceneId);
	}

	public void changeSceneAsync(string sceneId) {
		Application.LoadLevelAsync(sceneId);
	}

	public void changeSceneAsyncEx(string sceneId, object data) {
		sceneData = data;
		Application.LoadLevelAsync(sceneId);
	}
}
