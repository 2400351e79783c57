/*
 * Gives type T a lazily found static instance: the first read of Instance searches with
 * FindObjectOfType, caches the result, and logs an error when nothing is found.
 */
using UnityEngine;

/// <summary>
/// ゲームオブジェクトにアタッチして使うシングルトン
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static private T instance;

    static public T Instance
    {
        get
        {
            if (instance == null) {
                // The instance stays null after a failed search, so the next read searches again.
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null) {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }
}
