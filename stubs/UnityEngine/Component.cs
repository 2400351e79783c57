// Part of the engine stand-in: Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken, started, startQueued;

        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses a coroutine on an inactive GameObject and logs an error, but here the
            // routine runs to its first yield and the next coroutine pass drops it if the object
            // is still inactive.
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = (IEnumerator)Messages.Call(this, Messages.Find(GetType(), methodName, value != null), value);
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }
    }
}
