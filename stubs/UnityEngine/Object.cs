// Stand-in for the Unity engine: objects and components, only what src/ and host/ call. The scene is
// flat: an object has no children, so GetComponentInChildren looks at the object itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity's test for a missing object, as in if (!obj).
        public static implicit operator bool(Object obj)
        {
            return obj is not null;
        }

        /// <summary>
        /// Copies a GameObject with copies of its components, puts the copy at position and rotation
        /// and brings it into play; its behaviours start afresh.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object is in play unless it is a template, such as a prefab, that only its copies bring
        /// into play.
        /// </summary>
        public GameObject(string name, bool inPlay = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inPlay)
                Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(obj => obj.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Turns about the object's own axes, as Unity's default Space.Self does.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Light : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float intensity = 1;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Material : Object
    {
    }

    public class AudioSource : Component
    {
        // The speaker: says which source played.
        public void Play()
        {
            System.Console.WriteLine("sound: " + name);
        }
    }

    // A sphere of radius about the object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// A top-down orthographic camera: screen x runs along world x, screen y along world z, and
    /// orthographicSize is half the screen's height in world units.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 1;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + (position.x - pixelWidth / 2f) * unit, eye.y,
                                       eye.z + (position.y - pixelHeight / 2f) * unit),
                           new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / unit + pixelWidth / 2f,
                               (position.z - eye.z) / unit + pixelHeight / 2f, eye.y - position.y);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
