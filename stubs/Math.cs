// Stand-in for the game engine (not the engine itself): math types, time, log, random and the small
// statics the scripts in src/ use. See README.md and ../shared/engine.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 to = target - current;
            float distance = to.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + to / distance * maxDistanceDelta;
        }
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        /// <summary>Degrees, applied z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(Vector3 euler)
        {
            float r = MathF.PI / 360;
            float cx = MathF.Cos(euler.x * r), sx = MathF.Sin(euler.x * r);
            float cy = MathF.Cos(euler.y * r), sy = MathF.Sin(euler.y * r);
            float cz = MathF.Cos(euler.z * r), sz = MathF.Sin(euler.z * r);
            return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz,
                cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        /// <summary>
        /// The numbers come from System.Random, so a seed repeats its own sequence here but not the
        /// values the engine's generator gives for that seed.
        /// </summary>
        public static void InitState(int seed) => source = new System.Random(seed);
        /// <summary>min inclusive, max exclusive.</summary>
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
    }

    public static class Time
    {
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>HOST: what was logged, and the errors and exceptions among it.</summary>
        public static readonly List<string> logs = new List<string>(), errors = new List<string>();
        public static void Log(object message)
        {
            // Only records the text in logs and prints nothing. A null message adds a null entry,
            // where the engine logs "Null".
            logs.Add(message?.ToString());
        }
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            Log(message);
        }
        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Application
    {
        /// <summary>HOST: Quit was called, so the frame loop ends; the host may clear it.</summary>
        public static bool isQuitting { get; set; }
        /// <summary>
        /// Only sets the flag; unlike the engine, which closes the player, nothing exits here.
        /// </summary>
        public static void Quit() => isQuitting = true;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Both draw nothing in this stub; the engine draws them in the scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : System.Attribute
    {
        /// <summary>
        /// The range is discarded, and HeaderAttribute below discards its text; the engine's
        /// attributes keep these in public fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
