// Stand-in for the Unity engine's player loop, 2D physics, scene loading and renderer (a text screen).
// The start drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        private static List<(CircleCollider2D a, CircleCollider2D b)> contacts = new List<(CircleCollider2D, CircleCollider2D)>();
        internal static bool loading;
        internal static string pendingScene;

        public static int frame { get; private set; }

        // Starts afresh: no objects, time 0, no saved preferences
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
            pendingScene = null;
            frame = 0;
            Time.time = Time.unscaledTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
        }

        // Takes a prefab out of the scene: it is only copied by Instantiate
        public static void MakePrefab(GameObject prefab)
        {
            foreach (GameObject go in Hierarchy(prefab))
                objects.Remove(go);
        }

        // One frame of 1/60 s, after the input is set: physics, Update, coroutines, then destroys and the scene switch
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.unscaledTime += 1f / 60f;

            // Physics is skipped while time is stopped
            if (Time.timeScale > 0f)
                Step(true);

            // Update in creation order, for behaviours active when the step begins that woke before this frame
            List<MonoBehaviour> updating = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.woke && b.wokeFrame < frame).ToList();
            foreach (MonoBehaviour b in updating)
            {
                if (!b.gameObject.activeInHierarchy || b == null)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, "Update");
            }

            // Coroutines go on unless their object is gone or inactive
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c))
                    continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (!(c.routine.Current is WaitForSecondsRealtime wait && wait.until > Time.unscaledTime + 0.0001f) && !c.routine.MoveNext())
                    coroutines.Remove(c);
            }

            // Pending destroys, then triggers left by destroyed or inactive colliders
            foreach (var d in destroys.Where(d => d.at <= Time.time + 0.0001f).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            Step(false);

            if (pendingScene != null)
                Load();
        }

        // The renderer's stand-in: a line for each active object in the camera's view that shows something
        public static List<string> Screen()
        {
            List<string> lines = new List<string>();
            Camera cam = Camera.main;
            foreach (GameObject go in objects)
            {
                string shown = string.Concat(go.components.Select(c => c.Shows()));
                Transform t = go.transform;
                Vector3 p = t.position;
                if (!go.activeInHierarchy || shown == "" || cam != null && !InView(cam, p))
                    continue;
                lines.Add(string.Format("{0} ({1:0.0}, {2:0.0})", go.name, p.x, p.y) + (t.localScale.x != 1f ? " scale " + t.localScale.x : "")
                    + (t.eulerAngles.z != 0f ? " turned " + t.eulerAngles.z % 360 : "") + shown);
            }
            return lines;
        }

        private static bool InView(Camera cam, Vector3 p)
        {
            Vector3 min = cam.ViewportToWorldPoint(new Vector3(0, 0)), max = cam.ViewportToWorldPoint(new Vector3(1, 1));
            return p.x > min.x - 1 && p.x < max.x + 1 && p.y > min.y - 1 && p.y < max.y + 1;
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject go in Hierarchy(child.gameObject))
                    yield return go;
        }

        // Awake on each active object of the hierarchy that never woke, parents before children, components in the order added
        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root))
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy && !b.woke)
                    {
                        b.woke = true;
                        b.wokeFrame = frame;
                        Call(b, "Awake");
                    }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            if (parent != null)
                copy.transform.SetParent(parent);
            foreach (Component c in original.components)
            {
                Component component = c.Copy();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform);
            return copy;
        }

        private static void Kill(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root).ToList())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.woke).ToList())
                    Call(b, "OnDestroy");
                go.destroyed = go.transform.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
        }

        // Switches to the registered scene: the old objects go, the new ones are built and woken in creation order
        private static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Kill);
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
            loading = true;
            SceneManagement.SceneManager.scenes[name]();
            loading = false;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                Wake(go);
        }

        // Trigger messages between overlapping circles, one of them a trigger; without simulate, only the exits of colliders now gone
        private static void Step(bool simulate)
        {
            List<CircleCollider2D> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new List<(CircleCollider2D a, CircleCollider2D b)>();
            if (simulate)
            {
                for (int i = 0; i < colliders.Count; i++)
                    for (int j = i + 1; j < colliders.Count; j++)
                    {
                        CircleCollider2D a = colliders[i], b = colliders[j];
                        if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius * a.transform.lossyScale + b.radius * b.transform.lossyScale)
                            now.Add((a, b));
                    }
            }
            else
                now = contacts.Where(c => colliders.Contains(c.a) && colliders.Contains(c.b)).ToList();

            var before = contacts;
            contacts = now;
            foreach (var c in before.Except(now))
                Send(c, "OnTriggerExit2D");
            if (simulate)
                foreach (var c in now)
                    Send(c, before.Contains(c) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        private static void Send((CircleCollider2D a, CircleCollider2D b) contact, string message)
        {
            foreach (MonoBehaviour m in contact.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(m, message, contact.b);
            foreach (MonoBehaviour m in contact.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(m, message, contact.a);
        }

        private static void Call(MonoBehaviour b, string method, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes in the build, by name; the start registers them
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        // Switches at the end of the frame
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
