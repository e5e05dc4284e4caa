// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and coroutines, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object counts as null, as in the engine.</summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Removes the object, with its children, or the component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj && !Host.toDestroy.Contains(obj))
                Host.toDestroy.Add(obj);
        }

        /// <summary>A live component of that type on an active object.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c && type.IsInstanceOfType(c))
                            return c;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Unlike Unity, the Transform is not put in components, so GetComponent<Transform>()
            // and GetComponents here never return it.
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is Behaviour b)
            {
                Host.behaviours.Add(b);
                // While Host.building is set, Awake is held back here, and SetActive likewise
                // skips propagation; Unity sends Awake during AddComponent whenever the object is
                // active.
                if (!Host.building && activeInHierarchy)
                    b.Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c && c is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>() => components.Where(c => c).OfType<T>().ToArray();

        /// <summary>
        /// Unity's GameObject.Find also accepts a path with '/' separators; this stub compares the
        /// whole name only.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (!Host.building)
                Propagate();
        }

        /// <summary>Wakes, enables or disables the behaviours below a change of activity.</summary>
        private void Propagate()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b)
                {
                    if (activeInHierarchy && !b.awoken)
                        b.Wake();
                    else
                        b.Refresh();
                    if (!activeInHierarchy)
                        (b as MonoBehaviour)?.StopAllCoroutines();
                }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Propagate();
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            Broadcast(methodName, ref received);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private void Broadcast(string methodName, ref bool received)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && Host.FindMessage(b.GetType(), methodName, 0) != null)
                {
                    received = true;
                    b.Send(methodName);
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Broadcast(methodName, ref received);
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        /// <summary>As in the engine, a destroyed component throws when its object is asked for.</summary>
        public GameObject gameObject
        {
            get => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : owner;
            internal set => owner = value;
        }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Depth first, this object then its children, on active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started, isOn, dying;

        /// <summary>A change sends OnEnable or OnDisable to an awake behaviour on an active object.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Refresh();
            }
        }

        internal void Wake()
        {
            if (awoken)
                return;
            awoken = true;
            Send("Awake");
            Refresh();
        }

        /// <summary>Brings OnEnable/OnDisable in line with enabled and the object's activity.</summary>
        internal void Refresh()
        {
            bool on = awoken && !dying && isEnabled && gameObject.activeInHierarchy;
            if (on == isOn)
                return;
            isOn = on;
            Send(on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls the message if this behaviour has it; an exception is printed and the frame goes on.</summary>
        internal void Send(string message, params object[] args)
        {
            var method = Host.FindMessage(GetType(), message, args.Length);
            try
            {
                method?.Invoke(this, args);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs the routine at once up to its first yield; on an inactive object it starts nothing.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines)
                if (ReferenceEquals(c.owner, this))
                    c.done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>null resumes next frame, WaitForSeconds after that much scaled time, a Coroutine when it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        private object wait;
        private int yieldFrame;
        private double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => !done && Host.frame > yieldFrame && !(wait is Coroutine)
            && (!(wait is WaitForSeconds) || Host.time >= resumeAt - 1e-6);

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    Finish();
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            wait = routine.Current;
            yieldFrame = Host.frame;
            if (wait is WaitForSeconds w)
                resumeAt = Host.time + w.seconds;
            else if (wait is Coroutine inner && inner.done)
                wait = null;
            else if (wait is Coroutine pending)
                pending.waiters.Add(this);
        }

        private void Finish()
        {
            done = true;
            foreach (Coroutine w in waiters)
                if (!w.done)
                    w.Step();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>The parent's position plus the local one.</summary>
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale take no part, so a world position is
            // only the sum of local positions up the chain, and localRotation and localScale move
            // nothing.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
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
    }
}
