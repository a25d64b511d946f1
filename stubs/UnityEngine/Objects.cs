// A plain stand-in for the Unity engine (not Unity's code): objects, components, transforms and
// behaviours. Nothing is rotated or scaled: a child's world position is its parent's plus its own.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> contacts = new List<GameObject>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        // A child is active only while all its parents are.
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            active = value;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }
        // Finds a component of type T or of a subclass of it.
        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
        // Finds only objects active in the hierarchy.
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        // Only a turn about z is kept: the angle that points the object's up along value.
        public Vector3 up
        {
            set => localEulerAngles = new Vector3(0, 0, -Mathf.Atan2(value.x, value.y) * 180 / Mathf.PI);
        }
        // A direct child, active or not.
        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls the named method, private ones too, after time seconds, even if the object is
        // deactivated by then.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((Engine.clock + time, this, methodName));
        }
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
        }
    }
}
