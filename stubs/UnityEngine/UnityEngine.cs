// Stand-in for Unity: the engine members that the scripts call, and the frame loop that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute
{
}

public class Object
{
    static HashSet<GameObject> doomed = new();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new(original.name) { tag = original.tag };
        copy.transform = new Transform { position = position, rotation = rotation, localScale = original.transform.localScale };
        foreach (Component component in original.components)
        {
            Component clone = component.Clone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.Send("Awake");
        return copy;
    }

    // Takes effect at the end of the frame, once however often it is called.
    public static void Destroy(GameObject obj) => doomed.Add(obj);

    internal static void DestroyPending()
    {
        foreach (GameObject obj in doomed.ToArray().Where(GameObject.scene.Remove))
        {
            obj.Send("OnDestroy");
        }
        doomed.Clear();
    }
}

public class GameObject : Object
{
    // The running scene; prefabs stay out of it.
    public static List<GameObject> scene = new();
    internal List<Component> components = new();
    public string name, tag;
    public Transform transform = new();

    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        if (inScene)
        {
            scene.Add(this);
        }
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => scene.Find(obj => obj.name == name);

    public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(obj => obj.tag == tag).ToArray();

    internal void Send(string message, object arg = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            behaviour.Send(message, arg);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Clone() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    static List<(MonoBehaviour owner, float at, IEnumerator routine)> routines = new();
    internal bool started;

    internal object Send(string message, object arg = null)
    {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { arg });
    }

    public void StartCoroutine(IEnumerator routine) => Resume(routine, Time.time);

    public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Send(methodName, value));

    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        for (float wait = time; ; wait = repeatRate)
        {
            yield return new WaitForSeconds(wait);
            Send(methodName);
        }
    }

    void Resume(IEnumerator routine, float at)
    {
        if (routine.MoveNext())
        {
            routines.Add((this, at + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }
    }

    // Coroutines of objects no longer in the scene stop.
    internal static void RunRoutines()
    {
        foreach (var due in routines.Where(routine => routine.at <= Time.time).ToArray())
        {
            routines.Remove(due);
            if (GameObject.scene.Contains(due.owner.gameObject))
            {
                due.owner.Resume(due.routine, due.at);
            }
        }
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public class Transform
{
    public Vector3 position, localScale = new(1, 1, 1);
    public Quaternion rotation = new(0, 0, 0, 1);

    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 forward => rotation * Vector3.forward;

    // Degrees, applied as Unity applies them: z first, then x, then y.
    public Vector3 eulerAngles
    {
        get
        {
            Quaternion q = rotation;
            return new(Degrees(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
                Degrees(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
                Degrees(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
        }
        set => rotation = Quaternion.AngleAxis(value.y, Vector3.up) * Quaternion.AngleAxis(value.x, Vector3.right) * Quaternion.AngleAxis(value.z, Vector3.forward);
    }

    static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        Quaternion turn = Quaternion.AngleAxis(angle, axis);
        position = point + turn * (position - point);
        rotation = turn * rotation;
    }
}

public static class Time
{
    static float scale = 1;
    internal static float time;

    public static float deltaTime { get; internal set; }

    public static float timeScale
    {
        get => scale;
        set
        {
            if (value < 0)
            {
                Console.WriteLine("Time.timeScale can not be below 0.");
                return;
            }
            scale = value;
        }
    }
}

public enum KeyCode
{
    Q, E, C, Escape, F1, F2
}

// The keys and axes that the host sets for one frame.
public static class Input
{
    public static float horizontal, vertical;
    public static HashSet<KeyCode> keys = new();

    public static float GetAxis(string axisName) => axisName == "Vertical" ? vertical : horizontal;
    public static bool GetKey(KeyCode key) => keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool quit;

    public static void Quit() => quit = true;

    // One frame: physics and its messages, Start where due, Update, coroutines and invokes, then destroys.
    public static void RunFrame(float step)
    {
        Time.deltaTime = step * Time.timeScale;
        Time.time += Time.deltaTime;
        GameObject[] objects = GameObject.scene.ToArray();
        if (Time.deltaTime > 0)
        {
            Physics.Simulate(objects);
        }
        foreach (MonoBehaviour behaviour in objects.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToArray())
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            behaviour.Send("Update");
        }
        MonoBehaviour.RunRoutines();
        Object.DestroyPending();
        Input.keys.Clear();
        Input.horizontal = Input.vertical = 0;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
}

public struct Vector2
{
    public float x, y;

    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));

    public static Vector2 operator *(Vector2 a, float d) => new() { x = a.x * d, y = a.y * d };
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Vector3 v = axis.normalized * MathF.Sin(angle * MathF.PI / 360);
        return new(v.x, v.y, v.z, MathF.Cos(angle * MathF.PI / 360));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z), t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }

    static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float value => random.NextSingle();

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = value * 2 * MathF.PI;
            return new Vector2 { x = MathF.Cos(angle), y = MathF.Sin(angle) } * MathF.Sqrt(value);
        }
    }
}

public enum ForceMode
{
    Force, Acceleration, Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    internal Vector3 acceleration;

    // Of a mass of 1: an impulse changes the velocity at once, a force or an acceleration at the next step.
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        (mode == ForceMode.Impulse ? ref velocity : ref acceleration) += force;
    }
}

// Every collider is taken for a sphere: a box for one as wide as its largest side.
public class Collider : Component
{
    public bool isTrigger;

    internal float Scale => new[] { transform.localScale.x, transform.localScale.y, transform.localScale.z }.Max(Math.Abs);
    internal virtual float Radius => Scale / 2;
}

public class BoxCollider : Collider
{
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;

    internal override float Radius => radius * Scale;
}

public class Collision
{
    public GameObject gameObject;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> ignored = new(), contacts = new();

    public static void IgnoreCollision(Collider collider1, Collider collider2)
    {
        ignored.UnionWith([(collider1, collider2), (collider2, collider1)]);
    }

    // Moves the bodies, then sends OnTriggerEnter and OnTriggerStay, or OnCollisionEnter, for each pair that overlaps.
    internal static void Simulate(GameObject[] objects)
    {
        foreach (Rigidbody body in objects.SelectMany(obj => obj.components.OfType<Rigidbody>()))
        {
            body.velocity += body.acceleration * Time.deltaTime;
            body.acceleration = Vector3.zero;
            body.transform.position += body.velocity * Time.deltaTime;
        }
        Collider[] colliders = objects.SelectMany(obj => obj.components.OfType<Collider>()).ToArray();
        float[] radii = colliders.Select(collider => collider.Radius).ToArray();
        HashSet<(Collider, Collider)> touching = new();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                bool trigger = a.isTrigger || b.isTrigger;
                if ((a.transform.position - b.transform.position).magnitude < radii[i] + radii[j] && a.gameObject != b.gameObject && !ignored.Contains((a, b)) && touching.Add((a, b)))
                {
                    if (!contacts.Contains((a, b)))
                    {
                        Tell(trigger ? "OnTriggerEnter" : "OnCollisionEnter", a, b, trigger);
                    }
                    if (trigger)
                    {
                        Tell("OnTriggerStay", a, b, trigger);
                    }
                }
            }
        }
        contacts = touching;
    }

    static void Tell(string message, Collider a, Collider b, bool trigger)
    {
        a.gameObject.Send(message, trigger ? b : new Collision { gameObject = b.gameObject });
        b.gameObject.Send(message, trigger ? a : new Collision { gameObject = a.gameObject });
    }
}
