// Stand-in for Unity's player loop: the scene's objects, the frame, messages, coroutines, Invoke, Destroy and scene loading.
// The host (example/ or a test) registers the scenes' builders, loads one, runs frames and sends the application messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int frame;
            public double time;
            public bool done;
        }

        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject target, double time)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene;
        internal static string requestedScene;
        internal static int frame;
        internal static double Now => frame * 0.02;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        internal static bool Has(string scene)
        {
            return scenes.ContainsKey(scene);
        }

        // every scene object goes, the scene is built anew and woken; static fields stay
        public static void Load(string scene)
        {
            objects.ForEach(g => g.inScene = false);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics.touching.Clear();
            activeScene = scene;
            scenes[scene]();
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList())
                Wake(root);
        }

        // takes a hierarchy out of the scene: never updated, found or collided; Instantiate puts copies in
        public static void Prefab(GameObject prefab)
        {
            TakeOut(prefab);
        }

        static void TakeOut(GameObject root)
        {
            foreach (GameObject g in root.Tree(false))
            {
                g.inScene = false;
                objects.Remove(g);
            }
        }

        /// <summary>
        /// Each frame runs FixedUpdate and one physics step exactly once. In Unity, fixed steps run
        /// zero or more times per frame, depending on elapsed time. Here game time is the frame
        /// count times 0.02 s, whatever real time passes, and coroutines, Invoke calls and Destroy
        /// fall due by that count.
        /// </summary>
        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                waiting.ForEach(Begin);
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Routine routine in routines.ToList())
                if (routine.done || !Alive(routine.owner.gameObject))
                    routine.done = true;
                else if (frame >= routine.frame && Now >= routine.time - 1e-6)
                    Resume(routine);
            routines.RemoveAll(r => r.done);
            foreach (var call in invokes.Where(i => Now >= i.time - 1e-6).ToList())
            {
                invokes.Remove(call);
                if (Alive(call.owner.gameObject))
                    Call(call.owner, call.method);
            }
            GUI.Labels.Clear();
            Each("OnGUI");
            foreach (var destroy in destroys.Where(d => Now >= d.time - 1e-6).ToList())
            {
                destroys.Remove(destroy);
                destroy.target.transform.Attach(null);
                TakeOut(destroy.target);
            }
            if (requestedScene != null)
            {
                string scene = requestedScene;
                requestedScene = null;
                Load(scene);
            }
            Input.EndFrame();
        }

        // OnApplicationFocus, OnApplicationPause, OnApplicationQuit to every behaviour
        public static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, message, args);
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<T> Live<T>()
        {
            return Scene().SelectMany(g => g.components.OfType<T>());
        }

        static bool Alive(GameObject g)
        {
            return g.inScene && g.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        static void Begin(MonoBehaviour behaviour)
        {
            Awaken(behaviour);
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (Alive(behaviour.gameObject) && behaviour.enabled)
                {
                    Begin(behaviour);
                    Call(behaviour, message);
                }
        }

        // Awake for the active behaviours of a hierarchy that is in the scene, once each
        internal static void Wake(GameObject root)
        {
            if (!Alive(root))
                return;
            foreach (MonoBehaviour behaviour in root.Tree(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Awaken(behaviour);
        }

        internal static void Message(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, arg);
        }

        // messages are found by name, public or private; an error is logged and the frame goes on, as in Unity
        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, Any);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var routine = new Routine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Resume(routine);
        }

        // runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits game time
        static void Resume(Routine routine)
        {
            try
            {
                routine.done = !routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                routine.done = true;
            }
            routine.frame = frame + 1;
            // Any yielded value other than WaitForSeconds waits exactly one frame in this stub. In
            // Unity, yielding another coroutine waits until that coroutine finishes.
            routine.time = routine.body.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
        }
    }
}
