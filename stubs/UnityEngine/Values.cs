// Stands in for the Unity engine: values, maths, input, animators, lights, sound, scenes and TextMeshPro text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // Closes a share of the gap every frame, so that current nears target after about smoothTime.
        public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
        {
            // The velocity passed in is never read, only overwritten; Unity's SmoothDamp carries
            // motion through it between calls.
            float step = (target - current) * Math.Min(1, 3 * Time.deltaTime / Math.Max(smoothTime, 1e-6f));
            velocity = step / Time.deltaTime;
            return current + step;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static float value => (float)random.NextDouble();
    }

    public static class Input
    {
        public static bool GetKey(string key) => Engine.Keys.Contains(key);
        /// <summary>
        /// Any axis name reads a and d and jumps straight to -1, 0 or 1; Unity's default keyboard
        /// axes ease toward the value.
        /// </summary>
        public static float GetAxis(string axis) => (GetKey("d") ? 1 : 0) - (GetKey("a") ? 1 : 0);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new();

        public void SetTrigger(string name)
        {
            parameters[name] = 1;
            Engine.Log($"{gameObject.name} trigger {name}");
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
            Engine.Log($"{gameObject.name} {name} = {value}");
        }

        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
    }

    public class Light : Behaviour
    {
        Color value;

        public Color color
        {
            get => value;
            set { this.value = value; Engine.Log($"{gameObject.name} colour {value}"); }
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Log($"{gameObject.name} plays {clip.name}");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log($"{clip.name} plays at {position}");
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Log("quit");
            Engine.Quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new() { buildIndex = Engine.Scene };
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
