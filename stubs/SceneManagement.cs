// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement). Scenes are not
// files here: the host registers a builder per build index. A load takes effect on the next
// frame: objects not kept by DontDestroyOnLoad go, the builder runs, then sceneLoaded fires.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

public struct Scene {
	public int buildIndex;
	public string name;
}

public enum LoadSceneMode { Single }

public static class SceneManager {
	public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
	public static event Action<Scene, LoadSceneMode> sceneLoaded;
	static Scene active;
	static int pending = -1;

	public static Scene GetActiveScene() { return active; }
	public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

	internal static void LoadPending() {
		if (pending < 0) return;
		active = new Scene { buildIndex = pending, name = "Scene" + pending };
		pending = -1;
		Engine.UnloadScene();
		builders[active.buildIndex]();
		if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
	}
}
}
