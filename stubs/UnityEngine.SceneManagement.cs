// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes are built by the scenes
// file, all at once and in the order called.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			foreach (string scene in Moteur.scenes.ToList ())
				UnloadSceneAsync (scene);
			Moteur.sceneActive = sceneName;
			LoadSceneAsync (sceneName, LoadSceneMode.Single);
		}

		public static void LoadSceneAsync (string sceneName, LoadSceneMode mode)
		{
			Console.WriteLine ("scene " + sceneName + " loaded");
			Moteur.scenes.Add (sceneName);
			Moteur.enConstruction = sceneName;
			Scenes.build (sceneName);
			Moteur.enConstruction = null;
		}

		public static void UnloadSceneAsync (string sceneName)
		{
			Console.WriteLine ("scene " + sceneName + " unloaded");
			Moteur.scenes.Remove (sceneName);
			foreach (GameObject racine in Moteur.racines.Where (r => r.scene == sceneName).ToList ())
				Object.Destroy (racine);
		}
	}
}
