// A plain stand-in for the Unity engine (not Unity's code): the frame loop, contacts, input, time
// and log. The host (the example, or a test) builds objects, sets Input and calls Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static double clock;

        // Forgets every object, pending Invoke and input, for a new scene.
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            clock = 0;
            Time.frameCount = 0;
            Input.Release();
        }

        // One frame: Start once for each behaviour active in the hierarchy, then Update on each
        // active one, then each Invoke whose time has come, in the order they were asked for.
        public static void RunFrame()
        {
            clock += Time.deltaTime;
            Time.frameCount++;
            var now = behaviours.ToArray();
            foreach (var behaviour in now)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in now)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (var call in invokes.FindAll(c => c.due <= clock + 1e-6))
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
        }

        // Two objects touch: each keeps the other as a contact, and the behaviours of both get
        // OnCollisionEnter2D naming the other.
        public static void Touch(GameObject a, GameObject b)
        {
            if (!a.contacts.Contains(b))
            {
                a.contacts.Add(b);
                b.contacts.Add(a);
            }
            Collide(a, b);
            Collide(b, a);
        }

        public static void EndContact(GameObject a, GameObject b)
        {
            a.contacts.Remove(b);
            b.contacts.Remove(a);
        }

        static void Collide(GameObject self, GameObject other)
        {
            foreach (var component in self.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && self.activeInHierarchy)
                {
                    Send(behaviour, "OnCollisionEnter2D", new Collision2D(other));
                }
            }
        }

        // Calls a message by name, private ones too; a script's exception is logged and the game
        // goes on, as in the engine.
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { A, D, J, K, S, W }

    public struct Touch
    {
        public Vector2 position;
    }

    // What the host holds down this frame: keys, touches at screen pixels, the left mouse button.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly List<Vector2> touches = new List<Vector2>();
        public static bool mouseButton;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static void Release()
        {
            keys.Clear();
            touches.Clear();
            mouseButton = false;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
