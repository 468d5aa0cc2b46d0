// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement), written for this project: scenes in build order, each a name and a builder registered by the start.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeIndex = -1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => scenes.Count;

        /// <summary>Adds a scene at the end of the build order; its builder creates the scene's objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets the build order (the tests register it afresh).</summary>
        public static void ClearScenes()
        {
            scenes.Clear();
            activeIndex = -1;
        }

        public static Scene GetActiveScene() => activeIndex < 0 ? default : new Scene { name = scenes[activeIndex].name, buildIndex = activeIndex };

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
                throw new ArgumentException($"Scene with build index {sceneBuildIndex} couldn't be loaded because it is not in the build settings.");
            PlayerLoop.RequestScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it is not in the build settings.");
            PlayerLoop.RequestScene(index);
        }

        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}
