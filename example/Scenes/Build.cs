/*
 * Creates scene objects, components and bare assets for the scene builders, and Wire fills a
 * script's unset reference fields by reflection the way a saved scene would. For each field Wire
 * either skips it, sizes it as an array, or hands it to Make, which reuses an existing scene
 * component for game-script, Camera and Canvas types and otherwise builds a new named object.
 * Because reuse searches Engine.Objects, a script that another field points at has to exist before
 * Wire runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small helpers the scene builders share: objects named after the field they fill.</summary>
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            if (parent != null) go.transform.SetParent(parent);
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

        public static Text Text(string name, Transform parent = null, string text = "")
        {
            var t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent = null, bool filled = false)
        {
            var i = Add<Image>(name, parent);
            i.filled = filled;
            return i;
        }

        /// <summary>
        /// A Button always gets an Image on the same object, as Make does for Button fields.
        /// </summary>
        public static Button Button(string name, Transform parent = null)
        {
            var b = Add<Button>(name, parent);
            b.gameObject.AddComponent<Image>();
            return b;
        }

        /// <summary>
        /// Each item is named by appending its index, e.g. name loadingText and count 4 give
        /// loadingText0 to loadingText3.
        /// </summary>
        public static T[] Many<T>(string name, int count, Func<string, T> make)
        {
            var items = new T[count];
            for (int i = 0; i < count; i++) items[i] = make(name + i);
            return items;
        }

        public static Sprite[] Sprites(string name, int count) => Many(name, count, n => new Sprite { name = n });

        public static AudioSource Audio(string name, Transform parent = null) => Add<AudioSource>(name, parent);

        public static AudioClip Clip(string name) => new AudioClip { name = name };

        /// <summary>An asset (prefab): not in the scene until instantiated or spawned.</summary>
        public static GameObject Prefab(string name, string tag = null, float radius = 0f)
        {
            var go = GameObject.Asset(name);
            if (tag != null) go.tag = tag;
            // A radius of zero or less adds no collider.
            if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
            return go;
        }

        /// <summary>
        /// Tagged MainCamera so Camera.main finds it, which the player's ToScreen relies on.
        /// </summary>
        public static Camera Camera(string name = "Main Camera")
        {
            var c = Add<Camera>(name);
            c.tag = "MainCamera";
            c.transform.position = new Vector3(0, 0, -10);
            return c;
        }

        public static Canvas Canvas(string name = "Canvas")
        {
            var c = Add<Canvas>(name);
            c.gameObject.AddComponent<GraphicRaycaster>();
            return c;
        }
    
        /// <summary>
        /// Fills every unset public (or [SerializeField]) field of a script the way the scene file
        /// would: a new object named after the field, holding the component the field's type asks
        /// for; a field of a game script's type points at that script's object in the scene; arrays
        /// get the size given in sizes (by field name). Objects named in inactive start inactive.
        /// </summary>
        public static void Wire(Component script, Dictionary<string, int> sizes = null, params string[] inactive)
        {
            // Walks the script's class and its base classes, stopping at the first one in a
            // UnityEngine namespace, so fields inherited from game base classes are filled too.
            for (var type = script.GetType(); type != null && type.Namespace?.StartsWith("UnityEngine") != true; type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public fields are filled only when marked SerializeField.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var kind = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    // Colliders are what a touch found at run time, not scene objects.
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(kind) || typeof(Collider2D).IsAssignableFrom(kind)) continue;
                    object current = f.GetValue(script);
                    if (current is UnityEngine.Object o && o != null) continue;
                    // A field already set, or an array with at least one element, is left as the
                    // builder assigned it, so builders can preset fields before calling Wire.
                    if (current is Array a && a.Length > 0) continue;
                    bool off = inactive.Contains(f.Name);
                    // Two scripts may name a field alike: the second one's objects get its type as prefix.
                    string name = Engine.Objects.Any(o => o.name == f.Name || o.name == f.Name + "0") ? script.GetType().Name + "." + f.Name : f.Name;
                    // The name check above also matches the field name followed by 0 because array
                    // elements are named by index; on a clash the later script's objects become
                    // TypeName.fieldName.
                    if (f.FieldType.IsArray)
                    {
                        // An array field with no entry in sizes throws, even when sizes is an
                        // empty dictionary.
                        if (sizes == null || !sizes.TryGetValue(f.Name, out int n))
                            throw new InvalidOperationException(script.GetType().Name + "." + f.Name + " needs a size");
                        var element = f.FieldType.GetElementType();
                        var array = Array.CreateInstance(element, n);
                        // With size 2, bgUp gets bgUp0 and bgUp1, each made and, if listed in
                        // inactive, deactivated.
                        for (int i = 0; i < n; i++) array.SetValue(Make(element, name + i, off), i);
                        f.SetValue(script, array);
                    }
                    else f.SetValue(script, Make(f.FieldType, name, off));
                }
        }

        static UnityEngine.Object Make(Type type, string name, bool inactive)
        {
            // Assets are created bare, with only their name set, and no GameObject is made for
            // them.
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D) || type == typeof(UnityEngine.Object))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            // Types outside UnityEngine are game scripts; they, Camera and Canvas resolve to the
            // first matching component already in the scene, where a subclass also matches.
            if (type.Namespace?.StartsWith("UnityEngine") != true || type == typeof(Camera) || type == typeof(Canvas))
            {
                var existing = Engine.Objects.Select(o => o.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType)).FirstOrDefault(c => c != null);
                if (existing != null) return existing;
                // Only Camera and Canvas are created on demand; a missing game script throws with
                // the field's name.
                if (type == typeof(Camera)) return Camera();
                if (type == typeof(Canvas)) return Canvas();
                throw new InvalidOperationException("no " + type.Name + " in the scene for " + name);
            }
            // Every other type gets a fresh object named after the field, inactive if requested.
            var go = Obj(name, null, null, !inactive);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            var component = go.AddComponent(type);
            if (type == typeof(UnityEngine.UI.Button)) go.AddComponent<Image>();
            return component;
        }
    }
}
