// Stand-in for the Unity engine (not the real thing): the world, the player loop and the few calls a
// host makes (register a scene's content, run frames, press keys, clear the world).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Pending
        {
            public readonly MonoBehaviour Owner;
            public readonly string Method;
            public readonly float Due;
            public Pending(MonoBehaviour owner, string method, float due) { Owner = owner; Method = method; Due = due; }
        }

        sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Until;
            public int Frame;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Pending> Invokes = new List<Pending>();
        static readonly List<Routine> Routines = new List<Routine>();
        static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Object> ToDestroy = new List<Object>();
        static List<Component> _deferred;
        static string _sceneToLoad;
        internal static string ActiveScene = "";
        internal static int FrameCount;
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();

        /// <summary>GUI.Label texts drawn in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        /// <summary>Every clip an AudioSource was asked to play, in order.</summary>
        public static readonly List<AudioClip> Sounds = new List<AudioClip>();
        /// <summary>Exceptions that scripts threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers the code that makes a scene's objects, in place of Unity's scene file.</summary>
        public static void Register(string scene, Action content) { Scenes[scene] = content; }

        public static void Press(KeyCode key) { Held.Add(key); Down.Add(key); }
        public static void Release(KeyCode key) { Held.Remove(key); Up.Add(key); }

        /// <summary>Tells every active script that the application gained or lost focus.</summary>
        public static void Focus(bool hasFocus) { Broadcast("OnApplicationFocus", hasFocus); }

        /// <summary>Destroys every object and forgets all state but the registered scenes.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToList()) Remove(go);
            Objects.Clear(); Components.Clear(); Invokes.Clear(); Routines.Clear(); ToDestroy.Clear();
            Held.Clear(); Down.Clear(); Up.Clear(); Labels.Clear(); Sounds.Clear(); Errors.Clear();
            PlayerPrefs.DeleteAll();
            _sceneToLoad = null; _deferred = null; ActiveScene = ""; FrameCount = 0; QuitRequested = false;
            Time.time = 0; Time.timeScale = 1; AudioListener.pause = false;
            Physics2D.Contacts.Clear();
            // The generator is reseeded with a fixed value, so runs repeat exactly. Unity gives it
            // a different seed at each start.
            Random.InitState(0);
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        static void Frame()
        {
            FrameCount++;
            // Every frame lasts the same scaled fixedStep and runs FixedUpdate exactly once.
            // Unity's frame time varies, and it runs FixedUpdate zero or more times per frame to
            // keep a fixed physics rate.
            Time.deltaTime = Time.fixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            StartPending();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            StartPending();
            Broadcast("Update");
            RunInvokes();
            RunRoutines();
            Broadcast("LateUpdate");
            SpriteRenderer.CheckVisibility();
            Labels.Clear();
            Broadcast("OnGUI");
            Down.Clear(); Up.Clear();
            DestroyPending();
            if (_sceneToLoad != null) Load();
        }

        internal static void LoadScene(string name)
        {
            if (Scenes.ContainsKey(name)) _sceneToLoad = name;
            else Debug.Log($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
        }

        static void Load()
        {
            string name = _sceneToLoad;
            _sceneToLoad = null;
            foreach (var go in Objects.Where(g => g.transform.parent == null && !g._persistent).ToList()) Remove(go);
            ActiveScene = name;
            Defer(Scenes[name]);
            DestroyPending();
        }

        /// <summary>Runs code that makes objects; their Awake and OnEnable wait until it is done.</summary>
        internal static void Defer(Action make)
        {
            var outer = _deferred;
            _deferred = new List<Component>();
            var made = _deferred;
            try { make(); }
            finally { _deferred = outer; }
            foreach (var c in made) Created(c);
        }

        internal static void Created(Component c)
        {
            if (_deferred != null) _deferred.Add(c);
            else if (!c._destroyed && c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (!c._awoken)
            {
                c._awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c._destroyed && c.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b._live) return;
            b._live = true;
            Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b._live) return;
            b._live = false;
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (_deferred != null) return;
            bool active = go.activeInHierarchy;
            foreach (var c in go._components.ToList())
            {
                if (active)
                {
                    // A body made active again starts at rest.
                    if (c is Rigidbody2D body) body.velocity = Vector2.zero;
                    Activate(c);
                }
                else
                {
                    if (c is Behaviour b) Disable(b);
                    Routines.RemoveAll(r => r.Owner == c);
                }
            }
            foreach (var child in go.transform._children.ToList())
                if (child.gameObject._activeSelf) ActiveChanged(child.gameObject);
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj == null) return;
            if (!now) { if (!ToDestroy.Contains(obj)) ToDestroy.Add(obj); return; }
            if (obj is GameObject go) Remove(go);
            else if (obj is Component c)
            {
                if (c is Behaviour b) Disable(b);
                Forget(c);
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        static void DestroyPending()
        {
            while (ToDestroy.Count > 0)
            {
                var obj = ToDestroy[0];
                ToDestroy.RemoveAt(0);
                Destroy(obj, true);
            }
        }

        /// <summary>
        /// No script is sent OnDestroy, either here or when a single component is destroyed; only
        /// OnDisable reaches them. Unity calls OnDestroy on each awoken script of a destroyed
        /// object.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go._destroyed) return;
            if (go.activeInHierarchy)
                foreach (var c in go._components.OfType<Behaviour>().ToList()) Disable(c);
            foreach (var child in go.transform._children.ToList()) Remove(child.gameObject);
            go.transform.parent?._children.Remove(go.transform);
            foreach (var c in go._components) Forget(c);
            go._destroyed = true;
            Objects.Remove(go);
        }

        static void Forget(Component c)
        {
            c._destroyed = true;
            Components.Remove(c);
            Invokes.RemoveAll(p => p.Owner == c);
            Routines.RemoveAll(r => r.Owner == c);
        }

        static void StartPending()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                if (Components[i] is MonoBehaviour mb && !mb._started && mb._awoken && mb.isActiveAndEnabled)
                {
                    mb._started = true;
                    Send(mb, "Start");
                }
            }
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var c in Components.ToList())
                if (c is MonoBehaviour mb && !mb._destroyed && mb._started && mb.isActiveAndEnabled) Send(mb, message, args);
        }

        /// <summary>Sends a message to every script on the object, as collisions and visibility do.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var c in go._components.OfType<MonoBehaviour>().ToList())
                if (!c._destroyed && go.activeInHierarchy) Send(c, message, arg);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return Methods[(type, name)] = found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            var method = Find(c.GetType(), message);
            if (method == null) return;
            try { method.Invoke(c, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.Log("Exception: " + e);
        }

        static void RunInvokes()
        {
            var due = Invokes.Where(p => p.Due <= Time.time).OrderBy(p => p.Due).ToList();
            foreach (var p in due)
            {
                if (!Invokes.Remove(p)) continue;
                var method = Find(p.Owner.GetType(), p.Method);
                if (method == null) Debug.Log($"Trying to Invoke method: {p.Owner.GetType().Name}.{p.Method} couldn't be called.");
                else Send(p.Owner, p.Method);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            if (Step(routine)) Routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.Body.MoveNext()) return false;
            }
            catch (Exception e) { Fail(e); return false; }
            // Only WaitForSeconds is told apart. Any other yielded value, such as null,
            // WaitForFixedUpdate or another coroutine, resumes on the next frame. Unity waits for
            // a yielded coroutine to finish and resumes WaitForFixedUpdate after physics.
            routine.Until = routine.Body.Current is WaitForSeconds wait ? Time.time + wait._seconds : -1;
            routine.Frame = FrameCount;
            return true;
        }

        static void RunRoutines()
        {
            foreach (var routine in Routines.ToList())
            {
                bool ready = routine.Until >= 0 ? Time.time >= routine.Until : FrameCount > routine.Frame;
                if (ready && Routines.Contains(routine) && !Step(routine)) Routines.Remove(routine);
            }
        }
    }
}
