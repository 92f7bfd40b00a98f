// Stand-in for Unity's engine (not rebuilt here): the player loop that the host (the example, a
// test) drives one frame at a time, with Time, Input, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: what Unity's player does between the scripts' messages.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool s_building;
        private static int s_frame;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>One frame of the given length: Start, FixedUpdate and physics steps, Update, coroutines, LateUpdate, then destruction.</summary>
        public static void Frame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Input.NextFrame();
            s_frame++;
            Time.Advance(deltaTime);
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.m_started))
                if (Runs(behaviour))
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start");
                }
            // Every fixed step that fits into the frame runs, with no cap. Unity limits this
            // catch-up with Time.maximumDeltaTime, so one long frame here can run far more
            // FixedUpdate and physics steps than Unity would.
            while (Time.StepFixed())
            {
                SendToAll("FixedUpdate");
                Physics.Step();
            }
            Time.EndFixed();
            SendToAll("Update");
            foreach (Coroutine coroutine in s_coroutines.ToArray())
                if (s_coroutines.Contains(coroutine) && coroutine.m_startFrame < s_frame && Time.time >= coroutine.m_resumeTime)
                    Resume(coroutine);
            SendToAll("LateUpdate");
            while (s_toDestroy.Count > 0)
            {
                Object[] batch = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (Object obj in batch)
                    DestroyNow(obj);
            }
        }

        internal static void LoadScene(Action build)
        {
            foreach (GameObject obj in s_objects.Where(o => o.transform.parent == null).ToArray())
                DestroyNow(obj);
            s_toDestroy.Clear();
            s_coroutines.Clear();
            Time.s_levelLoadTime = Time.s_time;
            s_building = true;
            try
            {
                build();
            }
            finally
            {
                s_building = false;
            }
            foreach (GameObject obj in s_objects.ToArray())
                foreach (Component component in obj.m_components.ToArray())
                    Awake(component);
        }

        internal static Component[] LiveComponents() =>
            s_objects.Where(o => o.IsLive && o.activeInHierarchy).SelectMany(o => o.m_components).ToArray();

        private static MonoBehaviour[] Behaviours() => LiveComponents().OfType<MonoBehaviour>().Where(b => b.m_awoken).ToArray();

        private static bool Runs(MonoBehaviour behaviour) =>
            !behaviour.m_destroyed && behaviour.enabled && behaviour.gameObject.IsLive && behaviour.gameObject.activeInHierarchy;

        internal static void Awake(Component component)
        {
            GameObject obj = component.gameObject;
            if (component is MonoBehaviour && !component.m_awoken && !s_building && obj.IsLive && obj.activeInHierarchy)
            {
                component.m_awoken = true;
                Send(component, "Awake");
            }
        }

        internal static void AwakeTree(GameObject obj)
        {
            foreach (MonoBehaviour behaviour in obj.GetComponentsInChildren<MonoBehaviour>())
                Awake(behaviour);
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.m_started && Runs(behaviour))
                    Send(behaviour, message);
        }

        /// <summary>Sends a message with its argument to every script of the object, as physics does.</summary>
        internal static void SendToObject(GameObject obj, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour>())
                Send(behaviour, message, argument);
        }

        private static void Send(Component target, string message, object argument = null)
        {
            MethodInfo method = FindMessage(target.GetType(), message);
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            // An exception thrown by a script leaves Frame at once and skips the rest of that
            // frame. Unity logs the exception and goes on with the other scripts.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        /// <summary>The script's method of that name, private ones and those of its base classes too.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (!s_messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                              .FirstOrDefault(m => m.Name == name);
                s_messages[(type, name)] = method;
            }
            return method;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { m_owner = owner, m_routine = routine, m_startFrame = s_frame };
            s_coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine coroutine)
        {
            if (!coroutine.m_routine.MoveNext())
                s_coroutines.Remove(coroutine);
            else
                coroutine.m_resumeTime = coroutine.m_routine.Current is WaitForSeconds wait ? Time.time + wait.m_seconds : 0f;
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.m_children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component component in gameObject.m_components.ToArray())
                    DestroyNow(component);
                gameObject.transform.SetParent(null, false);
                s_objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                if (component.m_awoken)
                    Send(component, "OnDestroy");
                component.gameObject.m_components.Remove(component);
                s_coroutines.RemoveAll(c => c.m_owner == component);
            }
            obj.m_destroyed = true;
        }
    }

    public static class Time
    {
        internal static double s_time, s_fixedTime, s_levelLoadTime;
        private static float s_deltaTime;
        private static bool s_inFixedStep;

        public static float fixedDeltaTime = 0.02f;

        public static float time => (float)(s_inFixedStep ? s_fixedTime : s_time);
        public static float deltaTime => s_inFixedStep ? fixedDeltaTime : s_deltaTime;
        public static float timeSinceLevelLoad => (float)(s_time - s_levelLoadTime);

        internal static void Advance(float delta)
        {
            s_deltaTime = delta;
            s_time += delta;
        }

        /// <summary>Moves the fixed clock one step if it is behind the frame's clock.</summary>
        internal static bool StepFixed()
        {
            s_inFixedStep = s_fixedTime + fixedDeltaTime <= s_time + 1e-6;
            if (s_inFixedStep)
                s_fixedTime += fixedDeltaTime;
            return s_inFixedStep;
        }

        internal static void EndFixed() => s_inFixedStep = false;
    }

    public static class Input
    {
        private static HashSet<string> s_pressed = new HashSet<string>(), s_down = new HashSet<string>();

        /// <summary>Stand-in only: the host presses a key, or a button by its name such as "Fire1", for the next frame.</summary>
        public static void Press(string keyOrButton) => s_pressed.Add(keyOrButton);
        public static void Press(KeyCode key) => Press(key.ToString());

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key.ToString());
        /// <summary>
        /// A button name that was never pressed just gives false here. Unity throws when the name
        /// is not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => s_down.Contains(buttonName);

        internal static void NextFrame()
        {
            s_down = s_pressed;
            s_pressed = new HashSet<string>();
        }
    }

    public enum KeyCode
    {
        Backspace = 8, Escape = 27,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
