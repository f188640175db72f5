/// <summary>
/// The game's scene switcher. Scenes are engine assets and are not loaded here: a change keeps
/// the scene asked for and the data handed to it, which the next scene reads.
/// </summary>
public class SceneManager {
	public static readonly SceneManager sharedManager = new SceneManager();

	public string currentScene;
	public object sceneData;

	public void changeSceneAsyncEx(string scene, object data) {
		currentScene = scene;
		sceneData = data;
	}
}
