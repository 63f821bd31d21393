// Stand-in for the Unity engine (not Unity itself): the build list of scenes and their loading.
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
        // The host's part: the build list and the builder that fills a scene once it is loaded.
        public static List<string> buildList = new List<string>();
        public static Action<string> builder;
        internal static Scene active;
        internal static string pending;

        public static Scene GetActiveScene() => active;

        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = buildList[sceneBuildIndex];
    }
}
