// Stand-in for the Unity engine's object model and frame loop (Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, coroutines). No rendering and no physics: a host program
// registers scene builders, loads the first scene and runs frames of a given length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T found) return found;
                    }
                }
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.kept = true;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake is sent here. This stub never calls OnEnable or OnDisable, whether on
        /// activation, deactivation or a change of enabled, while Unity calls them.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeAll();
        }

        /// <summary>Like Unity's serializer, fills null public List, array and string fields.</summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            c.name = name;
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            Engine.AwakeAll();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken, started;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Looks at this object first, then its children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren<T>() passes over inactive objects by default, but
            // this stub searches inactive children too.
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive GameObject, but this stub starts
            // it regardless.
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;

        // Runs to the next yield; WaitForSeconds counts scaled time, null waits for the next frame.
        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                done = true;
            }
            if (done) return;
            resumeFrame = Engine.frameCount + 1;
            // Any other yielded value, a Coroutine included, waits just one frame here. Unity
            // waits for a yielded coroutine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Engine.scaledTime + wait.seconds : 0;
        }
    }

    /// <summary>
    /// Stand-in only: what the Unity player does around the scripts. The host registers a builder
    /// per scene (what the editor's scene file would hold), loads the first scene and runs frames.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;
        internal static double scaledTime;
        internal static bool building;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;

        /// <summary>Every GameObject of the loaded scenes, in the order they were made.</summary>
        public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
        }

        /// <summary>Builds the first scene at once: Awake, but no OnLevelWasLoaded.</summary>
        public static void LoadFirstScene(string name)
        {
            Load(name, false);
        }

        /// <summary>
        /// One frame in Unity's order: a pending scene load, mouse release (OnMouseUp), Start,
        /// Update, coroutines, animators.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;

            if (pendingAsync != null && pendingAsync.progress < 0.9f)
            {
                pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
            }
            else if (pendingAsync != null)
            {
                pendingScene = pendingAsync.scene;
                pendingAsync.isDone = true;
                pendingAsync = null;
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene, true);
            }

            if (Input.released != null)
            {
                GameObject target = Input.released;
                Input.released = null;
                if (target.activeInHierarchy) Send(target.components, "OnMouseUp");
            }

            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && Running(b)) Call(b, "Update");
            }
            List<Animator> animators = objects.SelectMany(go => go.components).OfType<Animator>().ToList();
            foreach (Animator a in animators)
            {
                if (a.gameObject.activeInHierarchy) a.SeenFromUpdate();
            }

            foreach (Coroutine co in coroutines.ToList())
            {
                // Deactivating the owner's GameObject does not stop its coroutines in this stub,
                // while Unity stops them. Only removal from the loaded objects skips them.
                if (co.done || !objects.Contains(co.owner.gameObject)) continue;
                if (frameCount >= co.resumeFrame && scaledTime >= co.resumeAt) co.Step();
            }
            coroutines.RemoveAll(co => co.done);

            foreach (Animator a in animators)
            {
                if (a.gameObject.activeInHierarchy && a.enabled) a.Advance();
            }
            Input.pressedThisFrame = false;
            Input.releasedThisFrame = false;
        }

        /// <summary>Sends a message such as OnApplicationPause to every live script.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            Send(Live(), message, args);
        }

        /// <summary>
        /// Between tests: a new, empty player, as if the game were started again (static fields of
        /// the game's own scripts go back to their defaults, as a domain reload does).
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            builders.Clear();
            sceneOrder.Clear();
            activeScene = "";
            pendingScene = null;
            pendingAsync = null;
            frameCount = 0;
            scaledTime = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Random.rng = new System.Random(1);
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") || t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }

        static void Load(string name, bool notify)
        {
            foreach (GameObject go in objects.ToList())
            {
                // Objects not kept are only dropped from the list. No OnDestroy is sent, unlike
                // Unity.
                if (!Kept(go)) objects.Remove(go);
            }
            coroutines.RemoveAll(co => !objects.Contains(co.owner.gameObject));
            activeScene = name;
            building = true;
            builders[name]();
            building = false;
            AwakeAll();
            if (notify)
            {
                foreach (MonoBehaviour b in Live())
                {
                    MethodInfo m = Find(b, "OnLevelWasLoaded");
                    if (m != null) Call(b, m.Name, m.GetParameters().Length == 1 ? new object[] { sceneOrder.IndexOf(name) } : new object[0]);
                }
            }
        }

        static bool Kept(GameObject go)
        {
            return go.kept || go.transform.parent != null && Kept(go.transform.parent.gameObject);
        }

        internal static void AwakeAll()
        {
            if (building) return;
            foreach (MonoBehaviour b in Live())
            {
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        static bool Running(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static void Send(IEnumerable<Component> targets, string message, params object[] args)
        {
            foreach (Component c in targets.ToList())
            {
                if (c is MonoBehaviour b && Running(b)) Call(b, message, args);
            }
        }

        // As the player does, an exception in a script is written to the log and the frame goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                Find(b, message)?.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static MethodInfo Find(MonoBehaviour b, string message)
        {
            return b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }
}
