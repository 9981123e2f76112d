// Stand-in for the Unity engine, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> live = new();
    static readonly List<(MonoBehaviour, IEnumerator, float)> coroutines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = All<MonoBehaviour>();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        behaviours.ForEach(b => b.Call("Update"));
        foreach (var c in coroutines.Where(c => c.Item3 <= Time.time).ToList())
        {
            if (coroutines.Remove(c))
            {
                Run(c.Item1, c.Item2);
            }
        }
        // Contacts that begin now, where a side has a Rigidbody2D.
        var was = touching;
        touching = new();
        var colliders = All<Collider2D>();
        foreach (var a in colliders)
        {
            foreach (var b in colliders)
            {
                bool trigger = a.isTrigger || b.isTrigger, body = (a.gameObject.GetComponent<Rigidbody2D>() ?? b.gameObject.GetComponent<Rigidbody2D>()) != null;
                if (a != b && body && a.OverlapPoint(b.transform.position, b.radius) && touching.Add((a, b)) && !was.Contains((a, b)))
                {
                    a.gameObject.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D());
                }
            }
        }
        live.FindAll(g => g.destroyed).ForEach(Unload);
    }

    internal static List<T> All<T>() => live.SelectMany(g => g.components.OfType<T>()).ToList();

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    internal static void Unload(GameObject g)
    {
        // Only OnDisable is sent here, while Unity also calls OnDestroy.
        g.SendMessage("OnDisable");
        live.Remove(g);
        coroutines.RemoveAll(c => c.Item1.gameObject == g);
    }
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        (copy.transform.position, copy.transform.rotation, copy.transform.parent) = (position, rotation, parent);
        foreach (var c in original.components)
        {
            // This is a shallow copy, so fields that point at the original's own components still
            // point there, while Unity remaps them to the copy.
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.components.ForEach(c => c.Wake());
        return copy;
    }

    /// <summary>
    /// A component passed here throws on the cast, while Unity removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => ((GameObject)obj).destroyed = true;
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool destroyed;
    public string tag;
    public readonly Transform transform;

    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!prefab)
        {
            Engine.live.Add(this);
        }
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (Engine.live.Contains(this))
        {
            c.Wake();
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public bool CompareTag(string tag) => this.tag == tag;

    public static GameObject FindGameObjectWithTag(string tag) => Engine.live.Find(g => g.tag == tag);

    public static GameObject Find(string name) => Engine.live.Find(g => g.name == name);

    /// <summary>
    /// A name that no component defines is skipped without a word, while by default Unity logs an
    /// error.
    /// </summary>
    public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => c.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    internal void Wake()
    {
        Call("Awake");
        Call("OnEnable");
    }

    internal void Call(string method, object value = null)
    {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    /// <summary>
    /// A parent here does not move or turn its children, while in Unity they follow it.
    /// </summary>
    public Transform parent;

    // The facing in 2D.
    public Vector3 right
    {
        get => new Vector3(rotation.w * rotation.w - rotation.z * rotation.z, 2 * rotation.z * rotation.w);
        set => rotation = Quaternion.Euler(new Vector3(0, 0, MathF.Atan2(value.y, value.x) * 180 / MathF.PI));
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

// Only the turn about Z is kept.
public struct Quaternion
{
    public float x, y, z, w;

    public static Quaternion identity => new Quaternion { w = 1 };

    public static Quaternion Euler(Vector3 euler) => new Quaternion { z = MathF.Sin(euler.z * MathF.PI / 360), w = MathF.Cos(euler.z * MathF.PI / 360) };
}

public static class Input
{
    public static Vector3 mousePosition;
}

public static class Time
{
    public static float deltaTime;
    internal static float time;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Camera : Component
{
    public float nearClipPlane = 0.3f;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    // A screen pixel is a world unit, from the camera.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
}

public class AudioSource : Component
{
    public bool isPlaying;

    /// <summary>
    /// This stays true until something resets it, while in Unity the clip's end stops it.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Rigidbody2D : Component
{
}

// A circle.
public class Collider2D : Component
{
    public float radius = 0.5f;
    public bool isTrigger;

    internal bool OverlapPoint(Vector3 point, float margin)
    {
        float dx = point.x - transform.position.x, dy = point.y - transform.position.y;
        return dx * dx + dy * dy < (radius + margin) * (radius + margin);
    }
}

public class Collision2D
{
}

public static class Physics2D
{
    public static Collider2D OverlapPoint(Vector2 point) => Engine.All<Collider2D>().Find(c => c.OverlapPoint(point, 0));
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}
