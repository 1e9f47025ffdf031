// Stand-in for the Unity engine, not Unity itself: objects, components and their messages, with
// only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        private static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }

        /// <summary>Like Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return !IsNull(obj); }
        public override bool Equals(object other) { return other == null ? IsNull(this) : other is Object obj && this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Destroys at once: a GameObject with its children and components.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Engine.Destroy(gameObject);
            else if (obj is Component component) { component.gameObject.components.Remove(component); component.destroyed = true; }
            else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target is Component component ? component.gameObject : (GameObject)target;
            gameObject.kept = true;
        }

        /// <summary>Copies a prefab with its children into the scene, then wakes the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, since the cast fails on anything else; Unity's
            // Instantiate also takes a component and returns its copy on a cloned object.
            return (T)(Object)Engine.Clone((GameObject)(Object)original);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool kept;
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.makingAsset;
            components.Add(new Transform { gameObject = this });
            if (!isAsset) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Engine.InitSerializedFields(component);
            components.Add(component);
            if (Engine.IsLive(this) && activeInHierarchy) Engine.Wake(component);
            return component;
        }

        /// <summary>Interfaces too.</summary>
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>Active objects only, this one first, as Unity does by default.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>Calls the named method on every component that has one (how the host delivers animation events).</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name no component has is skipped silently, unlike Unity, whose default SendMessage
            // logs an error when no receiver is found.
            foreach (Component component in components.ToArray()) Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    /// <summary>Position is the parent's position plus localPosition; rotation moves nothing.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        /// <summary>Setting it keeps localPosition.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Unity's parent setter keeps the world position instead, so a child moved under
                // an offset parent ends up at a different place than it would in Unity.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awake;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && Engine.IsLive(gameObject) && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Wake(this);
                    else Engine.Call(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield at once, then after Update each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double resumeAt;
    }

    public class YieldInstruction { }

    /// <summary>Waits game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
