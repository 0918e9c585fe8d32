// A plain stand-in for the Unity engine: objects, components and the loaded scene, no more.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null converts to false here. In Unity a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public class GameObject : Object
    {
        // The loaded scene's objects; the start empties it to load another level.
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string name;
        public string tag;
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            // In this stub the flag affects only this object. In Unity, deactivating an object
            // also takes its children out of the active hierarchy.
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method on every script of this object; what a script throws is printed and
        // the run goes on, as the engine does.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // GetMethod finds only public methods, while Unity's SendMessage also calls
                // private ones. By default Unity logs an error when no script has the method,
                // whereas this stub goes on silently.
                MethodInfo method = c.GetType().GetMethod(methodName);
                if (!(c is MonoBehaviour) || method == null)
                    continue;
                try
                {
                    method.Invoke(c, method.GetParameters().Length == 0 ? null : new object[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(c.GetType().Name + "." + methodName + ": " + e.InnerException.Message);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.active && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(o => o.active && o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Children keep their offset from the parent when it moves; rotation is not passed on.
    public class Transform : Component
    {
        private Vector3 worldPosition;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                    child.position = child.position + delta;
            }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
