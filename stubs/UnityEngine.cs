// Plain stand-in for the Unity engine: only what the scripts, the example and the tests call. Player
// plays one loaded scene frame by frame, with Unity's rules for Start, Update, coroutines, repeating
// calls and scene loads; the host registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Player.next = sceneName;
        }
    }
}

namespace UnityEngine
{
    public static class Player
    {
        class Repeat
        {
            public MonoBehaviour target;
            public string method;
            public float time, rate;
        }

        class Routine
        {
            public IEnumerator steps;
            public int frame;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeat> repeats = new List<Repeat>();
        static List<Action> later = new List<Action>();
        internal static string next;
        static int frame;
        static float time;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        public static MonoBehaviour Find(string script)
        {
            return Components().FirstOrDefault(c => c.GetType().Name == script);
        }

        /// <summary>Runs one frame of the given length in seconds of game time.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            if (next != null)
            {
                objects.Clear();
                routines.Clear();
                repeats.Clear();
                Console.WriteLine("[scene] " + next);
                Action build = scenes[next];
                next = null;
                build();
            }
            List<Action> due = later;
            later = new List<Action>();
            due.ForEach(action => action());
            List<MonoBehaviour> components = Components().ToList();
            foreach (MonoBehaviour c in components.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            components.ForEach(c => Call(c, "Update"));
            foreach (Repeat r in repeats.Where(r => r.time <= time).ToList())
            {
                r.time += r.rate;
                Call(r.target, r.method);
            }
            foreach (Routine r in routines.Where(r => r.frame < frame && (!(r.steps.Current is WWW www) || www.isDone)).ToList())
            {
                routines.Remove(r);
                Step(r.steps);
            }
            time += seconds;
        }

        /// <summary>Runs an action at the start of the next frame, as plug-ins hand results to the main thread.</summary>
        internal static void Later(Action action)
        {
            later.Add(action);
        }

        internal static void Step(IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                routines.Add(new Routine { steps = steps, frame = frame });
            }
        }

        internal static void InvokeRepeating(MonoBehaviour target, string method, float delay, float rate)
        {
            repeats.Add(new Repeat { target = target, method = method, time = time + delay, rate = rate });
        }

        static IEnumerable<MonoBehaviour> Components()
        {
            return objects.SelectMany(o => o.components);
        }

        static void Call(MonoBehaviour target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }

    public class MonoBehaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Unity returns a Coroutine that can be passed to StopCoroutine; this stub returns
        /// nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class GameObject
    {
        readonly string name;
        bool active = true;
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        /// <summary>
        /// Unity also gives each new GameObject a Transform component; this stub adds none.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Unity runs Awake and OnEnable inside AddComponent; this stub calls neither, and Start
        /// waits for the next Player.Frame.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// In Unity a hidden GameObject's scripts stop receiving Update. Here the flag changes only
        /// activeSelf and the printed line, and Player.Frame still updates every component.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value != active)
            {
                active = value;
                Console.WriteLine("[ui] " + name + (value ? " shown" : " hidden"));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>An HTTP GET in the background; a coroutine that yields it resumes once it is done.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> download;

        public WWW(string url)
        {
            download = Get(url);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string text
        {
            get { return download.Result; }
        }

        public string error { get; private set; }

        /// <summary>Nothing to release here: the client is shared and the download holds no native resources.</summary>
        public void Dispose()
        {
        }

        async Task<string> Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                return null;
            }
        }
    }
}
