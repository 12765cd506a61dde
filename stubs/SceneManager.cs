// Stand-in for the game engine's scene manager, not the engine: the build settings are scenes the
// host adds in build order, each a method that creates its objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static Scene active = new Scene { buildIndex = -1 };
        private static int pending = -1;

        public static event Action<Scene> sceneLoaded;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => Ask(scenes.FindIndex(s => s.name == name), "Scene '" + name + "'");

        public static void LoadScene(int buildIndex) =>
            Ask(buildIndex < scenes.Count ? buildIndex : -1, "Scene with build index " + buildIndex);

        private static void Ask(int index, string what)
        {
            if (index < 0)
                Debug.LogError(what + " couldn't be loaded because it has not been added to the build settings");
            else
                pending = index;
        }

        /// <summary>
        /// At the end of the frame: the current scene's objects and coroutines go, the new scene is built.
        /// </summary>
        internal static void Apply()
        {
            if (pending < 0)
                return;
            active = new Scene { name = scenes[pending].name, buildIndex = pending };
            pending = -1;
            Host.Unload();
            scenes[active.buildIndex].build();
            sceneLoaded?.Invoke(active);
        }
    }
}
