// Stand-in for the host program (what Unity's player and scene files do), not part of Unity's API:
// registers and loads scenes, makes prefabs, fills serialized fields, runs frames, presses the
// pointer and taps UI buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        /// <summary>The addresses that Application.OpenURL was given.</summary>
        public static IReadOnlyList<string> OpenedURLs { get { return Application.openedURLs; } }

        public static string PersistentDataPath { set { Application.persistentDataPath = value; } }
        public static RuntimePlatform Platform { set { Application.platform = value; } }

        /// <summary>Registers what a scene file would hold: the build runs with no messages, then its objects wake.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        public static void LoadScene(string name) { Engine.LoadScene(name); }

        /// <summary>A prefab asset: never in the scene, runs no messages.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            Engine.makingAsset = true;
            try
            {
                var prefab = new GameObject(name);
                build(prefab);
                return prefab;
            }
            finally { Engine.makingAsset = false; }
        }

        /// <summary>Makes an asset that Resources.Load finds under path.</summary>
        public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }

        public static GameObject Make(string name, GameObject parent = null, bool active = true)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.parent = parent == null ? null : parent.transform;
            gameObject.SetActive(active);
            return gameObject;
        }

        /// <summary>Fills a serialized field by name as the scene file would; arrays and lists take any sequence.</summary>
        public static void Set(Component target, string field, object value)
        {
            FieldInfo info = null;
            for (Type type = target.GetType(); info == null; type = type.BaseType)
                info = type.GetField(field, Engine.AllInstance);
            if (value is IEnumerable items && !(value is string) && info.FieldType != value.GetType())
            {
                Type element = info.FieldType.IsArray ? info.FieldType.GetElementType() : info.FieldType.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (object item in items) list.Add(item);
                value = info.FieldType.IsArray ? list.GetType().GetMethod("ToArray").Invoke(list, null) : list;
            }
            info.SetValue(target, value);
        }

        public static void Frame(int count = 1)
        {
            Time.deltaTime = FrameTime;
            for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
        }

        public static void Run(float seconds) { Frame((int)Math.Ceiling(seconds / FrameTime)); }

        /// <summary>Presses the pointer at a screen point for one frame.</summary>
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
            Frame();
            Input.down = false;
        }

        public static void Release()
        {
            Input.up = true;
            Frame();
            Input.up = false;
        }

        /// <summary>Presses and releases on the named object, as seen from the active camera switched on last.</summary>
        public static void Tap(string name)
        {
            GameObject target = Engine.objects.First(o => o.name == name && o.activeInHierarchy);
            Camera camera = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.order).Last();
            Vector3 point = target.transform.position - camera.transform.position;
            Press(point.x, point.y);
            Release();
        }

        /// <summary>Clicks the named UI button as a tap would: only if it is active and interactable. Runs a frame.</summary>
        public static bool Click(string name)
        {
            Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.enabled && b.interactable);
            if (button != null) button.onClick.Invoke();
            Frame();
            return button != null;
        }

        /// <summary>A scene object by name, active or not.</summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

        /// <summary>Destroys everything, kept objects too, and forgets scenes, resources, input and what the stand-ins remembered.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Resources.assets.Clear();
            Application.openedURLs.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Input.down = Input.up = false;
            AdManager.IsHidden = false;
            SocialConnector.SocialConnector.shared.Clear();
        }
    }
}
