// Stand-in for the Unity engine: the frame loop, collisions, input, time and the rest that src/ and
// host/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What Unity runs each frame, one frame a call of RunFrame, at a fixed step.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;

        public static readonly List<GameObject> Objects = new List<GameObject>();

        static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        public static void RunFrame()
        {
            Time.deltaTime = Step;
            // Objects made during this frame take part from the next one.
            Component[] components = Objects.SelectMany(obj => obj.components).ToArray();
            MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();

            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (!behaviour.enabled)
                        continue;
                    // A behaviour that begins disabled starts when it is first enabled.
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                    Send(behaviour, message);
                }
            }

            Collider[] colliders = components.OfType<Collider>().ToArray();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                    {
                        Touching.Remove((a, b));
                    }
                    else if (Touching.Add((a, b)))
                    {
                        Collide(a.gameObject, b.gameObject);
                        Collide(b.gameObject, a.gameObject);
                    }
                }
            }

            Input.mouseButtonDown = -1;
            Input.keyDown = KeyCode.None;
        }

        static void Collide(GameObject obj, GameObject other)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>())
                Send(behaviour, "OnCollisionEnter", new Collision { gameObject = other });
        }

        // Calls a script's message by name, as Unity does, when it has one that takes these arguments.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                Array.ConvertAll(args, arg => arg.GetType()), null);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // Set by the host; a button or key is down for the one frame that follows.
        public static Vector3 mousePosition;
        public static int mouseButtonDown = -1;
        public static KeyCode keyDown;

        public static bool GetMouseButtonDown(int button)
        {
            return button == mouseButtonDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();

        // max left out
        public static int Range(int min, int max)
        {
            return Source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)Source.NextDouble() * (max - min);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
