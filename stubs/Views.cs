// Stand-in for Unity's prefabs (not Unity itself): a view is a JSON file under Resources/ that names
// the root's components and, where the game's code needs it, list sizes, positions, sizes, layers and the
// values set on a component in the prefab ("values": { "id": 3 }):
//   { "components": ["UIWarnPage", "CanvasGroup"],
//     "fields": { "btnSure": { "components": ["Text"] }, "npcs": 3, "seats": [ { "position": [0, 100] } ],
//                 "tranThis": ".", "tranModTar": "btnCustomer" } }
// Loading builds the prefab: it adds the components, then fills each null serialized field (public or
// [SerializeField]) of a Component or GameObject type with a new child named after the field that
// carries that type, recursively; a list field gets as many such children as the view says. A field
// whose type a parent object already carries points at that parent instead; "." points a field at the
// carrying object itself, and a path points it at that object of the same prefab, as a prefab's own
// references do. "parent": "path" places an object under another object of the prefab once all are built
// (paths are those of the build, before any move); "children": { "name": { ... } } places objects that no
// field names, such as the items already laid out under a list's content; "active": false builds an object
// hidden, as a prefab holds a panel that the code shows only when needed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    static class Views
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly List<(Component, System.Reflection.FieldInfo, string)> links = new List<(Component, System.Reflection.FieldInfo, string)>();
        static readonly List<(GameObject, string)> moves = new List<(GameObject, string)>();

        public static GameObject Load(string file, string name)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                Host.building = true;
                try
                {
                    GameObject root = new GameObject(name, typeof(RectTransform));
                    links.Clear();
                    moves.Clear();
                    Build(root, doc.RootElement);
                    foreach ((Component c, System.Reflection.FieldInfo f, string path) in links)
                        f.SetValue(c, Own(root.transform.Find(path).gameObject, f.FieldType));
                    foreach ((GameObject go, Transform to) in moves.Select(m => (m.Item1, root.transform.Find(m.Item2))).ToList())
                        go.transform.SetParent(to, false);
                    return root;
                }
                finally
                {
                    Host.building = false;
                }
            }
        }

        static Type Find(string typeName)
        {
            if (types.TryGetValue(typeName, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(x => (x.Name == typeName || x.FullName == typeName) && typeof(Component).IsAssignableFrom(x));
            if (t == null) throw new InvalidOperationException("view names an unknown component: " + typeName);
            return types[typeName] = t;
        }

        static void Build(GameObject go, JsonElement node)
        {
            if (node.ValueKind != JsonValueKind.Object) node = default(JsonElement);
            else
            {
                if (node.TryGetProperty("components", out JsonElement comps))
                    foreach (JsonElement c in comps.EnumerateArray())
                        if (go.GetComponent(Find(c.GetString())) == null) go.AddComponent(Find(c.GetString()));
                if (node.TryGetProperty("active", out JsonElement active)) go.SetActive(active.GetBoolean());
                if (node.TryGetProperty("parent", out JsonElement parent)) moves.Add((go, parent.GetString()));
                if (node.TryGetProperty("children", out JsonElement children))
                    foreach (JsonProperty child in children.EnumerateObject())
                        Child(go.transform, child.Name, typeof(Transform), child.Value);
                if (node.TryGetProperty("layer", out JsonElement layer)) go.layer = LayerMask.NameToLayer(layer.GetString());
                if (node.TryGetProperty("position", out JsonElement pos))
                    go.transform.localPosition = new Vector3(pos[0].GetSingle(), pos[1].GetSingle(), 0);
                if (node.TryGetProperty("size", out JsonElement size))
                {
                    Vector2 s = new Vector2(size[0].GetSingle(), size[1].GetSingle());
                    if (go.transform is RectTransform rect) rect.sizeDelta = s;
                    foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>()) box.size = s;
                }
            }
            foreach (Component c in go.components.Skip(1).ToList()) Fill(c, node);
            if (node.ValueKind == JsonValueKind.Object && node.TryGetProperty("values", out JsonElement values))
                foreach (JsonProperty v in values.EnumerateObject())
                    foreach (Component c in go.components)
                    {
                        System.Reflection.FieldInfo f = Cloner.Fields(c.GetType()).FirstOrDefault(x => x.Name == v.Name);
                        if (f != null) f.SetValue(c, JsonSerializer.Deserialize(v.Value.GetRawText(), f.FieldType));
                    }
        }

        static JsonElement Spec(JsonElement node, string field)
        {
            if (node.ValueKind == JsonValueKind.Object && node.TryGetProperty("fields", out JsonElement fields)
                && fields.TryGetProperty(field, out JsonElement spec)) return spec;
            return default(JsonElement);
        }

        static bool Links(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static void Fill(Component c, JsonElement node)
        {
            foreach (System.Reflection.FieldInfo f in Cloner.Fields(c.GetType()))
            {
                Type t = f.FieldType;
                JsonElement spec = Spec(node, f.Name);
                if (Links(t))
                {
                    if ((Object)f.GetValue(c)) continue;
                    if (spec.ValueKind == JsonValueKind.String && spec.GetString() == ".") f.SetValue(c, Own(c.gameObject, t));
                    else if (spec.ValueKind == JsonValueKind.String) links.Add((c, f, spec.GetString()));
                    else f.SetValue(c, Parent(c.transform, t) ?? Child(c.transform, f.Name, t, spec));
                    continue;
                }
                Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                if (element == null || !Links(element)) continue;
                IList current = (IList)f.GetValue(c);
                if (current != null && current.Count > 0) continue;
                int count = spec.ValueKind == JsonValueKind.Number ? spec.GetInt32() : spec.ValueKind == JsonValueKind.Array ? spec.GetArrayLength() : 0;
                IList list = t.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < count; i++)
                {
                    object child = Child(c.transform, f.Name + i, element, spec.ValueKind == JsonValueKind.Array ? spec[i] : default(JsonElement));
                    if (t.IsArray) list[i] = child; else list.Add(child);
                }
                f.SetValue(c, list);
            }
        }

        /// <summary>The view's "." : the carrying object itself, or its own component of that type.</summary>
        static object Own(GameObject go, Type t)
        {
            if (t == typeof(GameObject)) return go;
            return go.GetComponent(t) ?? go.AddComponent(t);
        }

        /// <summary>A back-reference: the nearest object above that already carries the type.</summary>
        static object Parent(Transform from, Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform)) return null;
            for (Transform p = from; p != null; p = p.parent)
            {
                Component found = p.gameObject.GetComponent(t);
                if (found != null) return found;
            }
            return null;
        }

        static object Child(Transform parent, string name, Type t, JsonElement spec)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            Component carried = t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform) ? go.transform : go.AddComponent(t);
            Build(go, spec);
            return t == typeof(GameObject) ? (object)go : carried;
        }
    }
}
