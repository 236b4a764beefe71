// A plain stand-in for the Unity engine, not the engine: the object model, components and value types
// the game's scripts use (left-handed, y up, degrees).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // Takes a component off its object.
    public static void Destroy(Object obj)
    {
        var c = (Component)obj;
        c.gameObject.comps = c.gameObject.comps.Where(x => x != c).ToArray();
    }

    // Copies the object with its children and components; references into the copied
    // hierarchy are pointed at the copy's parts, as Unity does.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var tree = original.Tree();
        foreach (var g in tree)
        {
            map[g] = (Object)g.MemberwiseClone();
            foreach (var c in g.comps)
                map[c] = (Object)c.MemberwiseClone();
        }
        foreach (var o in map.Values)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(o, Map(f.GetValue(o), map));
            if (o is Component k)
                k.awoke = k.started = false;
        }
        foreach (var g in tree)
            Engine.scene.Add((GameObject)map[g]);
        var copy = (GameObject)map[original];
        copy.name += "(Clone)";
        copy.transform.p = null;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }

    static object Map(object v, Dictionary<Object, Object> map)
    {
        if (v is Object o && map.TryGetValue(o, out var n))
            return n;
        if (v is Material m)
            return m.MemberwiseClone();
        if (v is Array a)
        {
            a = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++)
                a.SetValue(Map(a.GetValue(i), map), i);
            return a;
        }
        return v;
    }
}

public class GameObject : Object
{
    internal Component[] comps = new Component[0];
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        comps = comps.Append(c).ToArray();
        return c;
    }

    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() => Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

    // This object and its descendants, depth first.
    internal List<GameObject> Tree()
    {
        var list = new List<GameObject> { this };
        foreach (var g in Engine.scene.ToList())
            if (g.transform.parent == transform)
                list.AddRange(g.Tree());
        return list;
    }
}

public class Component : Object
{
    internal bool awoke, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Engine.Resume(this, routine);
        return new Coroutine();
    }
}

public class Coroutine
{
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

// Positions and rotations are kept local to the parent; no scale.
public class Transform : Component
{
    internal Transform p;
    internal Vector3 lp;
    internal Quaternion lr = Quaternion.identity;

    public Transform parent => p;

    public void SetParent(Transform parent)
    {
        var pos = position;
        var rot = rotation;
        p = parent;
        position = pos;
        rotation = rot;
    }

    public Vector3 position
    {
        get => p == null ? lp : p.position + p.rotation * lp;
        set => lp = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
    }

    public Quaternion rotation
    {
        get => p == null ? lr : p.rotation * lr;
        set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

    public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
}

public enum ForceMode
{
    Force,
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public float drag;

    // Force acts over one 0.02 s physics step; an impulse at once.
    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += mode == ForceMode.Impulse ? force : force * 0.02f;

    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
    {
        var pos = transform.position;
        float d = Vector3.Distance(pos, explosionPosition);
        if (d <= explosionRadius)
            AddForce((pos - explosionPosition + Vector3.up * upwardsModifier).normalized * explosionForce * (1 - d / explosionRadius), mode);
    }
}

public abstract class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
    internal abstract Vector3 min { get; }
    internal abstract Vector3 max { get; }

    public Rigidbody attachedRigidbody
    {
        get
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null)
                    return t.GetComponent<Rigidbody>();
            return null;
        }
    }
}

// The box is axis-aligned around position + center; rotation is ignored.
public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
    internal override Vector3 min => transform.position + center - size / 2;
    internal override Vector3 max => transform.position + center + size / 2;
}

public class Collision
{
    public GameObject gameObject;
    public Collider collider;
}

public class Animator : Behaviour
{
    Dictionary<string, bool> bools = new();

    // The last state played (the stand-in's own).
    public string state;

    public void Play(string stateName) => state = stateName;

    public void SetBool(string id, bool value) => bools[id] = value;

    public void SetTrigger(string id) => bools[id] = true;

    public bool GetBool(string id) => bools.TryGetValue(id, out var v) && v;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class Light : Behaviour
{
}

public class Material : Object
{
    public Color color = new Color(1, 1, 1);
}

public class Renderer : Component
{
    public bool enabled = true;
    public Material material = new();
}

public class LineRenderer : Renderer
{
    Vector3[] positions = new Vector3[2];

    public void SetPosition(int index, Vector3 position) => positions[index] = position;

    public Vector3 GetPosition(int index) => positions[index];
}

// Nothing is drawn; each render gets a new id.
public class ReflectionProbe : Behaviour
{
    static int renders;

    public int RenderProbe() => ++renders;
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class GUIStyleState
{
    public Color textColor;
}

public class GUIStyle
{
    public int fontSize;
    public GUIStyleState normal = new();
}

public static class GUI
{
    public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add(text);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float this[int i]
    {
        get => i == 0 ? x : i == 1 ? y : z;
        set
        {
            if (i == 0) x = value;
            else if (i == 1) y = value;
            else z = value;
        }
    }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
    }

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion Axis(float degrees, Vector3 axis)
    {
        float h = degrees * MathF.PI / 360;
        return new Quaternion(axis.x * MathF.Sin(h), axis.y * MathF.Sin(h), axis.z * MathF.Sin(h), MathF.Cos(h));
    }

    // Z first, then X, then Y, as Unity applies them.
    public static Quaternion Euler(float x, float y, float z) => Axis(y, Vector3.up) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, Vector3.forward);

    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return Euler(-MathF.Asin(f.y) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = 2 * Cross(u, v);
        return v + q.w * t + Cross(u, t);
    }

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        a = 1;
    }

    public static Color black => new Color(0, 0, 0);
}

public struct Rect
{
    public Rect(float x, float y, float width, float height)
    {
    }
}

public struct Ray
{
    Vector3 d;
    public Vector3 origin;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        d = direction.normalized;
    }

    public Vector3 direction { get => d; set => d = value.normalized; }
}

public struct RaycastHit
{
    public Collider collider;
    public Vector3 point, normal;
    public float distance;
}
