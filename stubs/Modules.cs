// Stand-in for the Unity engine, not Unity itself: scene loading, UI controls, the navigation agent
// (straight toward its destination, no navigation mesh), TextMeshPro texts and UnityEvent, with the
// members that src/ calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load takes effect at the frame's end; the last request of a frame wins.</summary>
    public static class SceneManager
    {
        static Scene? pending;
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = new Scene { name = sceneName, buildIndex = -1 };
        /// <summary>
        /// The scene loaded by index gets an empty name here; Unity gives it the name from the
        /// build settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pending = new Scene { name = "", buildIndex = sceneBuildIndex };

        /// <summary>
        /// Same as LoadScene here, switching at the frame's end; Unity loads asynchronously over
        /// frames and reports progress through the operation.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        internal static void Finish()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            foreach (var gameObject in Host.objects.ToArray())
            {
                if (!gameObject.keep) Host.Kill(gameObject);
            }
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool hasPath;
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        /// <summary>Moves straight toward the destination at speed, once a frame.</summary>
        internal void Advance()
        {
            // The agent never turns its transform and has no acceleration or stopping distance;
            // Unity's agent by default rotates toward its travel.
            if (!hasPath) return;
            var toGo = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toGo.magnitude <= step ? destination : transform.position + toGo.normalized * step;
        }
    }
}

namespace UnityEngine.UIElements
{
    // src/ names this namespace in a using and takes nothing from it.
    internal static class Empty
    {
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}
