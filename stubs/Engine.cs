// Stand-in for the Unity engine's object model and frame loop: only what the game's scripts and
// the host call. Unity itself is not rebuilt; Engine is this stand-in's own host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject
    {
        public string name;
        public GameObject parent;
        bool active = true;
        readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return active && (parent == null || parent.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        public IEnumerable<Component> Components { get { return components; } }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Only objects active in the hierarchy of the loaded scene are found.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Time.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.Step(c);
            return c;
        }
    }

    /// <summary>
    /// The frame loop: Awake and Start once per component before its first frame, then each frame
    /// FixedUpdate (not while paused) and Update, then due Invokes and coroutines. One frame is
    /// 0.02 s of game time, scaled by Time.timeScale.
    /// </summary>
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>What played (sounds, effects) since the host last cleared it.</summary>
        public static readonly List<string> played = new List<string>();
        /// <summary>Exceptions thrown by scripts, which Unity logs and goes on past.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>Builds scene n; set by the host.</summary>
        public static Action<int> sceneBuilder;
        /// <summary>Run at the start of each frame, for services that hand data to the game.</summary>
        public static event Action frameStarted;
        public static int loadedLevel;
        static int pendingLevel = -1;

        internal class PendingInvoke { public MonoBehaviour owner; public string method; public float due; }

        public static void RequestLoad(int level) { pendingLevel = level; }

        /// <summary>Clears the loaded scene and builds scene level in its place.</summary>
        public static void Load(int level)
        {
            pendingLevel = -1;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            loadedLevel = level;
            sceneBuilder(level);
            StartNew();
        }

        /// <summary>Awake, then Start, for each active component that has not started.</summary>
        static void StartNew()
        {
            List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
            foreach (MonoBehaviour b in fresh.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in fresh) { b.started = true; Call(b, "Start"); }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
        }

        public static void Frame()
        {
            StartNew();
            frameStarted?.Invoke();
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate");
                foreach (Rigidbody2D body in objects.SelectMany(o => o.Components).OfType<Rigidbody2D>())
                    if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update");
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.resumeAt <= Time.time) { coroutines.Remove(c); Step(c); }
            }
            Input.touches = new Touch[0];
            if (pendingLevel >= 0) Load(pendingLevel);
        }

        /// <summary>Runs frames for the given seconds of frame time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameSeconds); n > 0; n--) Frame();
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
            coroutines.Add(c);
        }

        /// <summary>Delivers a click on the object (OnMouseDown to its scripts).</summary>
        public static void MouseDown(GameObject target)
        {
            foreach (MonoBehaviour b in target.Components.OfType<MonoBehaviour>().ToList()) Call(b, "OnMouseDown");
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList())
                Call(b, "OnApplicationQuit");
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Guard(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        /// <summary>Runs a script's code; as in Unity, an exception is logged and play goes on.</summary>
        public static void Guard(Action scriptCode)
        {
            try
            {
                scriptCode();
            }
            catch (Exception e)
            {
                errors.Add(e);
                Debug.Log(e.ToString());
            }
        }
    }
}
