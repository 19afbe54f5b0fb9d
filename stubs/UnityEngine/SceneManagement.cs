// Stand-in for the Unity engine: scenes. The host registers each scene by name with a builder;
// an additive load builds it at the start of the next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal sealed class Data
        {
            public string name;
            public bool loaded, live;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        internal readonly Data data;

        internal Scene(Data data) { this.data = data; }

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public GameObject[] GetRootGameObjects() => data.roots.Where(r => !r.destroyed).ToArray();
    }

    public static class SceneManager
    {
        internal static Scene.Data active;

        public static Scene GetActiveScene() => new Scene(active);

        public static Scene GetSceneAt(int index) => new Scene(Engine.scenes[index]);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            if (!Engine.registeredScenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            op.complete = () => Engine.Activate(Engine.BuildScene(sceneName, build));
            Engine.pendingLoads.Add(op);
            return op;
        }

        /// <summary>Moves the root objects of the source scene into the destination scene and
        /// unloads the source scene.</summary>
        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            foreach (var root in sourceScene.data.roots.ToArray())
            {
                root.scene = destinationScene.data;
                destinationScene.data.roots.Add(root);
            }
            sourceScene.data.roots.Clear();
            sourceScene.data.loaded = false;
            Engine.scenes.Remove(sourceScene.data);
        }
    }
}
