// Stand-in for the Unity engine: only the members src/ calls and what a host needs to build a
// scene. In Unity, src/ goes into the project's Assets and this file is not used.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // Components that are in the scene.
        static readonly List<Component> live = new List<Component>();

        internal static void Add(Component component)
        {
            live.Add(component);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = live.Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static Object Instantiate(Object original)
        {
            Component source = (Component)original;
            // Unity's Instantiate clones the whole GameObject with all component field values and
            // children; this copy gets a new component of the same type with only position and
            // rotation carried over.
            Component copy = new GameObject().AddComponent(source.GetType());
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Unity delays destruction until the end of the current frame, while this removes the
            // object from the scene at once.
            live.RemoveAll(c => c == obj || c.gameObject == obj);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;

        public GameObject()
        {
            transform = new Transform { gameObject = this };
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        // World position; the parent is only recorded.
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent = parent;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        // Angles in degrees, kept as given.
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            // Unity reads eulerAngles back normalized to 0–360, so -90 would come back as 270;
            // here the angles return unchanged.
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Screen
    {
        // Pixels; set by the host.
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Component
    {
        public static Camera main => (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault();

        // Perspective projection looking along +z with a vertical field of view of 60 degrees.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float f = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
            return new Vector3(Screen.width / 2f + f * d.x / d.z, Screen.height / 2f + f * d.y / d.z, d.z);
        }
    }
}
