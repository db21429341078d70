// A stand-in for the Unity engine, which cannot be had here: only the members that the game's
// scripts call, written from those callers and from Unity's documented behaviour. It draws
// nothing; the host (example/, the tests) drives it through the Host class.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool IsGone => false;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.IsGone, bGone = b is null || b.IsGone;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => Host.Instantiate(original);

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; destroying a component or any other object does nothing
            // here, while Unity removes the component.
            if (obj is GameObject gameObject) Host.destroyQueue.Add(gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var gameObject in Host.SceneObjects)
                if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, isPrefab, active = true;

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this, parentTransform = parent };
            (parent?.children ?? Host.roots).Add(transform);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool IsGone => destroyed;

        internal bool Live
        {
            get
            {
                var root = transform;
                while (root.parent is not null) root = root.parent;
                return !destroyed && !root.gameObject.isPrefab;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            if (transform is T self) return self;
            foreach (var component in components)
                if (component is T found) return found;
            return default;
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Refresh(this);
        }

        // This object and its descendants, parents before children, earlier siblings first.
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            foreach (var child in transform.children.ToArray()) list.AddRange(child.gameObject.Tree());
            return list;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool IsGone => gameObject is null || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator steps;
            public float resumeTime;
            public int frame;
        }

        readonly List<Routine> routines = new List<Routine>();
        internal bool awoken, enabledState, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var started = new Routine { steps = routine };
            routines.Add(started);
            Advance(started);
            return new Coroutine();
        }

        void Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Any yielded value but WaitForSeconds waits just one frame; Unity instead waits for a
            // yielded coroutine or nested IEnumerator to finish.
            routine.resumeTime = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routine.frame = Host.frame;
        }

        // Goes on with each routine whose wait is over, in a frame after the one it yielded in; the
        // small margin absorbs the rounding of the summed frame times.
        internal void RunCoroutines()
        {
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && Host.frame > routine.frame && Time.time + 1e-4f >= routine.resumeTime)
                    Advance(routine);
        }

        // Awake once on the first activation, then OnEnable; OnDisable stops the coroutines.
        internal void SetState(bool enable)
        {
            if (enable == enabledState) return;
            enabledState = enable;
            if (enable)
            {
                if (!awoken)
                {
                    awoken = true;
                    Host.Send(this, "Awake");
                }
                Host.Send(this, "OnEnable");
            }
            else
            {
                routines.Clear();
                Host.Send(this, "OnDisable");
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // World coordinates are screen pixels: the parent's position plus the local position
        // times the parent's scale.
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale);
            set
            {
                if (parent is null)
                {
                    localPosition = value;
                    return;
                }
                var offset = value - parent.position;
                var scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / (scale.z == 0 ? 1 : scale.z));
            }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            Siblings.Remove(this);
            parentTransform = parent;
            Siblings.Add(this);
            if (worldPositionStays) position = world;
            Host.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }

        internal List<Transform> Siblings => parent is null ? Host.roots : parent.children;
    }

    // Every object here is a UI object centred on its parent, so the anchored position is the
    // local position.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = value;
        }

        internal bool Contains(Vector2 point)
        {
            var centre = position;
            var scale = lossyScale;
            return Math.Abs(point.x - centre.x) <= Math.Abs(sizeDelta.x * scale.x) / 2f
                && Math.Abs(point.y - centre.y) <= Math.Abs(sizeDelta.y * scale.y) / 2f;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        /// <summary>
        /// Exact comparison; Unity's Vector2 and Vector3 equality treat nearly equal vectors as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Exact too, unlike Unity's approximate test.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Both ends included.
        public static float Range(float min, float max) => min + (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);

        // The upper bound left out.
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Application
    {
        public static string persistentDataPath => Host.persistentDataPath;
        /// <summary>
        /// Only raises the host's flag; Unity closes the player.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
        /// <summary>
        /// Prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real screen's pixels.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // Art is missing: sprites, animator controllers and clips are blank placeholders with a name.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Canvas : Behaviour { }

    // Draws nothing.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// Ignores the trigger; Unity sets that parameter on the animator.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    // Prints what would be heard.
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Console.WriteLine("sound: " + clip.name);
        }
    }
}
