// Stand-in for the game engine (not the engine itself): input fed by the host, the orthographic
// camera, and 2D trigger physics with circle colliders. See README.md and ../shared/engine.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Screen pixels; HOST sets it.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>This frame's wheel movement; HOST sets it.</summary>
        public static Vector2 mouseScrollDelta { get; set; }
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis never set gives 0 in this stub; Unity throws an ArgumentException for an axis
        /// not defined in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>HOST: holds or releases a button; a press answers GetMouseButtonDown for one frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            down[button] |= pressed && !held[button];
            held[button] = pressed;
        }
        /// <summary>HOST: the key answers GetKeyDown for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        /// <summary>HOST: an axis such as "Horizontal" holds this value until set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            Array.Clear(down);
            keysDown.Clear();
            mouseScrollDelta = Vector2.zero;
        }
        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held);
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>HOST sets the screen's pixel size.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;
        /// <summary>
        /// The orthographic flag is never read, so every camera maps as orthographic; Unity
        /// projects through the view frustum when orthographic is off.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, c.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, c.z + screen.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 c = transform.position;
            return new Vector3((world.x - c.x) / UnitsPerPixel + Screen.width / 2f, (world.y - c.y) / UnitsPerPixel + Screen.height / 2f, world.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera (an overlay canvas) world and screen points are the same.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z)
                : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
            return true;
        }
    }

    public enum CapsuleDirection2D { Vertical, Horizontal }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual float reach => 0;
        internal Vector2 center => (Vector2)transform.position + offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float reach => radius;
    }

    public static class Physics2D
    {
        static Dictionary<(int, int), (Collider2D, Collider2D)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        static List<Collider2D> Active()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject g in Host.objects)
                if (g.activeInHierarchy)
                    foreach (Collider2D c in g.GetComponents<Collider2D>()) if (c.enabled) found.Add(c);
            return found;
        }

        /// <summary>The active colliders that overlap the capsule (the angle is not used).</summary>
        public static Collider2D[] OverlapCapsuleAll(Vector2 point, Vector2 size, CapsuleDirection2D direction, float angle)
        {
            bool vertical = direction == CapsuleDirection2D.Vertical;
            float radius = (vertical ? size.x : size.y) / 2;
            float half = MathF.Max(0, (vertical ? size.y : size.x) / 2 - radius);
            Vector2 axis = vertical ? new Vector2(0, half) : new Vector2(half, 0);
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Active())
            {
                Vector2 p = c.center - point;
                Vector2 nearest = half == 0 ? Vector2.zero : axis * Mathf.Clamp((p.x * axis.x + p.y * axis.y) / axis.sqrMagnitude, -1, 1);
                if ((p - nearest).magnitude <= radius + c.reach) found.Add(c);
            }
            return found.ToArray();
        }

        /// <summary>Sends OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D to both objects of each pair.</summary>
        internal static void Simulate()
        {
            List<Collider2D> all = Active();
            Dictionary<(int, int), (Collider2D, Collider2D)> now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            // Any two overlapping enabled colliders on different objects get trigger messages in
            // this stub; Unity sends them only when one collider is a trigger and the pair has a
            // Rigidbody2D.
            for (int i = 0; i < all.Count; i++)
                for (int j = 0; j < all.Count; j++)
                    if (all[i].id < all[j].id && all[i].gameObject != all[j].gameObject
                        && (all[i].center - all[j].center).magnitude <= all[i].reach + all[j].reach)
                        now[(all[i].id, all[j].id)] = (all[i], all[j]);
            foreach (KeyValuePair<(int, int), (Collider2D a, Collider2D b)> p in now)
                Message(p.Value.a, p.Value.b, touching.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (KeyValuePair<(int, int), (Collider2D a, Collider2D b)> p in touching)
                if (!now.ContainsKey(p.Key)) Message(p.Value.a, p.Value.b, "OnTriggerExit2D");
            touching = now;
        }

        static void Message(Collider2D a, Collider2D b, string message)
        {
            if (!a.destroyed) Host.Send(a.gameObject, message, new object[] { b }, false);
            if (!b.destroyed) Host.Send(b.gameObject, message, new object[] { a }, false);
        }

        internal static void Reset() => touching.Clear();
    }
}
