// Stand-in for Unity's scene manager: the host registers a builder for each scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {

	public struct Scene {

		public string name;
	}

	public static class SceneManager {

		public static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static string active, pending;

		public static Scene GetActiveScene () {
			return new Scene { name = active };
		}

		// The scene is built at the end of the frame.
		public static void LoadScene (string sceneName) {
			if (!builders.ContainsKey (sceneName))
				throw new ArgumentException ("Scene '" + sceneName + "' is not registered");
			pending = sceneName;
		}
	}
}
