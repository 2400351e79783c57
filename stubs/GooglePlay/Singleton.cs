// Stand-in for the plug-ins' singleton helper: the one component of type T, made on its own object when none exists.
using UnityEngine;

namespace SA.Pattern
{
    public static class Singleton<T> where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance {
            get {
                if (_instance == null) _instance = (T)Object.FindObjectOfType(typeof(T));
                if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }
    }
}
