// Stand-in for the Unity engine's player loop (not a Unity API): loads a scene from a builder and runs
// it frame by frame, the way the engine runs the game's scripts; the example and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building, reloading, quitting;
        internal static int frame;
        internal static double time;
        private static Action builder;

        /// <summary>True once Application.Quit has ended the run; no frame runs after it.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Every object of the scene not destroyed, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>Starts a new run: engine state as at launch, then the scene that build creates.</summary>
        public static void Load(Action build)
        {
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.pressed.Clear();
            PlayerPrefs.values.Clear();
            iCloudManager.Reset();
            HasQuit = reloading = quitting = false;
            builder = build;
            LoadScene();
        }

        /// <summary>Destroys the scene, builds it again, then wakes what is active, in creation order.</summary>
        private static void LoadScene()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null).ToArray())
                Kill(go);
            toDestroy.Clear();
            coroutines.RemoveAll(c => c.done);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (Behaviour b in behaviours.ToArray())
                if (b && b.gameObject.activeInHierarchy)
                    b.Wake();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60f); n > 0 && !HasQuit; n--)
                Frame();
        }

        /// <summary>One frame: Start, Update, coroutines, then destroys, a level load or the quit.</summary>
        public static void Frame()
        {
            if (HasQuit)
                return;
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(Input.pressed);
            Input.pressed.Clear();
            foreach (Behaviour b in behaviours.ToArray())
                if (b.isOn && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (Behaviour b in behaviours.ToArray())
                if (b.isOn && b.started)
                    b.Send("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready)
                    c.Step();
            coroutines.RemoveAll(c => c.done);
            Input.down.Clear();
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o is GameObject go) Kill(go);
                else if (o is Component c) Kill(c);
            }
            if (quitting)
            {
                foreach (Behaviour b in behaviours.ToArray())
                    b.Send("OnApplicationQuit");
                HasQuit = true;
            }
            else if (reloading)
            {
                reloading = false;
                LoadScene();
            }
        }

        public static void Press(KeyCode key)
        {
            if (Input.held.Add(key))
                Input.pressed.Add(key);
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);

        /// <summary>The other collider enters the trigger on this object.</summary>
        public static void Touch(GameObject trigger, Collider2D other)
        {
            if (trigger.activeInHierarchy)
                foreach (Component c in trigger.components.ToArray())
                    if (c is Behaviour b && b)
                        b.Send("OnTriggerEnter2D", other);
        }

        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (Component c in go.components.ToArray())
                Kill(c);
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        private static void Kill(Component c)
        {
            if (c.destroyed)
                return;
            if (c is Behaviour b)
            {
                b.dying = true;
                b.Refresh();
                if (b.awoken)
                    b.Send("OnDestroy");
                behaviours.Remove(b);
                (b as MonoBehaviour)?.StopAllCoroutines();
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>The message method of that name and argument count, whatever its access.</summary>
        internal static MethodInfo FindMessage(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name, args), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return messages[(type, name, args)] = found;
        }
    }
}
