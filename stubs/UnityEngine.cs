// A plain stand-in for the Unity engine: only what the two scripts call and the host sets, with no rendering.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.components.Clear();
            foreach (var component in source.components)
                clone.components.Add((Component)component.MemberwiseClone());
            return clone;
        }

        /// <summary>
        /// Removes the object from the scene list at once, unlike Unity, which destroys it only
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.scene.Remove((GameObject)obj);
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new();
        public string name, tag;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(g => g.tag == tag).ToArray();

        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component : Object { }
    public class Transform : Component { public Vector3 position; }
    public class MonoBehaviour : Component { public bool useGUILayout; }
    public class SpriteRenderer : Component { public Sprite sprite; }

    public class Camera : Component { public static Camera main; public float orthographicSize; }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Keeps only the texture and ignores rect, pivot and pixels per unit, which a Unity sprite
        /// keeps.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new() { texture = texture };
    }

    /// <summary>
    /// Both constructors drop their arguments, unlike Unity, which stores them.
    /// </summary>
    public struct Rect { public Rect(float x, float y, float width, float height) { } }
    public struct Vector2 { public Vector2(float x, float y) { } }

    public struct Vector3
    {
        public float x, y;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; }
    }

    public struct Color { public float r, g, b; public static Color white => new() { r = 1, g = 1, b = 1 }; }

    /// <summary>
    /// A fixed 1920 by 1080 screen, unlike Unity, which reports the real display size.
    /// </summary>
    public static class Screen { public static int width = 1920, height = 1080; }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool isPlaying = true, isQuitting;
        public static void Quit() => isQuitting = true;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonDown, escapeHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
        public static bool GetKey(KeyCode key) => key == KeyCode.Escape && escapeHeld;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float deltaTime;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public class GUIStyle { public int fontSize; public GUIStyleState normal; }
    public class GUIStyleState { public Color textColor; }

    public static class GUI
    {
        public static string lastLabel;
        /// <summary>
        /// Box draws nothing here, unlike Unity.
        /// </summary>
        public static void Box(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }

    public class ExecuteInEditMode : Attribute { }
}
