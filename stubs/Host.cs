// Stand-in for the Unity player loop: the host-side calls (not Unity API) that the example and the
// tests use to build scenes, feed input and run frames, and the frame itself: Start, FixedUpdate,
// the physics step, OnMouseDown, Update, coroutines, animators, LateUpdate, then queued Destroys and
// a pending scene load. Messages go by name to enabled behaviours of active objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        static string pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Frames run since the last Reset.
        static int Frame;
        /// <summary>Every line logged since the last Reset, as printed.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Where log lines are printed; null prints nothing.</summary>
        public static System.IO.TextWriter Out = Console.Out;

        /// <summary>The components of type T on active objects, in creation order.</summary>
        internal static List<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
        /// <summary>The enabled, not destroyed behaviours of type T on active objects, in creation order.</summary>
        internal static List<T> Enabled<T>() where T : Behaviour => Active<T>().Where(b => b.enabledSelf && !b.destroyed).ToList();

        internal static void Print(string line)
        {
            line = $"[frame {Frame}] {line}";
            Log.Add(line);
            Out?.WriteLine(line);
        }

        /// <summary>Active objects in creation order.</summary>
        public static List<GameObject> Objects => objects.Where(g => g.activeInHierarchy).ToList();
        public static List<Component> Components(GameObject g) => g.components.ToList();

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Destroys everything and clears input, time, log and the random seed.</summary>
        public static void Reset(int seed = 0)
        {
            Clear();
            Frame = 0;
            Log.Clear();
            Random.InitState(seed);
            Input.Clear();
            Physics2D.Clear();
            pendingScene = null;
        }

        static void Clear()
        {
            foreach (Behaviour b in Active<Behaviour>()) b.Disable();
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
        }

        /// <summary>Builds a registered scene now, then wakes its objects as a scene load does.</summary>
        public static void LoadScene(string name)
        {
            Clear();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject g in objects.Where(g => g.transform.parentT == null).ToList())
                if (g.activeInHierarchy) g.Activate();
        }

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Print($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) RunFrame();
        }

        static bool Alive(Behaviour b) => !b.destroyed && b.enabledSelf && b.gameObject.activeInHierarchy;

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in Enabled<MonoBehaviour>()) if (Alive(b)) Send(b, message);
        }

        static void RunFrame()
        {
            Frame++;
            foreach (MonoBehaviour b in Enabled<MonoBehaviour>())
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            Pass("FixedUpdate");
            Physics2D.Step();
            if (Input.GetMouseButtonDown(0)) MouseDown();
            Pass("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.startFrame < Frame) Guard(co.Advance);
            }
            foreach (Animator a in Active<Animator>())
                if (Alive(a)) Guard(a.Tick);
            Pass("LateUpdate");
            EndOfFrame();
            Input.NextFrame();
        }

        static void MouseDown()
        {
            Vector2 p = Input.mousePosition;
            Collider2D hit = Enabled<Collider2D>().Where(c => c.bounds.Contains(p)).OrderBy(c => c.id).LastOrDefault();
            if (hit != null) SendToObject(hit.gameObject, "OnMouseDown");
        }

        internal static bool PointerOverSprite()
        {
            Vector2 p = Input.mousePosition;
            return Enabled<SpriteRenderer>().Any(s => s.bounds.Contains(p));
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g)
                    {
                        if (g.activeInHierarchy) foreach (Behaviour b in g.Tree().SelectMany(x => x.components).OfType<Behaviour>().ToList()) b.Disable();
                        foreach (GameObject x in g.Tree().ToList())
                        {
                            x.destroyed = true;
                            foreach (Component c in x.components) c.destroyed = true;
                            objects.Remove(x);
                        }
                        g.transform.parentT?.children.Remove(g.transform);
                    }
                    else if (o is Component c)
                    {
                        if (c is Behaviour b && c.gameObject.activeInHierarchy) b.Disable();
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                    else o.destroyed = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { PrintException(e); }
        }

        static void PrintException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var frame = new System.Diagnostics.StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly != typeof(Host).Assembly) ?? new System.Diagnostics.StackTrace(e).GetFrame(0);
            var m = frame?.GetMethod();
            Print($"{e.GetType().Name}: {e.Message} (at {m?.DeclaringType?.Name}.{m?.Name})");
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the named message on one component, printing an exception as Unity's console would.</summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e) { PrintException(e); }
        }

        /// <summary>Sends a message to every enabled behaviour of an active object.</summary>
        public static void SendToObject(GameObject g, string name, object arg = null)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (Alive(b)) Send(b, name, arg);
        }

        internal class Coroutine
        {
            internal MonoBehaviour owner;
            // A coroutine first resumes in the frame after the one it started in.
            internal readonly int startFrame = Frame;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

            /// <summary>Runs to the next yield; a yielded IEnumerator runs through first.</summary>
            internal void Advance()
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (top.MoveNext())
                    {
                        if (top.Current is IEnumerator inner) { stack.Push(inner); continue; }
                        return;
                    }
                    stack.Pop();
                }
                coroutines.Remove(this);
            }
        }
    }
}
