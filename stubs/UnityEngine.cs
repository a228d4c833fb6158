// Stand-in for the Unity engine, which no registry serves: only the members the scripts call,
// plus AddComponent so that a scene can give a GameObject its Camera. What the engine would set
// (the screen's size, a camera's velocity) is a plain value set by whoever drives the scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
}

namespace UnityEngine {
    public class Object {
        public static implicit operator bool(Object o) => o != null;
    }

    public class Component : Object {
    }

    public class MonoBehaviour : Component {
    }

    public class Camera : Component {
        public Vector3 velocity;
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // No parents here, so the local position is the position.
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class GameObject : Object {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; } = new Transform();
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() {
            var component = new T();
            components.Add(component);
            return component;
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Screen {
        public static int width, height;
    }

    public static class Debug {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Mathf {
        public static float Abs(float f) => System.Math.Abs(f);
    }
}
