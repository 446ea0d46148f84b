// A plain stand-in for the Unity engine, not the engine: its objects and components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;

    // Copies the prefab and its components; fields that point at the prefab or its components point at the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        foreach (Component c in copy.components)
        {
            c.gameObject = copy;
            foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(c);
                if (value == original)
                {
                    field.SetValue(c, copy);
                }
                else if (value is Component own && own.gameObject == original)
                {
                    field.SetValue(c, copy.components[original.components.IndexOf(own)]);
                }
            }
        }
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));

    public static T[] FindObjectsOfType<T>() where T : Component => GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public Transform transform { get; internal set; }

    // A prefab stays out of the scene: it is not updated or found, only copied.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab)
        {
            scene.Add(this);
        }
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // This stub never calls Awake or OnEnable; Unity calls them when a component is added to
        // an active object.
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => scene.Find(g => g.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

    public static void print(object message) => System.Console.WriteLine(message);

    internal void Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

    public void Translate(Vector3 translation) => position = position + rotation * translation;
}

// Mass 1: a force changes the velocity by force times the frame's time.
public class Rigidbody : Component
{
    public Vector3 velocity;

    public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
}

// An axis-aligned box about the object's position.
public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Renderer : Component
{
    /// <summary>
    /// Reading material gives back the assigned object here; Unity's getter gives the renderer its
    /// own copy, with " (Instance)" added to the name.
    /// </summary>
    public Material material;
}

public class Material : Object
{
    public Material(string name) => this.name = name;
}

public class Texture : Object
{
}
