// Stand-in for the Unity engine, its UI and its Input System; nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target) { }

        // Runs OnDestroy and takes the object and its children out of the scene.
        public static void Destroy(Object obj)
        {
            // Destroy acts at once here and ignores components, whereas Unity defers destruction
            // to the end of the frame and also removes components.
            if (obj is not GameObject gameObject || !GameObject.Scene.Remove(gameObject)) return;
            gameObject.SendMessage("OnDestroy");
            GameObject.Scene.FindAll(o => o.transform.parent == gameObject.transform).ForEach(Destroy);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> Scene = new();
        private readonly List<Component> _components = new();
        public string name;
        public Transform transform;

        public GameObject(string name) { this.name = name; Scene.Add(this); transform = AddComponent<RectTransform>(); }

        public static GameObject Find(string name) => Scene.Find(o => o.name == name);

        public T GetComponent<T>() where T : Component => (T)_components.Find(c => c is T);

        // Runs the new component's Awake, as Unity does.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            _components.Add(component);
            Call(component, "Awake");
            return component;
        }

        /// <summary>
        /// Only non-public instance methods are called here, while Unity's SendMessage also calls
        /// public ones.
        /// </summary>
        public void SendMessage(string methodName) => _components.ForEach(c => Call(c, methodName));

        private static void Call(Component component, string methodName) =>
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
    }

    public class Component : Object { }
    public class MonoBehaviour : Component { }
    public class Transform : Component
    {
        public Transform parent;
        public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;
    }
    public class RectTransform : Transform { public Vector2 anchorMin, anchorMax, pivot, anchoredPosition, sizeDelta; }
    public enum RenderMode { ScreenSpaceOverlay }
    public class Canvas : Component { public RenderMode renderMode; }
    public class CanvasGroup : Component { public float alpha; }
    public class Texture2D(int width, int height) : Object { public int width = width, height = height; }
    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture };
    }
    public record struct Rect(float x, float y, float width, float height);
    public record struct Vector2(float x, float y);
    public record struct Color(float r, float g, float b, float a) { public static Color green = new(0, 1, 0, 1), red = new(1, 0, 0, 1); }
    public static class Time { public static float deltaTime; }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; public Color color; }
}

namespace UnityEngine.InputSystem
{
    public enum Key { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public class Keyboard
    {
        public static Keyboard current = new();
        public Key pressed; // in this frame
        public Controls.KeyControl this[Key key] => new() { wasPressedThisFrame = key == pressed };
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl { public bool wasPressedThisFrame; }
}
