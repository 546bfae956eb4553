// Stand-in for the Unity engine's frame loop, time, input and log: not the engine's code, only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part: one scene for the process, run one frame a call.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frame;

        /// <summary>Empties the scene and sets time, input, cursor and loaded scene back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Object.DestroyImmediate(go);
            doomed.Clear();
            tweens.Clear();
            coroutines.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.SetKeys();
            Input.SetMouse(0f, 0f);
            Input.EndFrame();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.loadedScene = null;
        }

        /// <summary>A new object kept out of the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>Runs one frame of the given length in seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.awoken && !m.started && m.enabled)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            // Start comes before the first physics step, as in the engine.
            foreach (Rigidbody body in Live<Rigidbody>()) body.Step();
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                if (m.started && m.enabled) Send(m, "Update");
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
                if (agent.enabled) agent.Step();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.live) Stop(c);
                else if (!c.done && c.frame != frame && (c.waitFor == null || c.waitFor.done)) Step(c);
            }
            tweens.RemoveAll(tween => tween(Time.deltaTime));
            foreach ((Object obj, float at) in doomed.ToArray())
                if (at <= Time.time)
                {
                    doomed.Remove((obj, at));
                    Object.DestroyImmediate(obj);
                }
            Input.EndFrame();
        }

        // Checked as the loop reaches each one, so what a script destroys or hides is passed over.
        internal static IEnumerable<T> Live<T>() where T : Component =>
            components.OfType<T>().ToArray().Where(c => !c.destroyed && c.gameObject.live);

        internal static void Send(MonoBehaviour m, string message) =>
            m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);

        // Runs to the first yield at once.
        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner) => coroutines.FindAll(c => c.owner == owner).ForEach(Stop);

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            if (c.routine.MoveNext()) c.waitFor = c.routine.Current as Coroutine;
            else Stop(c);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Space, Escape, A, D, E, F, R, S, W }

    /// <summary>
    /// Keyboard and mouse are a device: the driver sets what is held and the mouse motion before a frame.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        public static void SetKeys(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);

        public static void SetMouse(float x, float y)
        {
            mouseX = x;
            mouseY = y;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            _ => throw new ArgumentException("Input axis " + axisName + " is not set up")
        };

        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);

        internal static void EndFrame() => heldBefore = new HashSet<KeyCode>(held);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        // Nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
