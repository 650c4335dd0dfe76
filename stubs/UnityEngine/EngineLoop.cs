// Stand-in for the Unity engine's player loop (not a Unity API: the host drives it). It holds the
// scene's objects and, frame by frame, sends the scripts their messages in Unity's order (Awake,
// OnEnable and Start once, FixedUpdate in fixed steps, Update, LateUpdate), runs the due invokes,
// coroutines and delayed destroys, steps Physics2D and loads the scene that SceneManager asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float time;
            internal readonly float repeat;

            internal Invocation(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
                this.repeat = repeat;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float time, int frame)> routines =
            new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        static bool loading;
        static float fixedTime;
        static int frame;

        /// <summary>The scene's objects, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> scene => objects;

        /// <summary>Takes a built object out of the scene: it gets no messages and no search finds it.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
        }

        /// <summary>Runs one frame of the given length, in seconds of real time.</summary>
        public static void Frame(float seconds)
        {
            if (sceneToLoad != null) Load();
            foreach (var root in objects.Where(g => g.transform.parent == null).ToArray()) Refresh(root);
            SendAll("Start");
            fixedTime += seconds * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            frame++;
            SendAll("Update");
            RunInvokes();
            RunRoutines();
            SendAll("LateUpdate");
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(due);
                DestroyNow(due.target);
            }
        }

        static void Load()
        {
            foreach (var g in objects.ToArray()) DestroyNow(g);
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Physics2D.Clear();
            var name = sceneToLoad;
            sceneToLoad = null;
            SceneManagement.SceneManager.activeScene = name;
            loading = true;
            SceneManagement.SceneManager.builder(name);
            loading = false;
        }

        static void DestroyNow(Object target)
        {
            if (target is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                objects.Remove(g);
                foreach (var component in g.components) component.destroyed = true;
            }
            target.destroyed = true;
        }

        /// <summary>Awake and OnEnable for the components that have just become active and enabled.</summary>
        internal static void Refresh(GameObject root)
        {
            if (loading || !objects.Contains(root)) return;
            foreach (var component in root.GetComponents<MonoBehaviour>())
            {
                var enabledNow = root.activeInHierarchy && component.enabled;
                if (enabledNow && !component.enabledBefore)
                {
                    if (!component.awoken)
                    {
                        component.awoken = true;
                        Call(component, "Awake");
                    }
                    component.enabledBefore = true;
                    Call(component, "OnEnable");
                }
                component.enabledBefore = enabledNow;
            }
            foreach (var child in root.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void SendAll(string message)
        {
            foreach (var g in objects.ToArray())
            {
                foreach (var component in g.GetComponents<MonoBehaviour>())
                {
                    Send(component, message);
                }
            }
        }

        /// <summary>
        /// Sends a message to an active and enabled script, as Unity does: by name, private methods
        /// too, and after the script's Start.
        /// </summary>
        public static void Send(MonoBehaviour component, string message, object argument = null)
        {
            if (component.destroyed || !component.gameObject.activeInHierarchy || !component.enabled) return;
            if (!component.started)
            {
                component.started = true;
                Call(component, "Start");
            }
            if (message != "Start") Call(component, message, argument);
        }

        static void Call(Component component, string message, object argument = null)
        {
            var type = component.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        // Invokes go on while their object is inactive; only a destroyed owner drops them.
        static void RunInvokes()
        {
            foreach (var invocation in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                if (!invokes.Contains(invocation)) continue;
                if (invocation.repeat < 0 || invocation.owner.destroyed)
                    invokes.Remove(invocation);
                else
                    invocation.time += invocation.repeat;
                if (!invocation.owner.destroyed) Call(invocation.owner, invocation.method);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frame));
        }

        // A coroutine stops when its object is deactivated or destroyed.
        static void RunRoutines()
        {
            foreach (var due in routines.Where(r => r.frame < frame && r.time <= Time.time).ToArray())
            {
                routines.Remove(due);
                if (!due.owner.destroyed && due.owner.gameObject.activeInHierarchy) Resume(due.owner, due.routine);
            }
        }
    }
}
