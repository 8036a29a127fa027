// A stand-in for the Unity engine, not Unity: only the members called here. It simulates no physics,
// draws nothing and sends no messages; the example does that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).destroyed;

    /// <summary>
    /// Only this object's flag is set, and only at a later Advance. Unity also destroys child
    /// GameObjects and finishes a zero-delay Destroy within the frame.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Time.Schedule(t, obj, () => obj.destroyed = true);
}

public class GameObject : Object {
    public string tag = "Untagged";
    public Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

    public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    /// <summary>
    /// GetMethod finds public methods only, unlike Unity, whose Invoke reaches private ones too.
    /// </summary>
    public void Invoke(string methodName, float time) => Time.Schedule(time, this, () => GetType().GetMethod(methodName).Invoke(this, null), methodName);

    public void CancelInvoke(string methodName) => Time.pending.RemoveAll(p => p.owner == this && p.name == methodName);

    public void StartCoroutine(IEnumerator routine) {
        if (routine.MoveNext()) {
            // Every yield is cast to WaitForSeconds, so yielding null or anything else throws
            // here, unlike Unity.
            Time.Schedule(((WaitForSeconds) routine.Current).seconds, this, () => StartCoroutine(routine));
        }
    }
}

public record WaitForSeconds(float seconds);

public static class Time {
    internal record Pending(float due, Object owner, Action run, string name);

    internal static readonly List<Pending> pending = new();

    public static float time, deltaTime;

    internal static void Schedule(float delay, Object owner, Action run, string name = null) => pending.Add(new Pending(time + delay, owner, run, name));

    // The player loop's clock: moves on a frame and runs what has fallen due.
    public static void Advance(float seconds) {
        deltaTime = seconds;
        time += seconds;
        Pending next;
        while ((next = pending.Where(p => p.due <= time).MinBy(p => p.due)) != null) {
            pending.Remove(next);
            if (next.owner) {
                next.run();
            }
        }
    }
}

public static class Application {
    public static event Action quitting;

    /// <summary>
    /// Only raises quitting and returns. A built Unity player would also shut down.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion {
    public float x, y, z, w;

    // A yaw about y, then a pitch about x, turns the z axis onto view with y kept up.
    public void SetLookRotation(Vector3 view) {
        float yaw = MathF.Atan2(view.x, view.z) / 2, pitch = -MathF.Atan2(view.y, MathF.Sqrt(view.x * view.x + view.z * view.z)) / 2;
        (x, y, z, w) = (MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
    }
}

public class Transform : Component {
    public Quaternion rotation = new() { w = 1 };
    readonly List<Transform> children = new();

    public Vector3 forward => new(2 * (rotation.x * rotation.z + rotation.w * rotation.y), 2 * (rotation.y * rotation.z - rotation.w * rotation.x), 1 - 2 * (rotation.x * rotation.x + rotation.y * rotation.y));

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class Rigidbody : Component {
    public Vector3 velocity;
    public bool isKinematic;
}

public class Collider : Component {
    public bool isTrigger;
}

public class Collision {
    public GameObject gameObject;
}

public class ParticleSystem : Component {
    public float playbackSpeed = 1;
    public bool isPlaying;

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class AudioSource : Behaviour {
    public float volume = 1;
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public class Renderer : Component {
    public string sortingLayerName = "Default";
}

public class SpriteRenderer : Renderer {
    public Sprite sprite;
}

public class Sprite : Object {
}
