// Part of the engine stand-in: Light, Renderer, Material, Sprite, GUIStyle, Handheld, the script attributes, imported namespaces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
    }

    public class Material : Object
    {
        readonly HashSet<string> keywords = new HashSet<string>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            keywords.UnionWith(source.keywords);
            foreach (KeyValuePair<string, Color> p in source.colors) colors[p.Key] = p.Value;
        }

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return keywords.Contains(keyword);
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color c) ? c : Color.clear;
        }
    }

    public class Renderer : Component
    {
        Material _material;
        // Typed object so that a copied renderer does not take it over: the copy then makes its own.
        object _owner;

        /// <summary>
        /// This renderer's own material: a copy made for a renderer that shares one (a copied object).
        /// </summary>
        public Material material
        {
            get
            {
                if (_material == null) _material = new Material { name = name };
                else if (!ReferenceEquals(_owner, this)) _material = new Material(_material);
                _owner = this;
                return _material;
            }
        }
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
