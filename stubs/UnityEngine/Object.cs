// Stand-in for the Unity engine, not the engine: objects, components and transforms, written from
// the calls the game's scripts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A destroyed object compares equal to null and is false, as in Unity.
        /// </summary>
        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original is passed on, since a component becomes null through as;
            // Unity instead clones a component's whole GameObject and returns the copy's
            // component.
            return (T)(Object)Engine.Instantiate(original as GameObject);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is dropped here, while Unity applies it to the clone.
            return (T)(Object)Engine.Instantiate(original as GameObject, position);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        bool active = true;

        /// <summary>
        /// (host) A new object joins the loaded scene, unless a prefab is being built.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            inScene = Engine.Created(this);
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool waking = value && !active;
            active = value;
            if (waking)
            {
                Engine.WakeUnder(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// (host) On an active object of a built scene the component gets Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// No rotation or scale: localPosition is position, and eulerAngles is only kept.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent; // (host) only for activeInHierarchy

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds the angles component by component with no wrap, unlike Unity, which composes
            // the rotation and reports eulerAngles between 0 and 360.
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }
}
