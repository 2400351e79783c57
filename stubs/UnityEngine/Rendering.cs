// Part of the engine stand-in: Light, Renderer, Material, Sprite, GUIStyle, Handheld, the script attributes, imported namespaces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
    }

    /// <summary>
    /// Keeps the keywords and colours set on it; a plain class, so a copied renderer gets its own.
    /// </summary>
    public class Material
    {
        readonly HashSet<string> keywords = new HashSet<string>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Sprite : Object
    {
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class Handheld
    {
        /// <summary>
        /// How many times the device was asked to vibrate.
        /// </summary>
        public static int vibrateCount;

        public static void Vibrate()
        {
            vibrateCount++;
            Debug.Log("Vibrate");
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class Placeholder
    {
    }
}
