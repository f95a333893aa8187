// Stands in for the Unity engine: no physics, rendering or input device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => new(x / magnitude, y / magnitude, z / magnitude);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

public enum Space { World }

public enum ForceMode { Impulse }

public class SerializeField : Attribute
{
}

public class Object
{
    internal bool destroyed;

    // A destroyed object compares equal to null.
    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// The rotation argument is ignored and the copy gets a fresh Transform facing +z, whereas
    /// Unity applies the given rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        copy.transform.position = position;
        foreach (var c in original.components.Where(c => c is not Transform))
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        return copy;
    }

    /// <summary>
    /// Destruction takes effect at once here, whereas Unity delays it until after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        GameObject.all.Remove(obj as GameObject);
        PlayMode.pending.RemoveAll(p => p.owner.gameObject == null);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string name;
    public string tag;
    public bool activeSelf { get; internal set; } = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// An undefined tag gives null in this stub, where Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);

    public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Collider : Component
{
}

public class Rigidbody : Component
{
    /// <summary>
    /// No frame moves a body here: velocity and useGravity are only stored, unlike Unity's physics.
    /// </summary>
    public bool useGravity = true;
    public Vector3 velocity;

    // Mass 1: an impulse adds to the velocity.
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class Transform : Component
{
    public Vector3 position;
    Vector3 facing = new(0, 0, 1);

    public Vector3 forward
    {
        get => facing;
        set => facing = value.normalized;
    }

    public void Translate(Vector3 translation, Space relativeTo) => position += translation;

    // About the Y axis, clockwise seen from above.
    public void Rotate(Vector3 eulers)
    {
        // Only eulers.y is used, whereas Unity's Rotate also turns about x and z, and by default
        // in local space.
        float a = eulers.y * MathF.PI / 180, c = MathF.Cos(a), s = MathF.Sin(a);
        forward = new Vector3(facing.x * c + facing.z * s, facing.y, facing.z * c - facing.x * s);
    }

    public void LookAt(Transform target) => forward = target.position - position;
}

public class MonoBehaviour : Component
{
    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void Invoke(string methodName, float time) => PlayMode.pending.Add((this, Time.time + time, () => Call(methodName)));

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Every yield must be a WaitForSeconds here, whereas Unity also accepts null and other
            // yield instructions.
            PlayMode.pending.Add((this, Time.time + ((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine)));
        }
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Input
{
    // Set by the host, in place of a keyboard.
    public static Dictionary<string, float> axes = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Mathf
{
    public static float Abs(float f) => MathF.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static System.Random random = new();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    public static Vector3 onUnitSphere
    {
        get
        {
            float z = Range(-1, 1), a = Range(0, 2 * MathF.PI), r = MathF.Sqrt(1 - z * z);
            return new Vector3(r * MathF.Cos(a), r * MathF.Sin(a), z);
        }
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// In place of Play mode.
public static class PlayMode
{
    // Invokes and coroutine waits, in the order they were asked for.
    internal static List<(MonoBehaviour owner, float due, Action run)> pending = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var m in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
        {
            if (m.gameObject.activeSelf)
            {
                if (started.Add(m))
                {
                    m.Call("Start");
                }
                m.Call("Update");
            }
        }
        foreach (var p in pending.ToArray())
        {
            if (p.due <= Time.time && pending.Remove(p))
            {
                p.run();
            }
        }
    }

    public static void Clear()
    {
        GameObject.all.Clear();
        pending.Clear();
        started.Clear();
        Input.axes.Clear();
        Time.time = 0;
    }
}
