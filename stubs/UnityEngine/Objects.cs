// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, coroutines): a plain engine that lets the game's scripts run frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object obj ? this == obj : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns the bare name, where Unity appends the type in parentheses, as in "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            Engine.ScheduleDestroy(obj, t);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        /// <summary>A new object in the live scene, with a Transform.</summary>
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (!isAsset) Engine.Register(this);
        }

        /// <summary>An asset (prefab or resource): not in the scene, gets no messages, found by no Find.</summary>
        public static GameObject Asset(string name) => new GameObject(name, true);

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.go.activeInHierarchy);
        internal bool live => !isAsset && !destroyed && activeInHierarchy;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform.
                t.go = this;
                t.position = transform.position;
                t.localScale = transform.localScale;
                t.eulerAngles = transform.eulerAngles;
                t.parent = transform.parent;
                t.children.AddRange(transform.children);
                foreach (var child in t.children) child.parent = t;
                if (t.parent != null) { int i = t.parent.children.IndexOf(transform); t.parent.children[i] = t; }
                components[0] = t;
                transform = t;
                return t;
            }
            c.go = this;
            components.Add(c);
            if (live && !Engine.building) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = live;
            active = value;
            if (isAsset || Engine.building) return;
            if (!was && live) Engine.ActivateTree(this);
            else if (was && !live) Engine.DeactivateTree(this);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Objects) if (go.live && go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted, and a tag that no object has gives null here, whereas
            // Unity throws for a tag not defined in the project.
            foreach (var go in Engine.Objects) if (go.live && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>()
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        /// <summary>Hierarchy for activeness only: positions stay world positions.</summary>
        public void SetParent(Transform newParent)
        {
            // Only the two lists change. Unlike Unity, a child keeps its own position, scale and
            // rotation when the parent later moves, scales or turns.
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public void Rotate(Vector3 euler) => eulerAngles = eulerAngles + euler;
        /// <summary>Moves in world space (the scripts' stars spin while they fly straight).</summary>
        public void Translate(Vector3 translation) => position = position + translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && go.live && !Engine.building && mb.awoken)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && go.live;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            if (!go.live) { Debug.LogError("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!"); co.done = true; return co; }
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

        internal void ResetEngineState()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        double resumeAt;
        AsyncOperation waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => !done && Engine.time >= resumeAt - 1e-6 && (waitOp == null || waitOp.isDone);

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal void Advance()
        {
            waitOp = null;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.LogException(e); more = false; }
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            object y = routine.Current;
            // Only WaitForSeconds and AsyncOperation are waited on. A yielded Coroutine, like null
            // or any other value, resumes about one tick later, where Unity would wait for the
            // nested coroutine to finish.
            if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
            else if (y is AsyncOperation op) waitOp = op;
            else resumeAt = Engine.time + 1e-4;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool allow = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get => allow; set => allow = value; }
    }
}
