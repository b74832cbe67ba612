// Stand-in for the Unity engine (UnityEngine): only the members that src/ calls, doing their work on a plain
// list of objects. Engine does the player's part: it loads a scene and runs its frames for whoever runs it.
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

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components)
            {
                var copied = (Component)component.MemberwiseClone();
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            Engine.Add(copy);
            return copy;
        }

        /// <summary>
        /// Removes the object and runs OnDestroy at once, where Unity waits until after the current
        /// Update loop; a component passed here fails the cast, while Unity destroys just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) =>
            (target is Component component ? component.gameObject : (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();

        public GameObject(string name) => this.name = name;

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
        /// <summary>
        /// A tag nobody uses gives null here; Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (var component in components.ToArray())
                received |= Engine.Call(component, methodName);
            // Unity logs this as an error; here it goes to standard output among the example's
            // printout.
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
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
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new Color(0, 1, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Engine.pressed == buttonName;
    }

    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            foreach (var unloaded in Engine.scene.Where(o => !o.kept).ToArray())
                Engine.Remove(unloaded);
            loadedLevelName = name;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// Saved integers, kept in a text file of key=value lines in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> store;

        private static Dictionary<string, int> Store => store ??= File.Exists(FileName)
            ? File.ReadLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static void SetInt(string key, int value) => Store[key] = value;
        public static int GetInt(string key) => Store.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        /// <summary>
        /// Unity also writes PlayerPrefs when the application quits; here nothing reaches the file
        /// without Save.
        /// </summary>
        public static void Save() => File.WriteAllLines(FileName, Store.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// The player's part: the loaded scene, game time and frames. A frame calls Start where it is due (also on
    /// objects that another Start made), then Update, then resumes the coroutines whose wait has passed.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        internal static string pressed;
        private static float time;

        /// <summary>Ends the scene as LoadLevel does, then puts the level's objects in it and runs their Awake.</summary>
        public static void Load(string level, params GameObject[] objects)
        {
            Application.LoadLevel(level);
            foreach (var loaded in objects)
                Add(loaded);
        }

        /// <summary>Input.GetButtonDown(button) is true in the next frame.</summary>
        public static void Press(string button) => pressed = button;

        public static void Frame(float seconds)
        {
            time += seconds;
            for (var due = Unstarted(); due.Length > 0; due = Unstarted())
                foreach (var component in due)
                {
                    started.Add(component);
                    Call(component, "Start");
                }
            // Update and Start reach every component of an active object, also a disabled one,
            // which Unity skips.
            foreach (var component in ActiveComponents())
                Call(component, "Update");
            // A coroutine resumes while its object stays in the scene, even deactivated, whereas
            // Unity stops coroutines of a deactivated object.
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && routine.due <= time && scene.Contains(routine.owner.gameObject))
                    Step(routine);
            pressed = null;
        }

        internal static IEnumerable<GameObject> Active() => scene.Where(o => o.activeSelf);

        internal static void Add(GameObject added)
        {
            scene.Add(added);
            foreach (var component in added.components.ToArray())
                Call(component, "Awake");
        }

        /// <summary>Takes the object out of the scene and runs its OnDestroy.</summary>
        internal static void Remove(GameObject removed)
        {
            if (scene.Remove(removed))
                foreach (var component in removed.components.ToArray())
                    Call(component, "OnDestroy");
        }

        internal static bool Call(Component component, string methodName)
        {
            var method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            return method != null;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static Component[] ActiveComponents() => Active().SelectMany(o => o.components).ToArray();

        private static Component[] Unstarted() => ActiveComponents().Where(c => !started.Contains(c)).ToArray();

        private static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.due = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(routine);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }
    }
}
