// Stand-in for the Unity engine (not Unity's code): the player loop that builds scenes, sends the life cycle
// messages, runs frames and coroutines, and the static services (Time, SceneManager, Application, Screen, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the host registers how each scene is built, starts the first one and
    /// runs the frames.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static int s_Building;
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Routine> s_Routines = new List<Routine>();
        private static readonly List<GameObject> s_ToDestroy = new List<GameObject>();
        private static string s_NextScene;
        private static AsyncOperation s_NextLoad;
        private static long s_Frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public long frame;
            public float wakeTime;
        }

        public static bool hasQuit { get; private set; }

        /// <summary>The objects of the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> objects
        {
            get { return s_Objects; }
        }

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        /// <summary>Ends whatever runs, as a new start of the player does, and loads the first scene.</summary>
        public static void Start(string firstScene)
        {
            foreach (GameObject go in s_Objects.Where(o => o.transform.parent == null).ToList())
            {
                Remove(go);
            }
            s_Routines.Clear();
            s_ToDestroy.Clear();
            s_Frame = 0;
            hasQuit = false;
            LoadScene(firstScene);
            Frame();
        }

        public static void Run(float seconds)
        {
            for (long frames = (long)Math.Round(seconds / Step); frames > 0; frames--)
            {
                Frame();
            }
        }

        /// <summary>A prefab is kept out of the scene: it gets no messages and FindObjectOfType doesn't see it.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.m_InScene = false;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                MakePrefab(child.gameObject);
            }
        }

        private static void Frame()
        {
            Time.time = (float)(s_Frame * (double)Step);
            if (s_NextScene != null)
            {
                Load();
            }
            foreach (Component component in Live())
            {
                if (!component.m_Started && IsLive(component))
                {
                    component.m_Started = true;
                    Send(component, "Start");
                }
            }
            // Exactly one FixedUpdate per frame; Unity runs FixedUpdate zero or more times a
            // frame, as many fixed steps as the elapsed time holds.
            SendToLive("FixedUpdate");
            SendToLive("Update");
            foreach (Routine routine in s_Routines.ToList())
            {
                // Only WaitForSeconds and AsyncOperation hold a routine back; any other yielded
                // value, a nested IEnumerator included, resumes it on the next frame, whereas
                // Unity first runs a yielded IEnumerator as a nested coroutine.
                bool waiting = routine.routine.Current is WaitForSeconds && Time.time < routine.wakeTime
                    || routine.routine.Current is AsyncOperation operation && !operation.isDone;
                if (!routine.owner.gameObject.activeInHierarchy || routine.owner.m_Destroyed)
                {
                    s_Routines.Remove(routine);
                }
                else if (routine.frame < s_Frame && !waiting)
                {
                    Resume(routine);
                }
            }
            SendToLive("LateUpdate");
            foreach (GameObject go in s_ToDestroy.ToList())
            {
                Remove(go);
            }
            s_ToDestroy.Clear();
            s_Frame++;
        }

        private static List<Component> Live()
        {
            return s_Objects.Where(go => go.activeInHierarchy && !go.m_Dying).SelectMany(go => go.m_Components).ToList();
        }

        private static bool IsLive(Component component)
        {
            return !component.m_Destroyed && !component.gameObject.m_Dying && component.gameObject.activeInHierarchy;
        }

        private static void SendToLive(string message)
        {
            foreach (Component component in Live())
            {
                if (IsLive(component))
                {
                    Send(component, message);
                }
            }
        }

        /// <summary>Calls a message by name, as Unity does: private methods and a base class's ones too.</summary>
        internal static void Send(Component component, string message)
        {
            Type type = component.GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Enable(Component component)
        {
            if (!component.m_Awoken)
            {
                component.m_Awoken = true;
                Send(component, "Awake");
            }
            if (!component.m_Enabled && component.gameObject.activeInHierarchy)
            {
                component.m_Enabled = true;
                Send(component, "OnEnable");
            }
        }

        internal static void Activate(GameObject go, bool active)
        {
            if (s_Building > 0 || !go.m_InScene)
            {
                return;
            }
            foreach (Component component in go.m_Components.ToList())
            {
                if (active)
                {
                    Enable(component);
                }
                else if (component.m_Enabled)
                {
                    component.m_Enabled = false;
                    Send(component, "OnDisable");
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        private static void EnableFrom(int first)
        {
            foreach (GameObject go in s_Objects.Skip(first).ToList())
            {
                foreach (Component component in go.m_Components.ToList())
                {
                    if (go.activeInHierarchy)
                    {
                        Enable(component);
                    }
                }
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (!go.m_Dying)
            {
                go.m_Dying = true;
                s_ToDestroy.Add(go);
            }
        }

        private static void Remove(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Activate(go, false);
            }
            go.transform.parent?.m_Children.Remove(go.transform);
            // Destroyed components get only OnDisable; Unity also sends them OnDestroy.
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            go.m_Components.ForEach(component => component.m_Destroyed = true);
            s_Objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static AsyncOperation LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            s_NextScene = name;
            return s_NextLoad = new AsyncOperation();
        }

        private static void Load()
        {
            string name = s_NextScene;
            s_NextScene = null;
            foreach (GameObject go in s_Objects.Where(o => o.transform.parent == null && !o.m_DontDestroy).ToList())
            {
                Remove(go);
            }
            int first = s_Objects.Count;
            s_Building++;
            s_Scenes[name]();
            s_Building--;
            Console.WriteLine("scene loaded: " + name);
            EnableFrom(first);
            s_NextLoad.isDone = true;
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            int first = s_Objects.Count;
            s_Building++;
            GameObject clone = Clone(source, null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, clones);
                }
            }
            s_Building--;
            clone.name = source.name + "(Clone)";
            // The clone's root is always active, even when the original is inactive; Unity's
            // Instantiate keeps the original's active state.
            clone.m_ActiveSelf = true;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            EnableFrom(first);
            return (T)clones[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, m_ActiveSelf = source.m_ActiveSelf };
            go.transform.SetParent(parent);
            go.transform.m_LocalPosition = source.transform.m_LocalPosition;
            go.transform.m_LocalRotation = source.transform.m_LocalRotation;
            clones[source] = go;
            clones[source.transform] = go.transform;
            foreach (Component component in source.m_Components.Where(c => !(c is Transform)))
            {
                clones[component] = go.AddComponent(component.GetType());
            }
            foreach (Transform child in source.transform)
            {
                Clone(child.gameObject, go.transform, clones);
            }
            return go;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]), pointing references inside the
        /// cloned hierarchy at the clones.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> clones)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        field.SetValue(to, CloneValue(field.GetValue(from), clones));
                    }
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> clones)
        {
            if (value is Object obj && clones.TryGetValue(obj, out Object clone))
            {
                return clone;
            }
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CloneValue(array.GetValue(i), clones), i);
                }
                return array;
            }
            // Other values are shared, not copied: a serializable class or a List held in a field
            // is the same instance in the original and the clone, whereas Unity's Instantiate
            // gives the clone its own copy.
            return value;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine started = new Routine { owner = owner, routine = routine };
            if (Resume(started))
            {
                s_Routines.Add(started);
            }
        }

        private static bool Resume(Routine routine)
        {
            routine.frame = s_Frame;
            if (!routine.routine.MoveNext())
            {
                s_Routines.Remove(routine);
                return false;
            }
            if (routine.routine.Current is WaitForSeconds wait)
            {
                routine.wakeTime = Time.time + wait.m_Seconds;
            }
            return true;
        }

        internal static void Quit()
        {
            foreach (Component component in Live())
            {
                Send(component, "OnApplicationQuit");
            }
            hasQuit = true;
            Console.WriteLine("application quit");
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Always Step, 0.02 s, because each frame advances time by exactly that; in Unity it
            // is the real time since the last frame.
            get { return Engine.Step; }
        }

        public static float time { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        private static string s_PersistentDataPath;

        /// <summary>Settable here, so that runs and tests can keep their saves in a folder of their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                        Environment.SpecialFolderOption.Create), "unity-stand-in");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the URL; nothing is opened.
            Console.WriteLine("open URL: " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Only stored; nothing keeps a display awake or lets it sleep.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadScene(sceneName);
        }
    }
}
