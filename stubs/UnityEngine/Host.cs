// Host part of the engine stand-in: what Unity's player does around the scripts. A run builds a
// scene, steps frames with the touches and keys of each frame, and sends animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
        internal sealed class Routine { public MonoBehaviour owner; public IEnumerator routine; public float until; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int levelToLoad = -1, frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>An empty scene on a screen of that size; the earlier objects end as on a level load, PlayerPrefs are kept, as on a device.</summary>
        public static void NewScene(int width = 1280, int height = 720)
        {
            foreach (var go in objects.Where(o => o.transform.parent is null).ToList()) Kill(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
            levelToLoad = -1; frame = 0;
            Screen.width = width; Screen.height = height;
            Time.time = 0; Time.deltaTime = 0;
            Input.touches = new Touch[0]; Input.keysUp.Clear();
            GUI.labels.Clear(); Application.openedURLs.Clear(); Application.screenshots.Clear(); AndroidJavaObject.calls.Clear();
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        /// <summary>An orthographic camera tagged MainCamera; 3.6 fits 720 pixels at 100 pixels a unit.</summary>
        public static Camera MainCamera(Vector3 position, float orthographicSize = 3.6f)
        {
            var go = new GameObject("Main Camera") { tag = "MainCamera" };
            go.transform.position = position;
            var camera = go.AddComponent<Camera>();
            camera.orthographicSize = orthographicSize;
            return camera;
        }

        /// <summary>Keeps the object out of the scene: it runs nothing until Instantiate copies it in.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>Loads the scene objects built so far: Awake and OnEnable, in the order they were made.</summary>
        public static void Load()
        {
            foreach (var go in objects.Where(o => !o.live && o.inScene && o.transform.parent is null).ToList())
            {
                SetLive(go);
                Wake(go);
            }
        }

        public static Touch Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition = default) =>
            new Touch { phase = phase, position = position, deltaPosition = deltaPosition, deltaTime = Time.deltaTime };

        /// <summary>A key released in the next frame.</summary>
        public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);

        /// <summary>An event of an animation clip, sent as Unity's animation sends it.</summary>
        public static void AnimationEvent(GameObject go, string function) => go.SendMessage(function);

        /// <summary>One frame: Start, Update, due Invokes and coroutines, OnGUI, then the end-of-frame destroys.</summary>
        public static void Step(float deltaTime = 0.02f, params Touch[] touches)
        {
            Load();
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.touches = touches;
            var behaviours = Running();
            foreach (var b in behaviours)
                if (!b.started && IsRunning(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && IsRunning(b)) Call(b, "Update");
            foreach (var i in invokes.ToList())
            {
                if (i.time > Time.time + 1e-4f || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.time += i.rate;
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (var r in coroutines.ToList())
            {
                // Disabling a script ends its coroutines here, whereas in Unity a coroutine stops
                // only when its object is deactivated or destroyed.
                if (!IsRunning(r.owner)) coroutines.Remove(r);
                else if (r.frame < frame && r.until <= Time.time + 1e-4f && !Advance(r)) coroutines.Remove(r);
            }
            GUI.BeginFrame();
            // OnGUI runs once a frame here, whereas Unity calls it several times a frame, once for
            // each GUI event such as Layout and Repaint.
            foreach (var b in Running()) if (b.started) Call(b, "OnGUI");
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Kill(o);
            }
            if (levelToLoad >= 0)
            {
                // A level load here only destroys the root objects that are not kept and then sets
                // loadedLevel; nothing of the level is built again, unlike Unity, which loads that
                // scene's objects.
                foreach (var go in objects.Where(o => o.inScene && !o.keep && o.transform.parent is null).ToList()) Kill(go);
                Application.loadedLevel = levelToLoad;
                levelToLoad = -1;
            }
            Input.touches = new Touch[0];
            Input.keysUp.Clear();
        }

        static List<MonoBehaviour> Running() =>
            objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(IsRunning).ToList();

        static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.go.live && b.go.inScene && b.go.activeInHierarchy && b.enabled;

        internal static bool Advance(Routine r)
        {
            if (!r.routine.MoveNext()) return false;
            r.frame = frame;
            // Only WaitForSeconds delays a routine here; any other yielded value, including a
            // nested coroutine, resumes it on the next frame, where Unity would wait for that
            // coroutine to finish.
            r.until = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return true;
        }

        static void SetLive(GameObject go)
        {
            go.live = true;
            foreach (var child in go.transform.children) SetLive(child.gameObject);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || go.destroyed) return;
            var children = go.transform.children.ToList();
            foreach (var c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (var child in children) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c is not MonoBehaviour m || m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabled && m.go.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && m.enabled) Call(m, "OnDisable");
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour m && m.awoken) { if (m.enabled && c.go.activeInHierarchy) Call(m, "OnDisable"); Call(m, "OnDestroy"); }
                c.go.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)o;
            if (go.live && go.activeInHierarchy) Sleep(go);
            foreach (var g in Subtree(go).ToList())
            {
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) if (m.awoken) Call(m, "OnDestroy");
                foreach (var comp in g.components) comp.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(t => Subtree(t.gameObject)));

        /// <summary>Calls a script's method by name, private ones too; an exception leaves the frame.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t is not null && method is null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method is null) return;
            // An exception here ends the whole Step, whereas Unity logs it and goes on with the
            // other scripts.
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>
        /// A copy of the whole hierarchy: each component with its serialized fields (public or
        /// SerializeField; all of the engine's own), references inside the hierarchy pointing at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c)
                    foreach (var f in Fields(c.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            copy.transform.localPosition = position ?? original.transform.position;
            if (position.HasValue) copy.transform.localRotation = rotation;
            SetLive(copy);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var list)) return list;
            var all = new List<FieldInfo>();
            for (var t = type; t != typeof(Object); t = t.BaseType)
                all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsNotSerialized && !f.IsInitOnly &&
                                (t.Namespace == "UnityEngine" || f.IsPublic || f.IsDefined(typeof(SerializeField)))));
            return fields[type] = all.ToArray();
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a when a.Rank == 1:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                default:
                    return value;
            }
        }
    }
}
