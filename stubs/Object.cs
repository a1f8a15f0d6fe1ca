// Stand-in for the game engine (not the engine itself): the object model the scripts in src/ use.
// Host.cs runs it frame by frame; see README.md and ../shared/engine.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame, children included.</summary>
        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);
        /// <summary>
        /// Marks the whole root as kept even when target is a child; the engine keeps only root
        /// objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Host.GameObjectOf(target).transform.root.gameObject.kept = true;
        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Host.Clone(original, position, rotation, parent);
        /// <summary>HOST: the components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Host.objects.ToArray())
                if (g.activeInHierarchy) found.AddRange(g.GetComponents<T>());
            return found.ToArray();
        }
        /// <summary>HOST: the first component of type T on an active object, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        internal void Check()
        {
            if (destroyed) throw new MissingReferenceException("The object of type GameObject has been destroyed but you are still trying to access it.");
        }
        internal void Attach(Component c) { c.owner = this; components.Add(c); }

        public Transform transform { get { Check(); return (Transform)components[0]; } }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component
        {
            Check();
            T c = (T)Activator.CreateInstance(typeof(T), true);
            if (c is Transform t) transform.ReplaceWith(t); else Attach(c);
            return c;
        }
        public T GetComponent<T>()
        {
            Check();
            foreach (Component c in components) if (c is T found) return found;
            return default;
        }
        public T[] GetComponents<T>()
        {
            Check();
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
        public void SendMessage(string methodName) => Host.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, new[] { value }, true);

        public static GameObject FindWithTag(string tag)
        {
            // An unknown tag just gives null here, unlike the engine, which throws for a tag that
            // is not defined.
            foreach (GameObject g in Host.objects) if (g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled != value) { isEnabled = value; OnEnabledChanged(); } }
        }
        internal virtual void OnEnabledChanged() { }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal sealed class Timer { internal string method; internal float left; internal int frame; }
        internal bool started;
        internal readonly List<Timer> invokes = new List<Timer>();
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public void Invoke(string methodName, float time) => invokes.Add(new Timer { method = methodName, left = time, frame = Time.frameCount });
        public void CancelInvoke() => invokes.Clear();

        /// <summary>Runs at once to the first yield; yield null resumes next frame, WaitForSeconds after that much scaled time.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            routines.Add(c);
            Host.Resume(this, c);
            return c;
        }
        public void StopAllCoroutines() => routines.Clear();
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Stored apart from rotation, so setting one does not change the other, unlike the engine,
        /// where both describe the same rotation.
        /// </summary>
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Adds positions only. The engine also applies the parents' rotation and scale, so
            // rotated or scaled parents give other results here.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Transform root => parentTransform is null ? this : parentTransform.root;
        /// <summary>
        /// Matches only direct children by exact name; the engine's Find also accepts paths such as
        /// "a/b".
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);

        internal void CopyPose(Transform other)
        {
            other.localPosition = localPosition;
            other.rotation = rotation;
            other.localScale = localScale;
            other.localEulerAngles = localEulerAngles;
        }

        internal void ReplaceWith(Transform other)
        {
            CopyPose(other);
            foreach (Transform child in children) child.parentTransform = other;
            other.children.AddRange(children);
            if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            other.parentTransform = parentTransform;
            other.owner = owner;
            owner.components[0] = other;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
