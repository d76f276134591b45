// Stands in for the Unity engine: objects, messages, timers, coroutines, the frame loop, box physics and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform;
        internal List<Component> comps = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active != value) Engine.Log($"{name} {(value ? "shown" : "hidden")}");
            active = value;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position, localScale = new(1, 1, 1);
        /// <summary>
        /// Here localPosition is simply position; in Unity it is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        /// <summary>
        /// Here up is always (0, 1, 0), whereas Unity's turns with the rotation.
        /// </summary>
        public Vector3 up => new(0, 1, 0);
        public void Translate(Vector3 v) => position = position + v;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string method, float time) => Engine.At(this, method, time, 0, () => Engine.Call(this, method));

        public void InvokeRepeating(string method, float time, float rate) => Engine.At(this, method, time, rate, () => Engine.Call(this, method));

        public void CancelInvoke(string method) => Engine.Timers.RemoveAll(t => t.Owner == this && t.Name == method);

        public void StartCoroutine(IEnumerator routine)
        {
            // Anything yielded that is not WaitForSeconds, null included, resumes after zero
            // seconds here; Unity waits until the next frame for null.
            if (routine.MoveNext()) Engine.At(this, null, (routine.Current as WaitForSeconds)?.seconds ?? 0, 0, () => StartCoroutine(routine));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public void AddForce(Vector3 force) => velocity = velocity + force * (Time.deltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new(1, 1, 0);

        internal bool Overlaps(Collider2D o) =>
            Math.Abs(transform.position.x - o.transform.position.x) < (size.x + o.size.x) / 2 &&
            Math.Abs(transform.position.y - o.transform.position.y) < (size.y + o.size.y) / 2;
    }

    /// <summary>The host's side of the stand-in: the scene builder, held keys and the frame loop.</summary>
    public static class Engine
    {
        internal record Timer(MonoBehaviour Owner, string Name, float Repeat, Action Run) { public double Due; }

        public static Action<int> Build;
        public static readonly List<GameObject> Objects = new();
        public static HashSet<string> Keys = new();
        public static bool Quit;
        public static int Scene, Pending = -1;
        public static double Now;
        internal static readonly List<Timer> Timers = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static bool building;

        public static void Log(string what)
        {
            if (!building) Console.WriteLine($"{Now:0.00} {what}");
        }

        public static void Load(int scene)
        {
            Objects.Clear();
            Timers.Clear();
            touching.Clear();
            Scene = scene;
            building = true;
            Build(scene);
            building = false;
            Log($"scene {scene} loaded");
        }

        /// <summary>One frame: FixedUpdate, a physics step, Update, then the invokes and coroutines that are due.</summary>
        public static void Frame()
        {
            Now += Time.deltaTime;
            foreach (var o in Objects.ToList()) Send(o, "FixedUpdate");
            Physics();
            foreach (var o in Objects.ToList()) Send(o, "Update");
            foreach (var t in Timers.Where(t => t.Due <= Now + 1e-4).ToList())
            {
                if (!Timers.Contains(t)) continue;
                if (t.Repeat > 0) t.Due = Now + t.Repeat; else Timers.Remove(t);
                t.Run();
            }
            if (Pending >= 0) Load(Pending);
            Pending = -1;
        }

        internal static void At(MonoBehaviour owner, string name, float delay, float repeat, Action run) =>
            Timers.Add(new Timer(owner, name, repeat, run) { Due = Now + delay });

        internal static void Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        // A message reaches the scripts of an active object only, each getting Start once before any other.
        static void Send(GameObject o, string method, params object[] args)
        {
            foreach (var b in o.comps.OfType<MonoBehaviour>().ToList())
            {
                if (!o.activeSelf) return;
                if (!b.started) { b.started = true; Call(b, "Start"); }
                Call(b, method, args);
            }
        }

        static void Physics()
        {
            var colliders = Objects.Where(o => o.activeSelf).SelectMany(o => o.comps).OfType<Collider2D>().ToList();
            foreach (var rb in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(r => r != null).Distinct())
            {
                // Gravity here is a fixed 9.81 downward, and a solid collider only stops a falling
                // body by setting it on top; Unity's physics also blocks sideways and upward
                // motion.
                rb.velocity.y -= 9.81f * Time.deltaTime;
                rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
                var box = rb.GetComponent<Collider2D>();
                foreach (var c in colliders)
                    if (!c.isTrigger && c.gameObject != rb.gameObject && rb.velocity.y <= 0 && box.Overlaps(c))
                    {
                        rb.transform.position.y = c.transform.position.y + (c.size.y + box.size.y) / 2;
                        rb.velocity.y = 0;
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b) &&
                        (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching)) { Send(a.gameObject, "OnTriggerEnter2D", b); Send(b.gameObject, "OnTriggerEnter2D", a); }
            foreach (var (a, b) in touching.Except(now)) { Send(a.gameObject, "OnTriggerExit2D", b); Send(b.gameObject, "OnTriggerExit2D", a); }
            touching = now;
        }
    }
}
