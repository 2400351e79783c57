// Part of the engine stand-in: reads a view (.prefab), the plainest text form of an object tree,
// one object a line, two spaces of indent a level:
//   Name [#Tag] [-] [@(x y z)] [: Component Component(field=value, field=value) ...]
// A value is a number, true/false, "text", (x y z), an enum name, @Res/Path for an asset, or a
// path to another object of the file (/Root/A/B, or A/B from the line's object, . for itself).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        static Dictionary<string, Type> types;

        internal static GameObject Load(string file)
        {
            var stack = new List<GameObject>();
            var sets = new List<(Component comp, string member, string value, GameObject owner, int line)>();
            GameObject root = null;
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string text = lines[n].TrimEnd();
                string body = text.TrimStart(' ');
                if (body.Length == 0 || body.StartsWith("//")) continue;
                int depth = (text.Length - body.Length) / 2;
                try
                {
                    int colon = body.IndexOf(':');
                    string head = colon < 0 ? body : body.Substring(0, colon);
                    GameObject go = Head(head.Trim());
                    if (depth == 0)
                    {
                        if (root != null) throw new FormatException("a view has one root");
                        root = go;
                    }
                    else
                    {
                        go.transform.Attach(stack[depth - 1].transform);
                    }
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                    if (colon < 0) continue;
                    foreach ((string type, List<string> args) in Components(body.Substring(colon + 1)))
                    {
                        Component c = go.AddComponentSilently(TypeNamed(type));
                        foreach (string arg in args)
                        {
                            int eq = arg.IndexOf('=');
                            sets.Add((c, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1).Trim(), go, n + 1));
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + (n + 1) + ": " + e.Message, e);
                }
            }
            foreach ((Component comp, string member, string value, GameObject owner, int line) in sets)
            {
                try
                {
                    Set(comp, member, value, owner, root);
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + line + ": " + member + "=" + value + ": " + e.Message, e);
                }
            }
            return root;
        }

        static GameObject Head(string head)
        {
            List<string> tokens = Split(head, ' ');
            var go = new GameObject(tokens[0], false);
            foreach (string token in tokens.Skip(1))
            {
                if (token.StartsWith("#")) go.tag = token.Substring(1);
                else if (token == "-") go.activeFlag = false;
                else if (token.StartsWith("@(")) go.transform.localPosition = (Vector3)Vector(token.Substring(1), typeof(Vector3));
                else throw new FormatException("unknown mark " + token);
            }
            return go;
        }

        static IEnumerable<(string, List<string>)> Components(string text)
        {
            foreach (string part in Split(text, ' '))
            {
                int open = part.IndexOf('(');
                if (open < 0)
                {
                    yield return (part, new List<string>());
                }
                else
                {
                    yield return (part.Substring(0, open), Split(part.Substring(open + 1, part.Length - open - 2), ','));
                }
            }
        }

        /// <summary>
        /// Splits at the separator outside quotes and parentheses, dropping empty pieces.
        /// </summary>
        static List<string> Split(string text, char sep)
        {
            var parts = new List<string>();
            var cur = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted && ch == '\\')
                {
                    cur.Append(ch).Append(text[++i]);
                    continue;
                }
                if (ch == '"') quoted = !quoted;
                else if (!quoted && ch == '(') depth++;
                else if (!quoted && ch == ')') depth--;
                if (ch == sep && depth == 0 && !quoted)
                {
                    if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
                    cur.Clear();
                }
                else
                {
                    cur.Append(ch);
                }
            }
            if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
            return parts;
        }

        static Type TypeNamed(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (Type t in typeof(ViewLoader).Assembly.GetTypes())
                {
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition) types[t.Name] = t;
                }
            }
            if (!types.TryGetValue(name, out Type type)) throw new FormatException("no component " + name);
            return type;
        }

        static void Set(object target, string member, string value, GameObject owner, GameObject root)
        {
            string[] path = member.Split('.');
            for (int i = 0; i < path.Length - 1; i++)
            {
                object inner = Member(target.GetType(), path[i], out Type innerType, out Action<object, object> setInner)(target);
                if (inner == null)
                {
                    inner = Activator.CreateInstance(innerType, true);
                    setInner(target, inner);
                }
                target = inner;
            }
            Member(target.GetType(), path[path.Length - 1], out Type type, out Action<object, object> set);
            set(target, Value(value, type, owner, root));
        }

        static Func<object, object> Member(Type type, string name, out Type memberType, out Action<object, object> set)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    memberType = f.FieldType;
                    set = f.SetValue;
                    return f.GetValue;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite)
                {
                    memberType = p.PropertyType;
                    set = p.SetValue;
                    return p.GetValue;
                }
            }
            throw new FormatException(type.Name + " has no field " + name);
        }

        static object Value(string raw, Type type, GameObject owner, GameObject root)
        {
            if (raw.StartsWith("\"")) return Unescape(raw.Substring(1, raw.Length - 2));
            if (raw == "true" || raw == "false") return raw == "true";
            if (raw.StartsWith("(")) return Vector(raw, type);
            if (type.IsEnum) return Enum.Parse(type, raw);
            if (raw.StartsWith("@")) return Resources.Load(raw.Substring(1), type) ?? throw new FormatException("no asset " + raw);
            if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(double.Parse(raw, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            Transform t;
            if (raw == ".") t = owner.transform;
            else if (raw.StartsWith("/"))
            {
                string[] parts = raw.Substring(1).Split(new[] { '/' }, 2);
                t = parts[0] != root.name ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            }
            else t = owner.transform.Find(raw);
            if (t == null) throw new FormatException("no object " + raw);
            if (type == typeof(GameObject)) return t.gameObject;
            return t.gameObject.GetComponent(type) ?? throw new FormatException(raw + " has no " + type.Name);
        }

        static object Vector(string raw, Type type)
        {
            float[] v = raw.Trim('(', ')').Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
            if (type == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char next = s[++i];
                    sb.Append(next == 'n' ? '\n' : next);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
