// A plain stand-in for the Unity engine, not the engine: the frame loop, physics, time, input and scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
    internal static List<(Object obj, float due)> doomed = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new();
    static HashSet<(Collider, Collider)> touching = new();

    /// <summary>
    /// Unity runs physics on its own fixed timestep, apart from Update; here one physics pass runs
    /// per Step, between Start and Update.
    /// </summary>
    public static void Step(float deltaTime)
    {
        Time.deltaTime = Time.smoothDeltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        StepPhysics();
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started && !b.destroyed))
        {
            behaviour.Call("Update");
        }
        foreach (var coroutine in coroutines.Where(c => Time.time >= c.due).ToList())
        {
            coroutines.Remove(coroutine);
            if (!coroutine.owner.destroyed)
            {
                Run(coroutine.owner, coroutine.routine);
            }
        }
        foreach (var doom in doomed.Where(d => Time.time >= d.due).ToList())
        {
            doomed.Remove(doom);
            Remove(doom.obj);
        }
        Input.down.Clear();
    }

    // Empties the scene and lets go of every key and axis, for a new scene or a new test.
    public static void Reset()
    {
        GameObject.scene.ToList().ForEach(Remove);
        doomed.Clear();
        coroutines.Clear();
        touching.Clear();
        Input.axes.Clear();
        Input.held.Clear();
    }

    // Runs the coroutine to its next yield.
    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static void Remove(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject)
        {
            gameObject.components.ForEach(c => c.destroyed = true);
            GameObject.scene.Remove(gameObject);
        }
        else if (obj is Component component)
        {
            component.gameObject.components.Remove(component);
        }
    }

    // Velocity moves each body; two boxes that begin to overlap, one with a body, each get OnTriggerEnter.
    static void StepPhysics()
    {
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
        {
            // There is no gravity or drag here; Unity's Rigidbody uses gravity by default.
            body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
        }
        Collider[] colliders = Object.FindObjectsOfType<Collider>();
        HashSet<(Collider, Collider)> now = new();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                // Unity sends OnTriggerEnter only when one of the two colliders is a trigger, and
                // it also sends OnTriggerStay and OnTriggerExit. This stub has no trigger flag and
                // sends Enter only.
                if (Overlap(a, b) && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call("OnTriggerEnter", b));
                    b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call("OnTriggerEnter", a));
                }
            }
        }
        touching = now;
    }

    static bool Overlap(Collider a, Collider b)
    {
        Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
        return System.Math.Abs(d.x) * 2 < s.x && System.Math.Abs(d.y) * 2 < s.y && System.Math.Abs(d.z) * 2 < s.z;
    }
}

public static class Time
{
    public static float deltaTime, smoothDeltaTime, time;
}

public enum KeyCode
{
    Space, Joystick1Button0, Joystick1Button5, Joystick2Button0, Joystick2Button5
}

// The joysticks and keyboard as a device stand-in: the host sets axes and keys.
public static class Input
{
    public static List<string> joysticks = new();
    internal static Dictionary<string, float> axes = new();
    internal static HashSet<KeyCode> held = new(), down = new();

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    public static void SetKey(KeyCode key, bool pressed)
    {
        if (!pressed)
        {
            held.Remove(key);
        }
        else if (held.Add(key))
        {
            down.Add(key);
        }
    }

    /// <summary>
    /// An axis that was never set reads 0 here; Unity throws for an axis that is not set up in its
    /// input settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static string[] GetJoystickNames() => joysticks.ToArray();
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max) => min + (int)(random.NextDouble() * (max - min));
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
}

public static class Debug
{
    public static void LogError(object message) => System.Console.WriteLine(message);

    // There is no renderer: nothing is drawn.
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}
