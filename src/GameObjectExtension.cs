/*
 * This adds RemoveComponent<T> to GameObject, which destroys the first T found and does nothing
 * when none is attached.
 */
using UnityEngine;

/// <summary>
/// GameObjectの拡張メソッド
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// 指定のコンポーネントを外す（付いていない時は何もしない）
    /// </summary>
    public static void RemoveComponent<T>(this GameObject obj) where T : Component
    {
        T component = obj.GetComponent<T>();
        if (null != component) {
            Object.Destroy(component);
        }
    }
}
