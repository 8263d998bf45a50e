// A stand-in for the Unity engine: the members that the scripts call, and the engine's part that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
    public struct Vector3 { public float x; }
    public struct Quaternion { public static Quaternion identity; }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public bool activeSelf = true, destroyed;
        public readonly List<Component> components = new();
        public GameObject(string name) { this.name = name; AddComponent<Transform>(); Engine.objects.Add(this); }
        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        /// <summary>
        /// Rotation is ignored here, unlike Unity, which applies it to the copy; fields are copied
        /// shallowly, so references to the original object or its components still point to the
        /// original, where Unity redirects them to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
            foreach (var c in copy.components) c.gameObject = copy;
            copy.transform.position = position;
            return copy;
        }
    }

    public class Transform : Component { public Vector3 position, localScale = new Vector3 { x = 1 }; }
    public class Collider2D : Component { }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class AudioSource : Component { public bool enabled = true; }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> parameters = new();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays true until something sets it otherwise, unlike Unity, which clears a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class MonoBehaviour : Component
    {
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds { public readonly float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public static class Time { public static float deltaTime; }
    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static KeyCode? key; // down for one frame
        /// <summary>
        /// An axis that was never set reads 0, unlike Unity, which throws for an axis not defined
        /// in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Application { public static bool quitting; public static void Quit() => quitting = true; }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> doomed = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static readonly List<(MonoBehaviour owner, IEnumerator steps, double at)> routines = new();
        static double now;

        static bool Live(GameObject o) => o.activeSelf && !o.destroyed;
        static IEnumerable<MonoBehaviour> Behaviours(GameObject o) => Live(o) ? o.components.OfType<MonoBehaviour>().ToList() : [];

        internal static void Resume(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext()) routines.Add((owner, steps, now + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            foreach (var b in objects.ToList().SelectMany(Behaviours)) if (started.Add(b)) b.Send("Start");
            foreach (var b in objects.ToList().SelectMany(Behaviours)) b.Send("Update");
            foreach (var r in routines.ToList())
                if (!Live(r.owner.gameObject)) routines.Remove(r);
                else if (now >= r.at)
                {
                    routines.Remove(r);
                    Resume(r.owner, r.steps);
                }
            foreach (var o in doomed) { o.destroyed = true; objects.Remove(o); }
            doomed.Clear();
            Input.key = null;
        }

        public static void Meet(GameObject a, GameObject b) => Touch("OnTriggerEnter2D", a, b);
        public static void Part(GameObject a, GameObject b) => Touch("OnTriggerExit2D", a, b);

        static void Touch(string message, GameObject a, GameObject b)
        {
            foreach (var m in Behaviours(a)) m.Send(message, b.GetComponent<Collider2D>());
            foreach (var m in Behaviours(b)) m.Send(message, a.GetComponent<Collider2D>());
        }

        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); started.Clear(); routines.Clear(); Input.axes.Clear();
            Input.key = null; Application.quitting = false; SceneManager.requested = null;
        }
    }
}

namespace UnityEngine.UI { public class Text : Component { public string text; } }
namespace TMPro { public class TMP_Text : UnityEngine.Component { public string text; } }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int? requested; // the scene that the host builds next

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
            Engine.doomed.AddRange(Engine.objects);
        }
    }
}
