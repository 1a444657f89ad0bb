// Stand-in for the Unity engine (UnityEngine): physics, rendering, animation, audio, resources and
// the application. Not the engine: nothing is simulated or drawn; each component keeps the values
// that the scripts set, and the queries answer from those values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public float drag;
        public Vector2 position => transform.position;
        /// <summary>
        /// The body moves at once here, while in the engine MovePosition moves it during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
        // A body of mass 1: a force held for one physics step changes the velocity by force * step.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        /// <summary>
        /// Only the collider's own object and its direct parent are searched, while the engine
        /// finds a Rigidbody2D on any ancestor.
        /// </summary>
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>() ?? transform.parent?.GetComponent<Rigidbody2D>();
        internal abstract Vector2 Extents { get; }
        /// <summary>
        /// The box is centred on the transform and ignores its scale, its rotation and any collider
        /// offset, all of which the engine applies.
        /// </summary>
        internal Vector2 Center => transform.position;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents => size / 2;
    }

    // A circle and a capsule keep the engine's default size: radius 0.5, and 0.5 by 1.
    public class CircleCollider2D : Collider2D
    {
        internal override Vector2 Extents => new Vector2(0.5f, 0.5f);
    }

    public class CapsuleCollider2D : Collider2D
    {
        internal override Vector2 Extents => new Vector2(0.25f, 0.5f);
    }

    public class EdgeCollider2D : Collider2D
    {
        internal override Vector2 Extents => Vector2.zero;
    }

    public class Joint2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider?.transform;
    }

    // Queries answer from the enabled colliders of the active objects, each taken as a box around
    // its position (its size, or its radius for a circle); nothing moves by itself.
    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        public static Vector2 gravity = new Vector2(0, -9.81f);

        internal static void Reset()
        {
            ignored.Clear();
            gravity = new Vector2(0, -9.81f);
        }

        static IEnumerable<Collider2D> Colliders(int layerMask) =>
            StandInHost.LiveObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c =>
            {
                var e = c.Extents; var d = point - c.Center;
                var nearest = new Vector2(Mathf.Clamp(d.x, -e.x, e.x), Mathf.Clamp(d.y, -e.y, e.y));
                return (d - nearest).magnitude <= radius;
            });

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            float nearest = float.MaxValue;
            var dir = direction.normalized;
            foreach (var c in Colliders(layerMask))
            {
                Vector2 lo = c.Center - c.Extents, hi = c.Center + c.Extents;
                float tMin = 0, tMax = distance;
                if (!Slab(origin.x, dir.x, lo.x, hi.x, ref tMin, ref tMax) || !Slab(origin.y, dir.y, lo.y, hi.y, ref tMin, ref tMax)) continue;
                if (tMin >= nearest) continue;
                nearest = tMin;
                best = new RaycastHit2D { collider = c, point = origin + dir * tMin };
            }
            return best;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2)); else ignored.Remove((collider1, collider2));
        }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    // No 3D colliders exist in these scenes, so a 3D ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string playedState;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        /// <summary>
        /// Only the state name is recorded: layer and normalizedTime are ignored and nothing
        /// animates, while the engine jumps to that time in the state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => playedState = stateName;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }
        /// <summary>Every clip this source started, in order (the stand-in's record).</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// The engine's renderer.material gives a copy of the shared material; this stub gives a
        /// new blank one, so no colour or offset from the scene carries over.
        /// </summary>
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < points.Length; i++) points[i] = positions[i];
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    // Reads the blank placeholders under Resources/ next to the build: a .controller file is an
    // animator controller, any other file a sprite; a folder is a sprite sheet, its files in name order.
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static Object Asset(string file) => Path.GetExtension(file) == ".controller"
            ? new RuntimeAnimatorController { name = Path.GetFileNameWithoutExtension(file) }
            : new Sprite(Path.GetFileNameWithoutExtension(file));

        public static Object Load(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            return file == null ? null : Asset(file);
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object[] LoadAll(string path)
        {
            var full = Path.Combine(Root, path);
            if (!Directory.Exists(full)) return Load(path) is Object one ? new[] { one } : new Object[0];
            return Directory.GetFiles(full).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).Select(Asset).ToArray();
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static string persistentDataPath => StandInHost.PersistentDataPath;
        public static RuntimePlatform platform => StandInHost.Platform;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Nothing opens here, because the address is only recorded, while the engine hands it to
        /// the system browser or app.
        /// </summary>
        public static void OpenURL(string url) => StandInHost.OpenedUrls.Add(url);
        /// <summary>
        /// The program keeps running after this call, because only the request is recorded, while
        /// the engine closes the player.
        /// </summary>
        public static void Quit() => StandInHost.QuitRequested = true;
    }

    public static class Debug
    {
        public static bool Quiet;
        public static void Log(object message)
        {
            if (!Quiet) Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Both draw nothing here, while the engine draws them in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    // Forwards to the active social platform (set by the platform's Activate); with none active,
    // every report answers false.
    public static class Social
    {
        /// <summary>
        /// Active starts as null in this stub, so reports answer false until a platform is
        /// activated, while in the engine Social.Active has a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active?.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active == null) callback?.Invoke(false); else Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active == null) callback?.Invoke(false); else Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI() => Active?.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active?.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
