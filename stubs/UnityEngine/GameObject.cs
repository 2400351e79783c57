// Part of the engine stand-in: game objects, their components, activation, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool inScene;

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            // Every object here gets a RectTransform as its transform, while Unity gives a new
            // GameObject a plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (addToScene)
            {
                inScene = true;
                Engine.AddRoot(this);
            }
        }

        public bool activeSelf
        {
            get { return activeFlag; }
        }

        public bool activeInHierarchy
        {
            get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            if (inScene && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal Component AddComponentSilently(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Calls the method of that name on every component of this object that has one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                received |= Messages.Send(c, methodName, value, true);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Finds an active object by name, or by path: "/A/B" from the top, "A/B" from any object
        /// named A.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
