// Stand-in for the Unity engine (not rebuilt): only the members this project calls. Objects live in one scene
// list, Invoke and coroutines run on a game clock that the host advances (Time.RunUntil), PlayerPrefs are kept
// in memory and in the file PlayerPrefs.txt of the working folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Takes effect at once here, unlike Unity, which destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        public static T[] FindObjectsOfType<T>()
        {
            // Only activeSelf is checked here; Unity also leaves out objects whose parent is
            // inactive.
            return GameObject.all.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake is not run here, unlike Unity, which runs it at once on an active object;
        /// Scene.Build calls Awake and Start itself.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return all.FirstOrDefault(go => go.activeSelf && go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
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
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Time.Schedule(this, time, () => method.Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // Any yield other than WaitForSeconds, null included, resumes after zero game time
                // here, rather than on the next frame as in Unity.
                Time.Schedule(this, wait == null ? 0 : wait.seconds, () => StartCoroutine(routine));
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The game clock: due Invokes and coroutine steps run in time order; those of a destroyed behaviour are dropped.
    public static class Time
    {
        public static float time;
        static readonly List<Tuple<float, long, MonoBehaviour, Action>> due = new List<Tuple<float, long, MonoBehaviour, Action>>();
        static long count;

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            due.Add(Tuple.Create(time + delay, count++, owner, action));
        }

        // Runs what falls due until the given time; stops early, returning false, when a scene load is asked for.
        public static bool RunUntil(float end)
        {
            while (SceneManagement.SceneManager.requested == null)
            {
                var next = due.Where(d => d.Item1 <= end).OrderBy(d => d.Item1).ThenBy(d => d.Item2).FirstOrDefault();
                if (next == null)
                {
                    time = end;
                    return true;
                }
                due.Remove(next);
                time = next.Item1;
                if (!next.Item3.destroyed)
                {
                    next.Item4();
                }
            }
            return false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            string[] kv = line.Split('\t');
                            data[kv[0]] = kv[1];
                        }
                    }
                }
                return data;
            }
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Data.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static void DeleteAll()
        {
            Data.Clear();
        }

        /// <summary>
        /// Writes a text file in the working folder, not the platform store that Unity uses.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FileName, Data.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, until the host carries the load out.
        public static string requested;

        /// <summary>
        /// Only records the request; Unity loads the scene by itself on the next frame, while here
        /// nothing happens until the host calls Carry.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = "" + sceneBuildIndex;
        }

        // Carries out the load asked for: the current scene's objects are destroyed. Returns the scene asked for.
        public static string Carry()
        {
            string sceneName = requested;
            requested = null;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Object.Destroy(go);
            }
            return sceneName;
        }
    }
}
