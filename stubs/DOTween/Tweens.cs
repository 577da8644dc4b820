// Replacement of the DOTween library, written for this project from the games' calls (not
// DOTween's code): tweens that move, turn, scale and fade their targets frame by frame, driven by
// a component on a hidden GameObject of their own.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only five of DOTween's many eases. Eased below works OutQuad as its default case.
    /// </summary>
    public enum Ease { OutQuad, Linear, InQuad, InOutQuad, OutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// Two of DOTween's four rotate modes; WorldAxisAdd and LocalAxisAdd are absent.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    public class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>Progress for a time within one loop: 1 is the end value, past 1 for incremental loops.</summary>
        float Progress(int loop, float t)
        {
            switch (loopType)
            {
                case LoopType.Incremental: return loop + Eased(t);
                case LoopType.Yoyo: return loop % 2 == 0 ? Eased(t) : Eased(1 - t);
                default: return Eased(t);
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        /// <summary>Advances the tween; false once it is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed || !target) return false;
            elapsed += dt;
            float time = elapsed - delay;
            if (time < 0) return true;
            if (apply is null) apply = begin();
            int loop = duration > 0 ? (int)(time / duration) : int.MaxValue;
            if (loops < 0 || loop < loops)
            {
                apply(Progress(loop, (time - loop * duration) / duration));
                return true;
            }
            apply(Progress(Math.Max(loops, 1) - 1, 1f));
            killed = true;
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
            return false;
        }
    }

    public class Tweener : Tween { }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Object target, float duration, Func<Action<float>> begin)
        {
            if (!runner)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Object target)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (t.target == target && !t.killed)
                {
                    t.killed = true;
                    count++;
                }
            }
            return count;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, float duration, Func<Vector3> from, Func<Vector3, Vector3> to, Action<Vector3> set) =>
            TweenRunner.Add(t, duration, () =>
            {
                Vector3 a = from(), b = to(a);
                return p => set(Vector3.LerpUnclamped(a, b, p));
            });

        /// <summary>
        /// Every shortcut here ignores snapping, while DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Move(t, duration, () => t.position, a => endValue, v => t.position = v);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Move(t, duration, () => t.position, a => new Vector3(endValue, a.y, a.z), v => t.position = v);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Move(t, duration, () => t.position, a => new Vector3(a.x, endValue, a.z), v => t.position = v);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Move(t, duration, () => t.localPosition, a => endValue, v => t.localPosition = v);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Move(t, duration, () => t.localScale, a => endValue, v => t.localScale = v);

        /// <summary>Fast turns each axis the shortest way; FastBeyond360 goes the whole way to the given angles.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Move(t, duration, () => t.eulerAngles, a => mode == RotateMode.Fast
                ? a + new Vector3(Delta(a.x, endValue.x), Delta(a.y, endValue.y), Delta(a.z, endValue.z))
                : endValue, v => t.eulerAngles = v);

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DOBlendableRotateBy(this Transform t, Vector3 byValue, float duration) =>
            TweenRunner.Add(t, duration, () =>
            {
                float done = 0;
                return p =>
                {
                    t.rotation = Quaternion.Euler(byValue * (p - done)) * t.rotation;
                    done = p;
                };
            });

        /// <summary>Moves in a straight line while the given number of arcs of the given height lift it.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            TweenRunner.Add(t, duration, () =>
            {
                // DOTween's DOJump returns a Sequence. Here it is a single Tweener whose lift is
                // the absolute sine of the progress.
                Vector3 a = t.position;
                return p => t.position = Vector3.LerpUnclamped(a, endValue, p)
                    + Vector3.up * (jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * p)));
            });

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            TweenRunner.Add(r, duration, () =>
            {
                float a = r.color.a;
                return p =>
                {
                    Color c = r.color;
                    c.a = a + (endValue - a) * p;
                    r.color = c;
                };
            });

        /// <summary>
        /// Takes only a Transform and has no complete flag, while DOTween's DOKill works on any
        /// Component and can complete the tweens it kills.
        /// </summary>
        public static int DOKill(this Transform t) => TweenRunner.Kill(t);
    }
}
