// Stand-in for UnityEngine.AssetBundle: a file where a bundle is expected. Text gives a TextAsset; a text starting "#prefab [root name]" gives a placeholder GameObject, one line a child: "path/of/child [Component types] [Type.member=value, a Vector3 as x,y,z]" (value "@": that child's own component of the member's type; "@path/of/child": that child's, a path from the root; a GameObject member takes the child itself; a list member gets one element a word) (split at tabs instead when the line has one, for names with spaces); anything else a blank GameObject.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get; private set; }

        internal static AssetBundle FromBytes(string url, byte[] bytes)
        {
            string name = Path.GetFileNameWithoutExtension(url.Split('?')[0]);
            return new AssetBundle { name = name, mainAsset = AssetFromBytes(name, bytes) };
        }

        internal static Object AssetFromBytes(string name, byte[] bytes)
        {
            string text = null;
            if (bytes.Length > 0 && Array.IndexOf(bytes, (byte)0) < 0)
            {
                try { text = new UTF8Encoding(false, true).GetString(bytes); }
                catch (DecoderFallbackException) { }
            }
            if (text != null && text.StartsWith("#prefab")) return Placeholder(name, text);
            if (text != null) return new TextAsset(text, bytes) { name = name };
            return AsAsset(new GameObject(name));
        }

        static GameObject Placeholder(string name, string description)
        {
            string[] lines = description.Replace("\r", "").Split('\n');
            string rootName = lines[0].Substring("#prefab".Length).Trim();
            GameObject root = AsAsset(new GameObject(rootName.Length > 0 ? rootName : name));
            for (int i = 1; i < lines.Length; i++)
            {
                string[] words = lines[i].Split(lines[i].Contains('\t') ? new[] { '\t' } : new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Transform at = root.transform;
                foreach (string part in words[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (part == ".") continue;
                    Transform next = at.Find(part);
                    if (next == null)
                    {
                        next = new GameObject(part).transform;
                        next.SetParent(at, false);
                    }
                    at = next;
                }
                for (int w = 1; w < words.Length; w++)
                {
                    int eq = words[w].IndexOf('=');
                    if (eq < 0) { at.gameObject.AddComponent(ComponentType(words[w])); continue; }
                    // "Type.member=value": a value the prefab sets on that component of the child.
                    string member = words[w].Substring(0, eq);
                    int dot = member.LastIndexOf('.');
                    Component c = at.gameObject.GetComponent(ComponentType(member.Substring(0, dot)));
                    SetMember(c, member.Substring(dot + 1), words[w].Substring(eq + 1), root.transform);
                }
            }
            return root;
        }

        static void SetMember(Component c, string name, string value, Transform root)
        {
            FieldInfo f = c.GetType().GetField(name);
            PropertyInfo p = f == null ? c.GetType().GetProperty(name) : null;
            Type type = f != null ? f.FieldType : p.PropertyType;
            IList list = type.IsGenericType && typeof(IList).IsAssignableFrom(type) ? (IList)(f != null ? f.GetValue(c) : p.GetValue(c)) : null;
            if (list != null) type = type.GetGenericArguments()[0];
            Transform at = value == "@" ? c.transform : value.StartsWith("@") ? root.Find(value.Substring(1)) : null;
            object v = at != null ? (type == typeof(GameObject) ? at.gameObject : (object)at.GetComponent(type)) : type.IsEnum ? Enum.Parse(type, value) : type == typeof(Vector3) ? Vector(value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            if (list != null) list.Add(v); else if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
        }

        // "x,y,z", e.g. UnityEngine.Transform.localPosition=0,80,0.
        static Vector3 Vector(string value)
        {
            float[] v = Array.ConvertAll(value.Split(','), w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture));
            return new Vector3(v[0], v[1], v[2]);
        }

        static GameObject AsAsset(GameObject go)
        {
            go.isAsset = true;
            EngineLoop.RemoveRoot(go);
            return go;
        }

        static Type ComponentType(string typeName)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(typeName);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            throw new ArgumentException("placeholder names an unknown component type: " + typeName);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && mainAsset != null) DestroyImmediate(mainAsset);
        }
    }
}
