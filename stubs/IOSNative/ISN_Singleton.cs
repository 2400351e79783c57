// Stand-in for the iOS native plug-in's singleton helper: the one component of type T, made when none exists.
using UnityEngine;

public static class ISN_Singleton<T> where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }
}
