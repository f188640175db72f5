using UnityEngine;

/// <summary>
/// The game's scene switcher. Scenes are engine assets: the engine loads the scene asked for, and
/// the data handed to it stays in sceneData for the next scene to read.
/// </summary>
public class SceneManager {
	public static readonly SceneManager sharedManager = new SceneManager();

	public object sceneData;

	public void changeScene(string sceneId) {
		transitionBegins(sceneId);
		Application.LoadLevel(sceneId);
	}

	public void changeSceneAsync(string sceneId) {
		transitionBegins(sceneId);
		Application.LoadLevelAsync(sceneId);
	}

	public void changeSceneAsyncEx(string sceneId, object data) {
		transitionBegins(sceneId);
		sceneData = data;
		Application.LoadLevelAsync(sceneId);
	}

	/// <summary>
	/// Raised with the scene's name as a change of scene begins.
	/// </summary>
	public event System.Action<string> OnSceneTransitionBegin;

	void transitionBegins(string sceneId) {
		if (OnSceneTransitionBegin != null) OnSceneTransitionBegin(sceneId);
	}
}
