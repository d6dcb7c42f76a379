// Stand-in for Unity's object model: Object (a destroyed object equals null), GameObject, Component, Transform,
// MonoBehaviour with its coroutines, and the components the game uses. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null: a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // Takes effect at the end of the frame, or after t seconds of game time
        public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(((GameObject)obj, Time.time + t)); }

        // Copies the prefab's hierarchy with its components' field values; Awake runs at once on an active copy
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Engine.Clone(original, null);
            Engine.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // An object that never woke gets its Awake when it becomes active
        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.loading)
                Engine.Wake(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null)
                    return t.GetComponent<T>();
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }

        internal Component Copy() { return (Component)MemberwiseClone(); }

        // What the component shows on the stand-in screen
        internal virtual string Shows() { return ""; }
    }

    // A child's position follows its parent's (parents neither rotate nor scale positions here)
    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Scale along x of this transform and its parents, for collider radii
        internal float lossyScale { get { return localScale.x * (parent == null ? 1f : parent.lossyScale); } }

        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }

        // Puts this transform under a parent, keeping its local position
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool woke, started;
        internal int wokeFrame;

        // Runs to the first yield now, then on in each frame's coroutine step
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }

        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this)); }

        public static void print(object message) { Console.WriteLine(message); }
    }

    // Counts unscaled time, so it ends while the game is paused
    public class WaitForSecondsRealtime
    {
        internal readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main { get { return Resources.FindObjectsOfTypeAll<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy); } }

        // Maps 0..1 to the edges of the orthographic view
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x * 2 - 1) * orthographicSize * aspect, (position.y * 2 - 1) * orthographicSize, position.z);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public string sortingLayerName;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override string Shows() { return " " + sprite.name + " " + color; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;

        internal override string Shows() { return " \"" + text + "\" size " + fontSize; }
    }

    // Stands in for the sound output too: the screen shows its volume
    public class AudioSource : Component
    {
        public float volume = 1f;

        internal override string Shows() { return " volume " + volume; }
    }

    public static class Resources
    {
        // Also finds inactive objects
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray(); }
    }
}
