// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components, the
// hierarchy and the behaviours' coroutines, done plainly so that the game's scripts run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// GameObjects register with Engine when built, and a started coroutine joins Engine.coroutines
    /// and takes its first step at once. Unlike Unity, Instantiate, Destroy and DontDestroyOnLoad
    /// cast their argument to GameObject, so a component throws InvalidCastException where Unity
    /// accepts it (Destroy then removes only that component), and Instantiate ignores its rotation.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a, bAlive = b;
            return aAlive && bAlive ? ReferenceEquals(a, b) : aAlive == bAlive;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject)original).Clone();
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            Engine.Refresh(clone);
            return clone;
        }
        public static void Destroy(Object o) { Engine.Destroy((GameObject)o); }
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keepOnLoad = true; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, lifecycleActive, pendingDestroy;
        bool isActive = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return isActive; } }
        public bool activeInHierarchy { get { return isActive && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value)
        {
            isActive = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (lifecycleActive) Engine.Activate(c);
            return c;
        }

        /// <summary>Calls the named method, public or not, on every behaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && Engine.Call(b, methodName)) received = true;
            // Unity, with its default options, logs this as an error; here it is a plain log line.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.isActive = isActive;
            clone.transform.position = transform.position;
            clone.transform.localScale = transform.localScale;
            for (int i = 1; i < components.Count; i++)
            {
                // MemberwiseClone copies shallowly, so a field that refers to an object of the
                // original hierarchy still points at the original; Unity's Instantiate points such
                // references at the clone's own copies.
                Component c = components[i].Copy();
                c.gameObject = clone;
                clone.components.Add(c);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Collider collider { get { return gameObject.collider; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public sealed class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); Engine.Refresh(gameObject); }
        }
        internal void SetParent(Transform value)
        {
            if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
            parentTransform = value;
            if (!ReferenceEquals(value, null)) value.children.Add(this);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children match, by exact name; Unity's Transform.Find also accepts a path
        /// such as "a/b", which finds nothing here.
        /// </summary>
        public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal bool stopped;
        internal int yieldFrame;
        internal double wakeTime;
        internal AsyncOperation operation;
    }

    class Invocation
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal double time;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null));
            if (c != null) c.methodName = methodName;
            return c;
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this && c.methodName == methodName) c.stopped = true;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this) c.stopped = true;
        }
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Invocation { owner = this, methodName = methodName, time = Engine.time + time });
        }
    }
}
