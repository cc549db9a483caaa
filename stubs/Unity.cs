// Stand-in for the Unity engine, not the engine itself: only the members that the plug-in and the
// game's stand-ins call. Adding a component runs its Awake and destroying runs its OnDestroy, both
// looked up by name as the engine does, so the plug-in starts and stops as it does in the game.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_lastId;
        private readonly int m_id = ++s_lastId;

        public int GetInstanceID()
        {
            return m_id;
        }

        /// <summary>
        /// The engine destroys at the end of the frame; here it happens at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            var components = gameObject != null ? gameObject.m_components.ToArray() : new[] { (MonoBehaviour)obj };
            foreach (var component in components)
            {
                component.gameObject.m_components.Remove(component);
                SendMessage(component, "OnDestroy");
            }
        }

        internal static void SendMessage(MonoBehaviour component, string methodName)
        {
            var method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform = new Transform();
        internal readonly List<MonoBehaviour> m_components = new List<MonoBehaviour>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            m_components.Add(component);
            SendMessage(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return m_components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        /// <summary>Seconds since the game started.</summary>
        public static float time
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }
    }
}
