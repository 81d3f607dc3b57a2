// A plain stand-in for the Unity engine's frame loop, trigger contacts, clock, input and random numbers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the objects of the current scene and the frame step.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> later = new List<(Object obj, float time)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Runs one frame that lasted the given seconds.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (SceneManager.pending >= 0)
            {
                Load();
            }
            Time.deltaTime = seconds;
            Time.time += seconds;
            Input.Frame();
            foreach ((Object obj, float time) item in later.ToArray())
            {
                if (item.time <= Time.time)
                {
                    later.Remove(item);
                    item.obj.Remove();
                }
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                Wake(gameObject);
            }
            Contacts();
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in Behaviours(gameObject))
                {
                    if (behaviour != null)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            Send(behaviour, "Start", null);
                        }
                        Send(behaviour, "Update", null);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the scene with the one registered at the pending index. Frame wakes it once it is all built.
        /// </summary>
        static void Load()
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (GameObject gameObject in objects.ToArray())
            {
                gameObject.Remove();
            }
            SceneManager.scenes[index]();
        }

        internal static void Wake(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in Behaviours(gameObject))
            {
                if (behaviour != null && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake", null);
                }
            }
        }

        static MonoBehaviour[] Behaviours(GameObject gameObject)
        {
            return gameObject.activeSelf ? gameObject.components.OfType<MonoBehaviour>().ToArray() : new MonoBehaviour[0];
        }

        /// <summary>
        /// Calls the behaviour's own method of that name, private or public, if it has one.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(behaviour, argument == null ? null : new[] { argument });
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter2D or OnTriggerExit2D to both objects when two boxes, one of them a
        /// trigger, start or stop overlapping.
        /// </summary>
        static void Contacts()
        {
            contacts.RemoveWhere(pair => pair.Item1 == null || pair.Item2 == null);
            List<Collider2D> colliders = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    bool touching = (a.isTrigger || b.isTrigger) && a.Overlaps(b);
                    if (touching ? contacts.Add((a, b)) : contacts.Remove((a, b)))
                    {
                        string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                }
            }
        }

        static void SendAll(GameObject gameObject, string message, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in Behaviours(gameObject))
            {
                Send(behaviour, message, other);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Input
    {
        /// <summary>
        /// The buttons the host holds down.
        /// </summary>
        public static HashSet<string> held = new HashSet<string>();
        static HashSet<string> before = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// True only on the frame the button goes down.
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        internal static void Frame()
        {
            down = new HashSet<string>(held.Except(before));
            before = new HashSet<string>(held);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build settings' list: the host registers the builder of each scene at its index.
        /// </summary>
        public static System.Action[] scenes = new System.Action[0];
        internal static int pending = -1;

        /// <summary>
        /// Replaces the current scene with the one at sceneBuildIndex on the next frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }
    }
}
