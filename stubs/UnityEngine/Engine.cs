// Stand-in for the Unity engine, not Unity itself: the player loop that finds the scripts' messages
// by reflection, coroutines on game time, scenes, and the serializer's defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool makingAsset;
        private static bool building;
        internal static double time;
        internal static double levelStart;
        internal static int cameraOrder;

        internal static bool IsLive(GameObject gameObject) { return !gameObject.isAsset && !building && !gameObject.destroyed; }

        /// <summary>Finds a method by name like Unity: private ones too, in base classes as well.</summary>
        internal static void Call(Component component, string name, object value = null)
        {
            if (!methods.TryGetValue((component.GetType(), name), out MethodInfo method))
            {
                for (Type type = component.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethods(AllInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(component.GetType(), name)] = method;
            }
            if (method == null) return;
            // The return value is dropped, so a Start or other message that returns IEnumerator
            // only builds its iterator and never runs here, unlike Unity, which starts such a
            // Start as a coroutine.
            try { method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Awake once, then OnEnable, when a component first finds itself active.</summary>
        internal static void Wake(Component component)
        {
            // A disabled behaviour gets no Awake here, unlike Unity, which calls Awake on disabled
            // scripts once their object is active.
            if (!(component is Behaviour behaviour) || !behaviour.enabled) return;
            if (component is Camera camera) camera.order = ++cameraOrder;
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Call(behaviour, "Awake");
            }
            if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnEnable");
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            if (!IsLive(gameObject)) return;
            foreach (Component component in gameObject.components.ToArray())
            {
                if (active) Wake(component);
                else if (component is Behaviour behaviour && behaviour.awake && behaviour.enabled) Call(behaviour, "OnDisable");
            }
            if (!active) coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void Destroy(GameObject gameObject)
        {
            // The object goes at once and neither OnDisable nor OnDestroy is called, whereas Unity
            // defers Destroy to the end of the frame and sends those messages.
            if (gameObject.destroyed) return;
            foreach (Transform child in gameObject.transform.children.ToArray()) Destroy(child.gameObject);
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
        }

        /// <summary>Serialized arrays, lists and strings start empty, never null, as Unity's serializer leaves them.</summary>
        internal static void InitSerializedFields(Component component)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AllInstance))
                {
                    if (field.GetValue(component) != null || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                    if (field.FieldType.IsArray) field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                    else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    else if (field.FieldType == typeof(string)) field.SetValue(component, string.Empty);
                }
            }
        }

        /// <summary>Copies a prefab and its children, points references inside it at the copies, then wakes them.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(AllInstance))
                    {
                        object value = field.GetValue(component);
                        if (value is Object obj && copies.TryGetValue(obj, out Object copy)) field.SetValue(component, copy);
                        else if (value is IList list && field.FieldType != typeof(string))
                        {
                            IList listCopy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                            for (int i = 0; i < listCopy.Count; i++)
                                if (listCopy[i] is Object item && copies.TryGetValue(item, out Object itemCopy)) listCopy[i] = itemCopy;
                            field.SetValue(component, listCopy);
                        }
                    }
                }
            }
            if (root.activeInHierarchy) Activate(root, true);
            return root;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, unlike Unity, which adds (Clone) to the root
            // copy's name.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene the host registered.</summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(gameObject);
            levelStart = time;
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject root in objects.Skip(first).Where(o => o.transform.parent == null).ToList())
                if (root.activeSelf) Activate(root, true);
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) { coroutines.Remove(coroutine); return; }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = time + (wait == null ? 1e-6 : wait.seconds);
        }

        /// <summary>Start once before the first Update, then Update, FixedUpdate, coroutines and scene loading.</summary>
        internal static void Frame(float deltaTime)
        {
            time += deltaTime;
            List<Behaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList<Behaviour>();
            Func<Behaviour, bool> runs = b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            foreach (Behaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                if (!runs(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (Behaviour behaviour in behaviours) if (runs(behaviour) && behaviour.started) Call(behaviour, "Update");
            // FixedUpdate runs exactly once per frame after Update here, unlike Unity, which runs
            // it on its own fixed step before Update, zero or more times a frame.
            foreach (Behaviour behaviour in behaviours) if (runs(behaviour) && behaviour.started) Call(behaviour, "FixedUpdate");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutines.Contains(coroutine) || time < coroutine.resumeAt) continue;
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else Step(coroutine);
            }
            foreach (AsyncOperation operation in loading.ToList())
            {
                // Progress rises by a fixed 0.25 each frame rather than with real loading work as
                // in Unity.
                operation.progress = Math.Min(0.9f, operation.progress + 0.25f);
                if (operation.progress < 0.9f || !operation.allowSceneActivation) continue;
                loading.Remove(operation);
                LoadScene(operation.sceneName);
                operation.progress = 1f;
            }
        }

        internal static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            coroutines.Clear();
            loading.Clear();
            scenes.Clear();
            time = levelStart = 0;
        }
    }
}
