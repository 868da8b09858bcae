// Stands in for the Unity engine, which can't be had here: its frame loop, time, input, a plain 2D
// physics, scene loading and the application. The host (example/) builds the scenes and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int sceneIndex;
        internal static int? sceneToLoad;

        // Told by SceneManager which build index to build; set by the host
        public static Action<int> BuildScene;
        // Set by Application.Quit
        public static bool quitRequested;

        // Takes the scene's objects away and builds the one of that index
        public static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            sceneToLoad = null;
            sceneIndex = index;
            Time.timeSinceLevelLoad = 0f;
            BuildScene(index);
        }

        // Takes an object and its children out of the scene, to be copied by Instantiate
        public static GameObject MakePrefab(GameObject prefab)
        {
            objects.RemoveAll(o => Within(o.transform, prefab.transform));
            return prefab;
        }

        static bool Within(Transform t, Transform root) => t != null && (t == root || Within(t.parent, root));

        // One frame: Start, the pointer events that the host passes, FixedUpdate and a physics step
        // while time runs, Update, due invokes, due destroys, and a scene load asked for
        public static void Frame(Action events = null)
        {
            // Unlike Unity, where deltaTime is the measured frame time, every frame here lasts
            // exactly fixedDeltaTime times timeScale, so 50 frames make one second at the
            // defaults.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts(false))
            {
                if (!script.gameObject.activeInHierarchy || script.started) continue;
                script.started = true;
                script.Send("Start");
            }
            events?.Invoke();
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs exactly once per running frame here, while Unity runs it zero
                // or more times depending on elapsed time.
                foreach (MonoBehaviour script in Scripts(true)) script.Send("FixedUpdate");
                Step();
            }
            foreach (MonoBehaviour script in Scripts(true)) script.Send("Update");
            foreach (Invocation call in invokes.Where(i => Time.time >= i.due).ToList())
            {
                if (!invokes.Contains(call)) continue;
                if (call.repeat > 0f) call.due += call.repeat; else invokes.Remove(call);
                call.target.Send(call.method);
            }
            foreach (var destroy in destroys.Where(d => Time.time >= d.due).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.target is GameObject gone) objects.RemoveAll(o => Within(o.transform, gone.transform));
            }
            invokes.RemoveAll(i => !objects.Contains(i.target.gameObject));
            Input.EndFrame();
            if (sceneToLoad.HasValue) Load(sceneToLoad.Value);
        }

        static List<MonoBehaviour> Scripts(bool started) =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(s => !started || s.started).ToList();

        static void SendAll(GameObject to, string message, object argument)
        {
            foreach (MonoBehaviour script in to.components.OfType<MonoBehaviour>().ToList()) script.Send(message, argument);
        }

        // Bodies move; overlapping colliders send trigger or collision messages
        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity = body.velocity * (1f / (1f + body.drag * dt));
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    bool entered = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        // Only enter messages are sent here, with no OnTriggerStay2D,
                        // OnTriggerExit2D or OnCollisionExit2D as Unity sends.
                        if (!entered) continue;
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        string message = entered ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                        SendAll(a.gameObject, message, new Collision2D { gameObject = b.gameObject, collider = b });
                        SendAll(b.gameObject, message, new Collision2D { gameObject = a.gameObject, collider = a });
                    }
                }
            touching = now;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1f;
        // The step of every frame at timeScale 1
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// Only these six keys exist, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode { W, A, S, D, I, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        public static Vector3 mousePosition { get; set; }

        // Set by the host: the keys and buttons held from this frame on
        public static void Hold(IEnumerable<KeyCode> keys, params string[] heldButtons)
        {
            held.Clear();
            held.UnionWith(keys);
            buttons.Clear();
            buttons.UnionWith(heldButtons);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        internal static void EndFrame()
        {
            before.Clear();
            before.UnionWith(held);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        /// <summary>
        /// There is no mass, so this matches Unity's default force mode only for a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Soulspace");

        // A folder on this machine; tests set one of their own
        public static string persistentDataPath
        {
            // Unlike Unity's read-only property, this one can be set, and reading it creates the
            // folder.
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static void Quit() => Engine.quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex };
    }
}
