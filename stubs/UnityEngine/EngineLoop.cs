// Stand-in for the Unity engine's player loop (not Unity itself): the host calls Step once a frame;
// it runs the scripts' messages and coroutines as Unity orders them. Clear unloads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;

        /// <summary>The scripts whose coroutines still run, for a host to tell what is under way.</summary>
        public static IEnumerable<MonoBehaviour> busy => coroutines.Where(c => !c.done).Select(c => c.owner);

        /// <summary>Advances the time by deltaTime, then runs pending Starts, Updates and coroutines.</summary>
        public static void Step(float deltaTime)
        {
            // Unity clamps deltaTime to Time.maximumDeltaTime; here the host's value is taken as
            // it is, so a long pause gives one large step.
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Time.frameCount++;
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabledInScene).ToList();
            foreach (var script in scripts.Where(s => s.enabledInScene && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.enabledInScene && s.started))
                Call(script, "Update");
            foreach (var coroutine in coroutines.ToArray().Where(c => c.Ready()))
                coroutine.Advance();
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Destroys every object, so that a host can build the next scene.</summary>
        public static void Clear()
        {
            // Unlike Unity unloading a scene, no OnDisable or OnDestroy runs here; the objects are
            // only marked destroyed, so they compare equal to null.
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
        }

        /// <summary>Wakes and enables the scripts of an object that is now active in the hierarchy, disables the others.</summary>
        internal static void Refresh(GameObject target)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToArray())
            {
                if (target.activeInHierarchy && !script.enabledInScene)
                {
                    script.enabledInScene = true;
                    if (!script.awoken)
                    {
                        script.awoken = true;
                        Call(script, "Awake");
                    }
                    Call(script, "OnEnable");
                }
                else if (!target.activeInHierarchy && script.enabledInScene)
                {
                    script.enabledInScene = false;
                    Call(script, "OnDisable");
                    StopAllCoroutines(script);
                }
            }
            foreach (var child in target.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in coroutines.Where(c => c.owner == owner))
                coroutine.done = true;
        }

        /// <summary>The most derived method of that name, private or public, that takes these arguments.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var parameters = method.GetParameters();
                    if (method.Name == name && parameters.Length == args.Length
                        && parameters.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a) || p.ParameterType.IsPrimitive && a.GetType().IsPrimitive).All(fits => fits))
                        return method;
                }
            }
            return null;
        }

        /// <summary>An exception in a script is logged, and the frame goes on.</summary>
        internal static void Invoke(MonoBehaviour script, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(e);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour script, string message)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                method = messages[key] = FindMethod(key.Item1, message, new object[0]);
            if (method != null)
                Invoke(script, method, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly Func<bool> done;

        internal AsyncOperation(Func<bool> done) => this.done = done;

        public bool isDone => done();
    }

    /// <summary>Runs up to each yield, then waits in later frames for what it yielded.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object waitingOn;
        double resumeAt;
        int lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (done || Time.frameCount <= lastFrame)
                return false;
            switch (waitingOn)
            {
                case WaitForSeconds _: return EngineLoop.now >= resumeAt - 1e-6;
                case CustomYieldInstruction wait: return !wait.keepWaiting;
                case AsyncOperation operation: return operation.isDone;
                // A yielded Coroutine or any other instruction resumes on the next frame here,
                // whereas Unity waits for a yielded coroutine to finish.
                default: return true;
            }
        }

        internal void Advance()
        {
            lastFrame = Time.frameCount;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            if (done)
                return;
            waitingOn = routine.Current;
            if (waitingOn is WaitForSeconds wait)
                resumeAt = EngineLoop.now + wait.seconds;
        }
    }
}
