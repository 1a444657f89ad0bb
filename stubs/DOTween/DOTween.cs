// Stand-in for DOTween (DG.Tweening), outside code that no registry serves: a small working
// replacement of the members that Basics calls. Tweens move their values linearly, frame by frame,
// through the engine stand-in's loop (a hidden object's Update), and may loop back and forth.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public enum LogBehaviour { ErrorsOnly }
    public enum LoopType { Yoyo }
    public interface IDOTweenInit { }

    public class Tweener
    {
        internal bool relative;
        internal int loops = 1;
        internal bool yoyo;
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        Vector3 from, to;
        float elapsed = -1;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
        }

        // Returns false once the tween has ended.
        internal bool Advance(float seconds)
        {
            if (elapsed < 0)
            {
                from = getter();
                to = relative ? from + endValue : endValue;
                elapsed = 0;
            }
            elapsed += seconds;
            int loop = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
            bool ended = loops >= 0 && loop >= loops;
            float t = ended ? 1 : (elapsed - loop * duration) / duration;
            bool backwards = yoyo && (ended ? loops - 1 : loop) % 2 == 1;
            // Values move linearly here, while DOTween's default ease is OutQuad, so positions
            // between the start and the end differ from the library's.
            setter(Vector3.Lerp(from, to, backwards ? 1 - t : t));
            return !ended;
        }
    }

    public static class DOTween
    {
        static TweenRunner runner;
        static readonly List<Tweener> tweens = new List<Tweener>();

        public static IDOTweenInit Init(bool recycleTweens, bool safeMode, LogBehaviour logging)
        {
            EnsureRunner();
            // Init ignores all three arguments here and returns null, whereas DOTween returns an
            // object that allows further settings to be chained.
            return null;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            EnsureRunner();
            var t = new Tweener(getter, setter, endValue, duration);
            tweens.Add(t);
            return t;
        }

        static void EnsureRunner()
        {
            if (runner != null) return;
            tweens.Clear();
            var go = new GameObject("Tweens");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<TweenRunner>();
        }

        internal static void Update(float seconds) => tweens.RemoveAll(t => !t.Advance(seconds));
    }

    // Moves every running tween on, once a frame.
    sealed class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.position, x => target.position = x, endValue, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetRelative(this Tweener t)
        {
            t.relative = true;
            return t;
        }

        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
        {
            t.loops = loops;
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }
    }
}
