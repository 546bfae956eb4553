// Stand-in for the Unity engine's rendering, UI, navigation and scene parts: not the engine's code, only what src/ calls.
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.AI
{
    /// <summary>There is no navmesh here: the agent walks straight toward its destination.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        bool hasPath;
        Vector3 destination;

        public bool isOnNavMesh => true;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        public void ResetPath() => hasPath = false;

        internal void Step()
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            hasPath = (transform.position - destination).sqrMagnitude > 1e-8f;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last loaded, by name; no scene is built.</summary>
        public static string loadedScene { get; internal set; }

        public static void LoadScene(string sceneName) => loadedScene = sceneName;
    }
}
