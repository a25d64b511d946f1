// A plain stand-in for the Unity engine (not Unity's code): the components src/ uses. Nothing
// integrates physics and nothing renders; the values are kept for the scripts and the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        // Every force added so far.
        public Vector2 totalForce;
        bool sleeping;

        public void AddForce(Vector2 force)
        {
            totalForce += force;
            sleeping = false;
        }
        public void Sleep()
        {
            sleeping = true;
        }
        public bool IsSleeping() => sleeping;
    }

    public class ConstantForce2D : Component
    {
        public Vector2 force;
        public float torque;
    }

    public class Collider2D : Component
    {
        // True while one of the object's contacts is on a layer in the mask.
        public bool IsTouchingLayers(int layerMask)
        {
            return gameObject.contacts.Exists(o => (layerMask & (1 << o.layer)) != 0);
        }
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    // Layer names get their numbers in the order they are first named.
    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    // An orthographic camera: orthographicSize world units from the centre to the top of the screen.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
        }
    }
}
