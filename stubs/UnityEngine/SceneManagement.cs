// Stand-in for Unity's engine (not rebuilt here): scenes, which the host registers by name with the
// code that builds them, since engine scene files are not read here.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        private static string s_activeScene, s_pendingScene;

        /// <summary>Stand-in only: the host's scene of that name, built by the action.</summary>
        public static void RegisterScene(string sceneName, Action build) => s_builders[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = s_activeScene };

        /// <summary>The running scene's objects are destroyed and the named one is built at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => s_pendingScene = sceneName;
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);

        internal static void LoadPending()
        {
            if (s_pendingScene == null)
                return;
            s_activeScene = s_pendingScene;
            s_pendingScene = null;
            Engine.LoadScene(s_builders[s_activeScene]);
        }
    }
}
