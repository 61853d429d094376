// Stand-in for the Unity engine, not Unity itself: objects, components and behaviours, the frame
// loop that a host drives (Host), time, cursor, logging, PlayerPrefs and ScriptableObject, with the
// members that the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object tests as false and equals null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>
        /// Two different destroyed objects compare unequal here; Unity treats any two destroyed
        /// objects as equal.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return a.destroyed;
            if (ReferenceEquals(a, null)) return b.destroyed;
            return false;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Copy(position, rotation);

        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, inScene = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            // Activating wakes components not yet awoken, but OnEnable and OnDisable are never
            // sent here; Unity sends them on each change of active state.
            active = value;
            if (value) components.ToList().ForEach(Host.Awaken);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.active && g.name == name);

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Host.Awaken(component);
        }

        internal GameObject Copy(Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            copy.SetActive(active);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy()
        {
            // MemberwiseClone keeps any field that points at the original object or its
            // components, whereas Unity's Instantiate redirects such references within the copied
            // object to the copy.
            var copy = (Component)MemberwiseClone();
            copy.awoken = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.active && gameObject.inScene && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// On an inactive object Resume drops the routine without running it or reporting anything;
        /// Unity logs an error in that case.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.Resume(coroutine);
            return coroutine;
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Empty here: Unity's AsyncOperation has isDone, progress and allowSceneActivation, none of
    /// which exist on this one.
    /// </summary>
    public class AsyncOperation
    {
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public enum Space { World, Self }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Here quitting only raises the event; frames still step afterwards, whereas Unity's
        /// player closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        internal static void Reset() => quitting = null;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the run and cleared by Host.Reset; Unity keeps PlayerPrefs on disk
        /// between sessions.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The host's side of the stand-in: it steps frames as the engine does, makes prefabs that stay
    /// out of the scene, and clears everything between runs.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>Runs frames of deltaTime seconds each.</summary>
        public static void Step(float deltaTime, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
                Time.time += deltaTime;
                foreach (var behaviour in Live<MonoBehaviour>().ToArray())
                {
                    if (behaviour.isActiveAndEnabled) Begin(behaviour);
                }
                // FixedUpdate runs once per stepped frame whatever deltaTime is; Unity runs it at
                // its fixed timestep, zero or more times a frame.
                Call("FixedUpdate");
                Physics.Triggers();
                Physics.MouseDown();
                Call("Update");
                foreach (var agent in Live<NavMeshAgent>().Where(a => a.enabled).ToArray()) agent.Advance();
                foreach (var coroutine in coroutines.ToArray())
                {
                    if (coroutine.frame < frame && coroutine.wakeAt <= Time.time)
                    {
                        coroutines.Remove(coroutine);
                        Resume(coroutine);
                    }
                }
                Call("LateUpdate");
                var due = destroys.Where(d => d.at <= Time.time).ToList();
                destroys.RemoveAll(due.Contains);
                due.ForEach(d => Kill(d.target));
                SceneManager.Finish();
                Input.EndFrame();
            }
        }

        /// <summary>Steps frames of deltaTime until seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.125f) => Step(deltaTime, (int)Math.Round(seconds / deltaTime));

        /// <summary>A prefab: an object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { inScene = false };
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Empties the scene and every static state, as at the engine's start.</summary>
        public static void Reset()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            destroys.Clear();
            coroutines.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            PlayerPrefs.DeleteAll();
            Application.Reset();
            Input.Reset();
            Physics.Reset();
            SceneManager.Reset();
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>());

        internal static void Awaken(Component component)
        {
            if (component.awoken || !component.gameObject.active || !component.gameObject.inScene) return;
            component.awoken = true;
            Invoke(component, "Awake");
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.isActiveAndEnabled) Invoke(behaviour, message, args);
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.owner || !coroutine.owner.gameObject.active || !coroutine.routine.MoveNext()) return;
            coroutine.frame = frame;
            // Any yield other than WaitForSeconds waits one frame; in Unity, yielding a started
            // Coroutine waits until it finishes.
            coroutine.wakeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            coroutines.Add(coroutine);
        }

        internal static void Kill(Object target)
        {
            if (target is GameObject gameObject)
            {
                // No OnDestroy is sent to the destroyed behaviours here, unlike Unity.
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (!ReferenceEquals(target, null)) target.destroyed = true;
        }

        static void Begin(MonoBehaviour behaviour)
        {
            if (behaviour.started) return;
            behaviour.started = true;
            Invoke(behaviour, "Start");
        }

        static void Call(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>().ToArray())
            {
                if (behaviour.isActiveAndEnabled && Method(behaviour.GetType(), message) != null)
                {
                    Begin(behaviour);
                    Invoke(behaviour, message);
                }
            }
        }

        static void Invoke(Component target, string message, params object[] args) =>
            Method(target.GetType(), message)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        static MethodInfo Method(Type type, string message)
        {
            if (!messages.TryGetValue((type, message), out var method))
            {
                method = messages[(type, message)] = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method;
        }
    }
}
