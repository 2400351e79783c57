// Part of the engine stand-in: the base of every engine object (destroyed objects equal null),
// Destroy, Instantiate of whole trees, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;
        internal readonly int id = ++count;
        static int count;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Gives only the name, while Unity's ToString adds the type in parentheses, as "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// This stub accepts any object and does nothing, while Unity warns for objects that are
        /// not root GameObjects or their components.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            // There is only one scene: every object already outlives it.
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object Instantiate(Object original)
        {
            // A null original fails here with a NullReferenceException, where Unity throws an
            // ArgumentException. An engine object that is neither a GameObject nor a Component
            // fails this cast, where Unity copies it.
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            return Placed(original, Cloner.Clone(go, go.transform.localPosition, go.transform.localRotation));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject ?? ((Component)original).gameObject;
            return Placed(original, Cloner.Clone(go, position, rotation));
        }

        static Object Placed(Object original, GameObject copy)
        {
            return original is Component c ? copy.GetComponent(c.GetType()) : copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }
    }

    /// <summary>
    /// Copies a tree of objects with its components' serialized fields, pointing references
    /// inside the tree at the copies, then wakes the copy as the engine does.
    /// </summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObject(original, null, map);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    CopyFields(src, (Component)pair.Value, map);
                }
            }
            Engine.AddRoot(root);
            Engine.Activate(root);
            return root;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.activeFlag = src.activeSelf;
            go.inScene = true;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (parent != null) t.Attach(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.AddComponentSilently(c.GetType());
            }
            foreach (Transform child in s.children)
            {
                CopyObject(child.gameObject, t, map);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
            bool builtIn = src.GetType().Namespace != null && src.GetType().Namespace.StartsWith("UnityEngine");
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (builtIn)
                    {
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
                            f.SetValue(dst, Remap(f.GetValue(src), map));
                    }
                    else if (Serialization.IsSerialized(f))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null || type.IsValueType || type == typeof(string)) return value;
            if (value is Object) return Remap(value, map);
            if (value is IList list && Serialization.ElementType(type) is Type et && typeof(Object).IsAssignableFrom(et))
            {
                IList copy = type.IsArray ? Array.CreateInstance(et, list.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                {
                    if (type.IsArray) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
                }
                return copy;
            }
            // Nested values go through JSON, which skips fields referring to engine objects, so
            // those references are not copied, while Unity's Instantiate keeps and remaps them.
            return JsonUtility.FromJson(JsonUtility.ToJson(value), value.GetType());
        }
    }

    /// <summary>
    /// Which fields the engine keeps: public or [SerializeField] ones of serializable types.
    /// </summary>
    internal static class Serialization
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(f.FieldType);
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion)) return true;
            Type et = ElementType(t);
            if (et != null) return ElementType(et) == null && IsSerializable(et);
            if (t.IsGenericType || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            // Custom structs fail this test and are not kept, while Unity serializes a
            // [Serializable] struct as it does a class.
            return t.IsClass && t.IsSerializable;
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }
    }
}
