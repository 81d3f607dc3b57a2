// A plain stand-in for the Unity engine's objects, components and game objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual void Remove()
        {
            destroyed = true;
        }

        /// <summary>
        /// Takes the object out t seconds later, or at once when t is 0.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.later.Add((obj, Time.time + t));
            }
            else
            {
                // Destroys at once here, whereas Unity delays even an immediate Destroy until the
                // end of the current frame's update loop.
                obj.Remove();
            }
        }

        /// <summary>
        /// Copies a prefab's components, with their field values, into the scene at position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copia = new GameObject(original.name + "(Clone)");
            copia.activeSelf = original.activeSelf;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    copia.Add(component.Copy());
                }
            }
            // The rotation argument is ignored here, whereas Unity applies it to the clone.
            copia.transform.position = position;
            Engine.Wake(copia);
            return copia;
        }

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// A prefab is built with inScene false and stays out of the scene.
        /// </summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            // Only sets the flag here; Unity also sends OnEnable or OnDisable and wakes an object
            // on its first activation.
            activeSelf = value;
        }

        internal override void Remove()
        {
            base.Remove();
            Engine.objects.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
        }
    }
}
