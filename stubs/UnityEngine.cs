// Stand-in for the Unity engine, which can't run here: only the members that src/ and example/
// use, with the engine's meaning, and a plain player loop that the host (example/) drives. It
// draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        // t is clamped to 0..1, so at 1 and beyond the result is b itself.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x * (1f - t) + b.x * t, a.y * (1f - t) + b.y * t, a.z * (1f - t) + b.z * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        // A fixed frame time that floats hold exactly.
        public static float deltaTime = 0.03125f;
        public static float time;
    }

    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        public static bool isEditor = true;
        public static string persistentDataPath = ".";
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        // Set by Quit; the player loop runs no more frames.
        public static bool hasQuit;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>
        /// The stub quits even though isEditor is true, while Unity ignores Quit in the editor;
        /// here the flag also stops every later Step.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            hasQuit = true;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // The key the host let go; the player loop clears it after one frame.
        public static KeyCode released;

        public static bool GetKeyUp(KeyCode key)
        {
            return released == key;
        }
    }

    public class GameObject
    {
        // Every object of the loaded scene, in the order the host made them.
        public static List<GameObject> all = new List<GameObject>();
        public string name;
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable runs. Children of an inactive object
            // still get Update, unlike Unity's hierarchy rule.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake as soon as the component is added; here Awake waits for
            // PlayerLoop.Load.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// Calls the named method on each component that has it, with value when the method takes
        /// one. With no receiver it fails, as the engine reports it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                invoke(component, method, method.GetParameters().Length == 0 ? null : new object[] { value });
                received = true;
            }
            if (!received)
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
        }

        internal static object invoke(Component component, MethodInfo method, object[] args)
        {
            return method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public static GameObject Find(string name)
        {
            return all.Find(obj => obj.activeSelf && obj.name == name);
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Finds a direct child by name, active or not.
        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Animation : Component
    {
        private string playing;

        public void Play(string animation)
        {
            playing = animation;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // The fade length is ignored, so the switch is immediate, and IsPlaying stays true
            // because clips never end here.
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
    }

    public class Mesh
    {
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The player loop: Load calls Awake then Main on every component, then Start, running a Start
    /// that returns IEnumerator as a coroutine; each Step is one frame of Update on the components
    /// of active objects, then the coroutines whose wait is over.
    /// </summary>
    public static class PlayerLoop
    {
        private static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        public static void Load()
        {
            Time.time = 0f;
            Application.hasQuit = false;
            Input.released = KeyCode.None;
            routines.Clear();
            List<Component> loaded = components(false);
            foreach (Component component in loaded)
            {
                call(component, "Awake");
                // Unity sends no Main message; the stub calls it right after Awake.
                call(component, "Main");
            }
            foreach (Component component in loaded)
                if (call(component, "Start") is IEnumerator routine)
                    resume(routine);
        }

        public static void Step()
        {
            if (Application.hasQuit) return;
            Time.time += Time.deltaTime;
            foreach (Component component in components(true))
                call(component, "Update");
            foreach (IEnumerator routine in new List<IEnumerator>(routines.Keys))
                if (Time.time >= routines[routine])
                    resume(routine);
            Input.released = KeyCode.None;
        }

        public static void Run(float seconds)
        {
            for (int frame = Mathf.RoundToInt(seconds / Time.deltaTime); frame > 0; frame--)
                Step();
        }

        private static void resume(IEnumerator routine)
        {
            if (!routine.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines[routine] = Time.time + (wait == null ? 0f : wait.seconds);
        }

        private static List<Component> components(bool activeOnly)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject obj in GameObject.all)
                if (!activeOnly || obj.activeSelf)
                    list.AddRange(obj.components);
            return list;
        }

        private static object call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method == null ? null : GameObject.invoke(component, method, null);
        }
    }
}
