// The start (host/): does the engine's part for this game. This file: helpers that build objects, UI, animator clips and blank placeholders for art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Static because Add is an extension method. Every helper here creates and returns the new
    /// object or component, so calls can be chained or stored straight into inspector fields.
    /// </summary>
    internal static class Kit
    {
        /// <summary>
        /// Layer indices for plant and zombie objects. Unity layers run from 0 to 31.
        /// </summary>
        public const int PlantLayer = 8;
        public const int ZombieLayer = 9;

        /// <summary>
        /// The object is parented first and then positioned, so x and y are local to the parent. z
        /// is always 0. When active is false the object is switched off only after it has been
        /// created and placed.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false keeps the new transform's local values instead of preserving a world
            // pose, so the localPosition set next is measured from the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Shorthand so a component can be added inline, as in Obj(...).Add&lt;T&gt;().
        /// </summary>
        public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

        /// <summary>
        /// Colliders default to triggers, so they report overlaps without pushing bodies apart. The
        /// offset is relative to the object, so Box(go, 1, 1, 0, 0.3f) centres a 1×1 box 0.3 units
        /// above its pivot.
        /// </summary>
        public static BoxCollider2D Box(GameObject go, float width, float height, float offsetX = 0, float offsetY = 0, bool trigger = true)
        {
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.offset = new Vector2(offsetX, offsetY);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// The sprite is a blank, named instance with no image, so it can only be told apart by
        /// spriteName. The width and height set the renderer's drawn size, not the sprite's.
        /// </summary>
        public static SpriteRenderer Sprite(GameObject go, string spriteName, float width = 1, float height = 1)
        {
            var sr = go.AddComponent<SpriteRenderer>();
            sr.sprite = new Sprite { name = spriteName };
            sr.size = new Vector2(width, height);
            return sr;
        }

        #region UI
        /// <summary>
        /// Obj gets zeros and x and y are applied only after the RectTransform exists. That way the
        /// position ends up on the transform the UI element actually keeps.
        /// </summary>
        public static GameObject UI(string name, Transform parent, float x = 0, float y = 0, bool active = true)
        {
            var go = Obj(name, parent, 0, 0, active);
            go.AddComponent<RectTransform>();
            go.transform.localPosition = new Vector3(x, y);
            return go;
        }

        /// <summary>
        /// The Image gives the panel something to draw and something to hit. Button and the other
        /// panel-based helpers rely on it.
        /// </summary>
        public static GameObject Panel(string name, Transform parent, float x = 0, float y = 0, bool active = true)
        {
            var go = UI(name, parent, x, y, active);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>A button; with a target, its onClick is wired to the method, as in the inspector.</summary>
        public static Button Button(string name, Transform parent, float x = 0, float y = 0, UnityEngine.Object target = null, string method = null, object argument = null)
        {
            // Built on Panel, so every button carries the Image that serves as its graphic.
            var go = Panel(name, parent, x, y);
            var button = go.AddComponent<Button>();
            // The listener is persistent, like one set in the inspector. The method name and
            // argument go through unchecked, so the name must match a method on target.
            if (target != null) button.onClick.AddPersistentListener(target, method, argument);
            return button;
        }

        /// <summary>
        /// Text defaults to the empty string, never null.
        /// </summary>
        public static TextMeshProUGUI Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
        {
            var go = UI(name, parent, x, y);
            var t = go.AddComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }

        /// <summary>A canvas that follows the camera: 1080 canvas pixels are the 10 world units of screen height.</summary>
        public static GameObject Canvas(string name, Transform camera, string sortingLayer = "UI")
        {
            var go = UI(name, camera, 0, 0);
            // z = 10 places the canvas 10 units in front of its parent camera, which Common puts
            // at z = -10, so the canvas sits at world z 0.
            go.transform.localPosition = new Vector3(0, 0, 10);
            // A scale of 1/108 maps 1080 canvas pixels to 10 world units. A button placed at x =
            // 800 therefore sits about 7.4 units right of the camera centre.
            go.transform.localScale = new Vector3(1 / 108f, 1 / 108f, 1);
            go.AddComponent<Canvas>().sortingLayerName = sortingLayer;
            return go;
        }
        #endregion

        #region 动画
        /// <summary>A clip; events are written "Method@time".</summary>
        public static AnimatorState State(string name, float length, bool loop = false, string trigger = null, string boolName = null, string next = null, params string[] events)
        {
            // length, loop, trigger, boolName and next are copied as given; only the events need
            // parsing.
            var s = new AnimatorState { name = name, length = length, loop = loop, trigger = trigger, boolName = boolName, next = next };
            foreach (var e in events)
            {
                var parts = e.Split('@');
                // The invariant culture makes the decimal point '.' on every system locale, so
                // "1.9" never parses as 19.
                s.events.Add(new AnimationEvent { functionName = parts[0], time = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) });
            }
            return s;
        }

        /// <summary>
        /// defaultState must equal the name of one of the given states, for example "空". The
        /// controller takes the object's name.
        /// </summary>
        public static Animator Anim(GameObject go, string defaultState, params AnimatorState[] states)
        {
            var anim = go.AddComponent<Animator>();
            var controller = new RuntimeAnimatorController { defaultState = defaultState, name = go.name };
            controller.states.AddRange(states);
            anim.runtimeAnimatorController = controller;
            return anim;
        }
        #endregion

        #region 占位
        /// <summary>
        /// Types that Fill builds a placeholder object for. IsPart also accepts GameObject,
        /// Transform, Renderer, Collider2D and anything deriving from ZombieArmor.
        /// </summary>
        private static readonly Type[] engineParts =
        {
            typeof(SpriteRenderer), typeof(SpriteMask), typeof(Image), typeof(Button), typeof(Slider), typeof(Toggle), typeof(TextMeshProUGUI),
            typeof(TMP_InputField), typeof(Animator), typeof(AudioSource), typeof(ParticleSystem), typeof(Canvas), typeof(Rigidbody2D),
        };

        /// <summary>
        /// Fills every empty engine-object field of a component (inspector fields, hidden ones left
        /// alone) with a blank placeholder of the field's type: a child named after the field's
        /// tooltip, or a blank sprite. Parts go under partsParent; shadows and masks under the
        /// component's own object. Empty arrays get one placeholder.
        /// </summary>
        public static void Fill(Component c, Transform partsParent = null)
        {
            // With no partsParent given, placeholders go under the component's own object.
            partsParent ??= c.transform;
            // The walk climbs from the concrete type up to, but not including, MonoBehaviour.
            // DeclaredOnly makes each class level contribute only its own fields, so no field is
            // visited twice.
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields the inspector would serialise are considered: public ones, or
                    // those marked [SerializeField].
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // As in the engine, serialised lists, arrays and strings are never null.
                    if (f.GetValue(c) == null && !f.IsInitOnly)
                    {
                        // Readonly fields are left alone. Strings get "", arrays get a zero-length
                        // array and List<> fields get a new empty list. Any other type that is
                        // null stays null.
                        if (f.FieldType == typeof(string)) f.SetValue(c, "");
                        else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    }
                    // Hidden fields still receive the non-null defaults above, but never a
                    // placeholder.
                    if (f.GetCustomAttribute<HideInInspector>() != null) continue;
                    // A [Tooltip] field is named by its tooltip text, otherwise by the field name.
                    // The tip variable itself is unused; TooltipText reads the text.
                    string name = f.GetCustomAttribute<TooltipAttribute>() is TooltipAttribute tip ? TooltipText(f) : f.Name;
                    object value = f.GetValue(c);
                    Type ft = f.FieldType;
                    // Any field whose lower-cased name contains "shadow" (for example
                    // "ShadowRenderer"), and any SpriteMask field, goes under the component's own
                    // object; everything else goes under partsParent.
                    Transform parent = f.Name.ToLower().Contains("shadow") || ft == typeof(SpriteMask) ? c.transform : partsParent;
                    // Array fields end here whatever happens. Only an empty array of a part type
                    // is replaced, by a one-element array holding a placeholder named name + "0".
                    // Non-empty arrays and arrays of other element types are kept.
                    if (ft.IsArray)
                    {
                        var e = ft.GetElementType();
                        if (((Array)value).Length == 0 && IsPart(e))
                        {
                            var arr = Array.CreateInstance(e, 1);
                            arr.SetValue(Placeholder(name + "0", parent, e), 0);
                            f.SetValue(c, arr);
                        }
                        continue;
                    }
                    // List<AudioSource> is the only list type that gets a placeholder, and only
                    // when it is empty. Other lists keep whatever they hold.
                    if (ft == typeof(List<AudioSource>))
                    {
                        var list = (List<AudioSource>)value;
                        if (list.Count == 0) list.Add((AudioSource)Placeholder(name, parent, typeof(AudioSource)));
                        continue;
                    }
                    // An engine object that is already set is kept, so values assigned before Fill
                    // runs are never overwritten.
                    if (value is UnityEngine.Object o && o != null) continue;
                    // Non-null plain values are skipped here: numbers, enums, structs, strings,
                    // and lists of other types. A boxed int 0 is non-null, so numeric fields are
                    // never touched.
                    if (value != null && !(value is UnityEngine.Object)) continue;
                    // Sprites and mixers are made in place without a child object. Other part
                    // types get a child object. Any remaining type, such as a Material, stays
                    // null.
                    if (ft == typeof(Sprite)) f.SetValue(c, new Sprite { name = name });
                    else if (ft == typeof(UnityEngine.Audio.AudioMixer)) f.SetValue(c, new UnityEngine.Audio.AudioMixer { name = name });
                    else if (IsPart(ft)) f.SetValue(c, Placeholder(name, parent, ft));
                }
            }
        }

        /// <summary>
        /// The text is read from the attribute's constructor argument, taking the first [Tooltip]
        /// on the field.
        /// </summary>
        private static string TooltipText(FieldInfo f)
        {
            // The tooltip text is the inspector's label, so it names the placeholder.
            var data = f.CustomAttributes.First(a => a.AttributeType == typeof(TooltipAttribute));
            return (string)data.ConstructorArguments[0].Value;
        }

        /// <summary>
        /// ZombieArmor counts as a part for itself and for every subclass.
        /// </summary>
        private static bool IsPart(Type t) =>
            t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Renderer) || t == typeof(Collider2D) || engineParts.Contains(t)
            || typeof(ZombieArmor).IsAssignableFrom(t);

        /// <summary>
        /// Each placeholder is a new child at local (0, 0) under parent. Depending on the type
        /// requested, the method returns the GameObject, its Transform or the component.
        /// </summary>
        private static object Placeholder(string name, Transform parent, Type t)
        {
            var go = Obj(name, parent);
            if (t == typeof(GameObject))
            {
                // A GameObject placeholder gets a sprite so it has something to draw.
                Sprite(go, name);
                return go;
            }
            if (t == typeof(Transform)) return go.transform;
            // A Renderer or a SpriteRenderer request is answered with a SpriteRenderer.
            if (t == typeof(Renderer)) return Sprite(go, name);
            // A Collider2D request becomes a 1×1 trigger box, because Box defaults to trigger.
            if (t == typeof(Collider2D)) return Box(go, 1, 1);
            if (t == typeof(SpriteRenderer)) return Sprite(go, name);
            // A ParticleSystem gets its renderer first, then falls through to AddComponent below
            // like the other types.
            if (t == typeof(ParticleSystem)) go.AddComponent<ParticleSystemRenderer>();
            // Armor gets a sprite renderer on its object before the armor component itself is
            // added.
            if (typeof(ZombieArmor).IsAssignableFrom(t)) Sprite(go, name);
            var comp = go.AddComponent(t);
            // MonoBehaviour placeholders are filled in turn, with their own parts under their own
            // object, so nested fields are populated too.
            if (comp is MonoBehaviour mb) Fill(mb);
            return comp;
        }
        #endregion

        /// <summary>Every object under a root, the root first.</summary>
        public static IEnumerable<Transform> Walk(Transform root)
        {
            // The walk is depth-first and pre-order. For a root with children A (which has child
            // B) and C, it yields root, A, B, C.
            yield return root;
            for (int i = 0; i < root.childCount; i++)
                foreach (var t in Walk(root.GetChild(i))) yield return t;
        }
    }
}
