// Stands in for the Unity engine, with the two files beside it: only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3();
    public float magnitude => (float)Math.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Reflect(Vector3 d, Vector3 n) => d - n * (2 * Dot(d, n));
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Holds only the forward axis.
public struct Quaternion
{
    public Vector3 forward;
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f;
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float MoveTowards(float a, float b, float d) => Math.Abs(b - a) <= d ? b : a + Math.Sign(b - a) * d;
}

public static class Time
{
    public static float deltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class GameObject
{
    // Every object made since the console start last cleared the scene.
    public static List<GameObject> scene = new();
    public string name, tag;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = new();
    public GameObject gameObject => this;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        (c as MonoBehaviour)?.Call("Awake");
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only sets the flag; Unity's SetActive also deactivates children and calls OnEnable or
    /// OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// Finds inactive objects too, unlike Unity, whose Find returns only active ones.
    /// </summary>
    public static GameObject Find(string name) => scene.Find(g => g.name == name);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = new Quaternion { forward = new Vector3(0, 0, 1) };
    public Vector3 forward => rotation.forward;
    public Transform parent;
    public Transform root => parent == null ? this : parent.root;

    public void LookAt(Transform target) => rotation.forward = (target.position - position).normalized;
    // x to the right, z forward; y stays the height.
    public Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 d = point - position;
        return new Vector3(Vector3.Dot(d, new Vector3(forward.z, 0, -forward.x).normalized), d.y, Vector3.Dot(d, forward));
    }
}

public class Collider : Component
{
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public float mass = 1;
}

public struct ContactPoint
{
    public Vector3 normal;
}

public class Collision
{
    public Transform transform;
    public ContactPoint[] contacts;
    public GameObject gameObject => transform.gameObject;
}

public class AudioSource : Component
{
    public float pitch, volume;
    public int played;
    /// <summary>
    /// Only counts calls; no sound plays.
    /// </summary>
    public void Play() => played++;
}

public class ParticleSystem : Component
{
    public int emitted;
    public void Emit(int count) => emitted += count;
}

public class MonoBehaviour : Component
{
    static float now;
    bool started;
    IEnumerator routine;
    float resume;
    List<(string name, float at)> invokes = new();

    internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    public void Invoke(string method, float delay) => invokes.Add((method, now + delay));
    /// <summary>
    /// Includes components on inactive objects, which Unity leaves out by default, so Step updates
    /// them too.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
    /// <summary>
    /// Makes an object with only a Transform and the same name; Unity copies every component and
    /// adds (Clone) to the name.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => new GameObject(original.name) { transform = { position = position, rotation = rotation } };
    // One frame: Start once (resumed after each WaitForSeconds), due Invokes, Update, then motion.
    public static void Step(float dt)
    {
        Time.deltaTime = dt;
        now += dt;
        foreach (MonoBehaviour m in FindObjectsOfType<MonoBehaviour>())
        {
            if (!m.started)
            {
                m.started = true;
                m.routine = m.Call("Start") as IEnumerator;
            }
            if (m.routine != null && now >= m.resume && m.routine.MoveNext())
            {
                m.resume = now + ((m.routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
            foreach (var c in m.invokes.FindAll(c => c.at <= now))
            {
                m.invokes.Remove(c);
                m.Call(c.name);
            }
            m.Call("Update");
        }
        foreach (Rigidbody r in FindObjectsOfType<Rigidbody>())
        {
            // Moves by velocity alone, while a Unity Rigidbody would also fall under gravity
            // unless gravity is turned off.
            r.transform.position += r.velocity * dt;
        }
    }
}
