// Stand-in for the Unity engine (UnityEngine): the frame loop, time, input, screen and scenes.
// StandInHost is not an engine API: it is the host's side (the example, the tests) that the
// engine itself would play: it steps frames, resets the world, feeds input and registers the
// builders of the scenes (the scene files' part).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandInHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, (string name, Action build)> builders = new Dictionary<int, (string, Action)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<(int index, bool single)> pendingLoads = new List<(int, bool)>();
        static SceneData buildingScene;
        static bool makingAsset;
        static float fixedTime;
        internal static bool Building => buildingScene != null || makingAsset;
        internal static bool InFixedStep;

        /// <summary>Exceptions thrown by the scripts, logged as the engine logs them.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;
        public static string PersistentDataPath = System.IO.Path.GetTempPath();
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static int ScreenWidth = 1920, ScreenHeight = 1080;

        /// <summary>The touches of the next frame; cleared after it.</summary>
        public static readonly List<Touch> Touches = new List<Touch>();
        internal static Vector2 lastTouchPosition;

        /// <summary>Leaves an empty world: no objects, one empty scene, time and input at rest.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            builders.Clear();
            destroys.Clear();
            operations.Clear();
            pendingLoads.Clear();
            buildingScene = null;
            Errors.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            (ScreenWidth, ScreenHeight) = (1920, 1080);
            Touches.Clear();
            lastTouchPosition = Vector2.zero;
            Time.Reset();
            fixedTime = 0;
            Physics2D.Reset();
            SceneManager.Reset(new SceneData(-1, "Untitled"));
        }

        /// <summary>Registers a scene of the build: its name and the builder that makes its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action build) => builders[buildIndex] = (name, build);

        /// <summary>A prefab (an asset, in no scene): only its Instantiate copies live and run.</summary>
        public static GameObject Prefab(string name, Action<GameObject> setup = null)
        {
            makingAsset = true;
            try
            {
                var prefab = new GameObject(name);
                setup?.Invoke(prefab);
                return prefab;
            }
            finally { makingAsset = false; }
        }

        /// <summary>Runs frames of 1/60 s for the given time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-6f; t += 1 / 60f) Step();
        }

        /// <summary>One frame: FixedUpdate for each fixed step, Update, coroutines, Invoke timers,
        /// LateUpdate, then pending destroys and scene loads.</summary>
        public static void Step(float seconds = 1 / 60f)
        {
            Time.BeginFrame(seconds);
            StartPass();
            fixedTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                InFixedStep = true;
                Broadcast("FixedUpdate");
                foreach (var c in Running().SelectMany(m => m.coroutines.ToList()).Where(c => c.Ready(true)).ToList()) c.Advance();
                InFixedStep = false;
            }
            StartPass();
            Broadcast("Update");
            foreach (var c in Running().SelectMany(m => m.coroutines.ToList()).ToList()) if (c.Ready(false)) c.Advance();
            foreach (var m in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (var inv in m.invokes.Where(i => i.at <= Time.time).ToList())
                    if (m.invokes.Remove(inv) && !m.destroyed) m.Call(inv.method);
            Broadcast("LateUpdate");
            EndFrame();
        }

        static List<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(m => m.awoken && !m.destroyed).ToList();

        static void Broadcast(string message)
        {
            foreach (var m in Running())
                if (m.enabled && m.started && !m.destroyed && m.gameObject.activeInHierarchy) m.Call(message);
        }

        static void StartPass()
        {
            foreach (var m in Running())
                if (!m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    if (m.Call("Start") is System.Collections.IEnumerator routine) m.StartCoroutine(routine);
                }
        }

        static void EndFrame()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) g.DestroyNow();
                else if (d.obj is Component c && !c.destroyed) c.DestroyComponent(c.gameObject.activeInHierarchy);
            }
            foreach (var op in operations.Where(o => o.requestFrame < Time.frameCount).ToList())
            {
                operations.Remove(op);
                op.work();
                op.isDone = true;
            }
            // A load asked for while a scene is being loaded (from an Awake) comes in this frame too.
            while (pendingLoads.Count > 0)
            {
                var (index, single) = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                Load(index, single);
            }
            if (Touches.Count > 0) lastTouchPosition = Touches[0].position;
            Touches.Clear();
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            if (!destroys.Any(d => ReferenceEquals(d.obj, obj))) destroys.Add((obj, at));
        }

        internal static void RequestLoad(int index, bool single)
        {
            if (single) pendingLoads.Clear();
            pendingLoads.Add((index, single));
        }

        internal static AsyncOperation Later(Action work)
        {
            var op = new AsyncOperation { requestFrame = Time.frameCount, work = work };
            operations.Add(op);
            return op;
        }

        internal static int IndexOf(string sceneName) =>
            builders.Where(b => b.Value.name == sceneName).Select(b => b.Key).DefaultIfEmpty(-1).First();

        // The scene file's part: the builder makes the objects and sets their fields, then each
        // object gets Awake and OnEnable, in the order they were made.
        internal static SceneData Load(int index, bool single)
        {
            if (single)
                foreach (var g in objects.Where(g => g.transform.parent == null && g.scene != SceneManager.DontDestroyScene).ToList())
                    g.DestroyNow();
            builders.TryGetValue(index, out var entry);
            var scene = new SceneData(index, entry.name ?? "Scene " + index);
            SceneManager.Added(scene, single);
            int first = objects.Count;
            buildingScene = scene;
            try { entry.build?.Invoke(); }
            catch (Exception e) { LogException(e, null, "building scene " + index); }
            finally { buildingScene = null; }
            foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToList()) g.RunActivation();
            return scene;
        }

        internal static void Unload(SceneData scene)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && g.scene == scene).ToList()) g.DestroyNow();
        }

        internal static SceneData SceneForNewObjects() => buildingScene ?? SceneManager.ActiveData;
        internal static void Register(GameObject g)
        {
            if (!makingAsset) objects.Add(g);
        }
        internal static void Unregister(GameObject g) => objects.Remove(g);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void LogException(Exception e, Object context, string where)
        {
            var text = $"{e.GetType().Name} in {context?.GetType().Name}.{where}: {e.Message}";
            Errors.Add(text + "\n" + e.StackTrace);
            Console.WriteLine(text);
        }
    }

    public static class Time
    {
        static float scaledDelta;
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => StandInHost.InFixedStep ? fixedDeltaTime : scaledDelta;
        public static float time { get; private set; }
        /// <summary>
        /// This advances only by each step's given length, unlike Unity, which reads the real
        /// clock, so here it runs exactly as fast as the host steps frames.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float seconds)
        {
            frameCount++;
            realtimeSinceStartup += seconds;
            scaledDelta = seconds * timeScale;
            time += scaledDelta;
        }

        internal static void Reset()
        {
            timeScale = 1;
            fixedDeltaTime = 0.02f;
            scaledDelta = time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    /// <summary>
    /// Only two phases exist here; Unity's TouchPhase also has Moved, Stationary and Canceled.
    /// </summary>
    public enum TouchPhase { Began, Ended }

    /// <summary>
    /// Only position and phase exist here; Unity's Touch also carries fingerId, deltaPosition,
    /// tapCount and more.
    /// </summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Space is the one key code here; Unity's KeyCode lists every key and button.
    /// </summary>
    public enum KeyCode { Space }

    // A phone has no mouse: as the engine does there by default, the touches also answer as mouse
    // button 0 (a touch that begins presses it, a held one holds it, the last one to end releases
    // it) and the pointer is where the first touch is, or was last. Nor has it a keyboard: no key
    // is ever pressed.
    public static class Input
    {
        public static int touchCount => StandInHost.Touches.Count;
        public static Touch GetTouch(int index) => StandInHost.Touches[index];
        public static Vector3 mousePosition => touchCount > 0 ? GetTouch(0).position : StandInHost.lastTouchPosition;
        public static bool GetMouseButton(int button) => button == 0 && StandInHost.Touches.Any(t => t.phase != TouchPhase.Ended);
        public static bool GetMouseButtonDown(int button) => button == 0 && StandInHost.Touches.Any(t => t.phase == TouchPhase.Began);
        public static bool GetMouseButtonUp(int button) =>
            button == 0 && !GetMouseButton(0) && StandInHost.Touches.Any(t => t.phase == TouchPhase.Ended);
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool anyKey => GetMouseButton(0);
        public static bool anyKeyDown => GetMouseButtonDown(0);
    }

    public static class Screen
    {
        public static int width => StandInHost.ScreenWidth;
        public static int height => StandInHost.ScreenHeight;
        /// <summary>
        /// The fullscreen argument is ignored here and the new size holds at once; Unity applies a
        /// resolution change only when the current frame is finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) => (StandInHost.ScreenWidth, StandInHost.ScreenHeight) = (width, height);
    }
}

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal readonly int buildIndex;
        internal readonly string name;
        internal bool loaded = true;
        internal SceneData(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
    }

    /// <summary>
    /// Only Additive exists here; Unity's LoadSceneMode also has Single.
    /// </summary>
    public enum LoadSceneMode { Additive }

    public struct Scene
    {
        internal SceneData data;
        public int buildIndex => data?.buildIndex ?? -1;
        public string name => data?.name;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData DontDestroyScene = new SceneData(-1, "DontDestroyOnLoad");
        internal static SceneData ActiveData { get; private set; }

        internal static void Reset(SceneData first)
        {
            loaded.Clear();
            loaded.Add(first);
            ActiveData = first;
        }

        internal static void Added(SceneData scene, bool single)
        {
            if (single)
            {
                foreach (var s in loaded) s.loaded = false;
                loaded.Clear();
                ActiveData = scene;
            }
            loaded.Add(scene);
        }

        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => new Scene { data = ActiveData };
        public static Scene GetSceneAt(int index) => new Scene { data = loaded[index] };
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { data = loaded.FirstOrDefault(s => s.buildIndex == buildIndex) };

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.data == null || !scene.data.loaded) throw new ArgumentException("SceneManager.SetActiveScene failed; the scene is not loaded");
            ActiveData = scene.data;
            return true;
        }

        /// <summary>
        /// An index with no registered builder still loads here: it replaces the loaded scenes with
        /// an empty scene named "Scene " plus the index. Unity logs an error for such an index and
        /// loads nothing.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => StandInHost.RequestLoad(sceneBuildIndex, true);
        /// <summary>
        /// A name that no registered scene has becomes index -1 and loads the same way, as an empty
        /// "Scene -1"; Unity logs an error that the scene is not in the build and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => StandInHost.RequestLoad(StandInHost.IndexOf(sceneName), true);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => StandInHost.RequestLoad(sceneBuildIndex, mode != LoadSceneMode.Additive);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) =>
            StandInHost.Later(() => StandInHost.Load(sceneBuildIndex, mode != LoadSceneMode.Additive));

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => StandInHost.Later(() =>
        {
            var scene = loaded.FirstOrDefault(s => s.buildIndex == sceneBuildIndex);
            if (scene == null) return;
            StandInHost.Unload(scene);
            scene.loaded = false;
            loaded.Remove(scene);
            if (ActiveData == scene) ActiveData = loaded.FirstOrDefault();
        });

        /// <summary>
        /// A child object is detached from its parent here; Unity moves only root objects and
        /// rejects others.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            go.transform.parent = null;
            go.ownScene = scene.data;
        }
    }
}
