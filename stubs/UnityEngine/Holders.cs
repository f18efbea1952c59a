// Stand-in for the Unity engine: the camera, and plain holders for what Unity renders, plays or shows (nothing is drawn here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// A disabled Camera component still counts here, whereas Unity's Camera.main returns only
        /// an enabled camera.
        /// </summary>
        public static Camera main => Host.Active<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public float fieldOfView { get; set; } = 60;

        // One pixel is one world unit, counted from the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) { } // no clip plays here
        public void Rebind() => bools.Clear();
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color { get; set; } = Color.white;

        internal Material() { }

        public Material(Material source)
        {
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Each renderer here holds its own Material from creation and returns it as is. Unity
        /// clones the shared material on first read and also offers sharedMaterial.
        /// </summary>
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth { get; set; } = 1;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        // Not Unity's: the texture last set, for the host to read.
        public static Texture2D current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine($"OpenURL: {url}");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        /// <summary>
        /// Any value is stored here, whereas Unity's Image clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount { get; set; } = 1;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : Behaviour { }

    public enum MoveDirection { Left, Up, Right, Down, None }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; }
    }
}
