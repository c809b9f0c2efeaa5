// Stand-in for the DOTween tweening asset (not its code): settings, control calls and the DO... shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Chained settings; on a null tween they do nothing. Append and Join need a sequence.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t.SetEase(ease, 1.70158f);

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
                t.overshoot = overshoot;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        /// <summary>true: driven by Time.unscaledDeltaTime.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
                t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
                t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onPlay = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t, false);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(t, true);
            return s;
        }
    }

    /// <summary>Control calls; on a null tween they do nothing.</summary>
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null)
                t.paused = false;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
                t.paused = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // ------------------------------------------------------------ Transform

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Vec(t, duration, () => t.position, v => t.position = v, endValue, snapping);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.position.y, y => { Vector3 v = t.position; v.y = y; t.position = v; }, endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Vec(t, duration, () => t.localPosition, v => t.localPosition = v, endValue, false);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.localPosition.y, y => { Vector3 v = t.localPosition; v.y = y; t.localPosition = v; }, endValue);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rot(t, duration, () => t.rotation, q => t.rotation = q, endValue, mode);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rot(t, duration, () => t.localRotation, q => t.localRotation = q, endValue, mode);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Vec(t, duration, () => t.localScale, v => t.localScale = v, endValue, false);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.localScale.x, x => { Vector3 v = t.localScale; v.x = x; t.localScale = v; }, endValue);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.localScale.y, y => { Vector3 v = t.localScale; v.y = y; t.localScale = v; }, endValue);

        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) =>
            t.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness);

        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) =>
            Shake(t, duration, () => { Vector3 s = t.localScale; return o => t.localScale = s + o; }, strength, vibrato, randomness);

        /// <summary>Strength in degrees, applied to the local rotation.</summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f) =>
            t.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness);

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) =>
            Shake(t, duration, () =>
            {
                Quaternion s = t.localRotation;
                return o => t.localRotation = o == Vector3.zero ? s : s * Quaternion.Euler(o);
            }, strength, vibrato, randomness);

        /// <summary>Adds its delta bit by bit on top of whatever else moves the transform.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration) =>
            Make(new Tweener(), t, duration, () =>
            {
                Vector3 done = Vector3.zero;
                return p =>
                {
                    Vector3 now = Lerp(Vector3.zero, byValue, p);
                    t.localPosition += now - done;
                    done = now;
                };
            });

        /// <summary>Kills the tweens whose target is this component.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        /// <summary>Moves the anchored position toward `punch` and back, swinging `vibrato` times;
        /// elasticity scales the swings past the start.</summary>
        public static Tweener DOPunchAnchorPos(this RectTransform t, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Make(new Tweener(), t, duration, () =>
            {
                Vector2 s = t.anchoredPosition;
                int swings = Math.Max(1, vibrato);
                return p =>
                {
                    if (p <= 0f || p >= 1f)
                    {
                        t.anchoredPosition = s;
                        return;
                    }
                    float f = (float)Math.Sin(Math.PI * swings * p) * (1f - p);
                    t.anchoredPosition = s + punch * (f < 0f ? f * elasticity : f);
                };
            }, Ease.Linear);

        // ------------------------------------------------------------ Rigidbody

        public static Tweener DOMove(this Rigidbody rb, Vector3 endValue, float duration, bool snapping = false) =>
            Vec(rb, duration, () => rb.position, v => rb.position = v, endValue, snapping);

        public static Tweener DORotate(this Rigidbody rb, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rot(rb, duration, () => rb.rotation, q => rb.rotation = q, endValue, mode);

        // ------------------------------------------------------------ Camera

        public static Tweener DOColor(this Camera c, Color endValue, float duration) =>
            Col(c, duration, () => c.backgroundColor, v => c.backgroundColor = v, endValue);

        public static Tweener DOShakePosition(this Camera c, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f) =>
            Shake(c, duration, () => { Transform t = c.transform; Vector3 s = t.localPosition; return o => t.localPosition = s + o; }, strength, vibrato, randomness);

        // ------------------------------------------------------------ UI graphics and sprites

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            Fade(g, duration, () => g.color, v => g.color = v, endValue);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            Col(r, duration, () => r.color, v => r.color = v, endValue);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            Fade(r, duration, () => r.color, v => r.color = v, endValue);

        // ------------------------------------------------------------ helpers

        internal static T Make<T>(T tw, object target, float duration, Func<Action<float>> setup, Ease ease = Ease.OutQuad) where T : Tweener
        {
            tw.target = target;
            tw.duration = duration;
            tw.setup = setup;
            tw.ease = ease;
            DOTween.Add(tw);
            return tw;
        }

        internal static float Lerp(float a, float b, float p) => p == 1f ? b : p == 0f ? a : a + (b - a) * p;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        static Color Lerp(Color a, Color b, float p) => new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p));
        static Vector3 Snap(Vector3 v, bool snap) => snap ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;

        static Tweener Vec(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool snap) =>
            Make(new Tweener(), target, duration, () =>
            {
                Vector3 s = get();
                return p => set(Snap(Lerp(s, end, p), snap));
            });

        /// <summary>One axis of a vector; the other axes stay as they are each frame.</summary>
        static Tweener Axis(object target, float duration, Func<float> get, Action<float> set, float end) =>
            Make(new Tweener(), target, duration, () =>
            {
                float s = get();
                return p => set(Lerp(s, end, p));
            });

        /// <summary>Fast: each end angle within 180 degrees of the start angle; FastBeyond360: the raw
        /// angles.</summary>
        static Tweener Rot(object target, float duration, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, RotateMode mode) =>
            Make(new Tweener(), target, duration, () =>
            {
                Quaternion q = get();
                Vector3 s = q.eulerAngles;
                // Any mode other than Fast takes end as absolute angles in this stub, so
                // WorldAxisAdd and LocalAxisAdd do not add to the start rotation as they do in
                // DOTween.
                Vector3 e = mode == RotateMode.Fast
                    ? new Vector3(s.x + Mathf.DeltaAngle(s.x, end.x), s.y + Mathf.DeltaAngle(s.y, end.y), s.z + Mathf.DeltaAngle(s.z, end.z))
                    : end;
                return p => set(Quaternion.Euler(Lerp(s, e, p)));
            });

        static Tweener Col(object target, float duration, Func<Color> get, Action<Color> set, Color end) =>
            Make(new Tweener(), target, duration, () =>
            {
                Color s = get();
                return p => set(Lerp(s, end, p));
            });

        /// <summary>Alpha only; the colour's other channels stay as they are each frame.</summary>
        static Tweener Fade(object target, float duration, Func<Color> get, Action<Color> set, float end) =>
            Make(new Tweener(), target, duration, () =>
            {
                float s = get().a;
                return p =>
                {
                    Color c = get();
                    c.a = Lerp(s, end, p);
                    set(c);
                };
            });

        /// <summary>
        /// The fixed seed makes the shake offsets the same on every run of this stub, while DOTween
        /// draws them from Unity's Random.
        /// </summary>
        static readonly System.Random shakeRandom = new System.Random(12345);

        static Vector3 RandomDirection()
        {
            for (;;)
            {
                var v = new Vector3((float)shakeRandom.NextDouble() * 2 - 1, (float)shakeRandom.NextDouble() * 2 - 1, (float)shakeRandom.NextDouble() * 2 - 1);
                float m = Vector3.Magnitude(v);
                if (m > 0.1f && m <= 1f)
                    return v / m;
            }
        }

        /// <summary>Random offsets, about vibrato a second, shrinking to zero at the end; each one
        /// turns back from the last, off by up to `randomness` degrees' worth. Starts and ends on the
        /// start value.</summary>
        static Tweener Shake(object target, float duration, Func<Action<Vector3>> setup, Vector3 strength, int vibrato, float randomness) =>
            Make(new Tweener(), target, duration, () =>
            {
                Action<Vector3> apply = setup();
                int n = Math.Max(2, (int)Math.Round(vibrato * duration));
                var points = new Vector3[n + 1];
                Vector3 dir = RandomDirection();
                for (int i = 1; i < n; i++)
                {
                    if (i > 1)
                        dir = Vector3.Normalize(Vector3.Lerp(-dir, RandomDirection(), Mathf.Clamp01(randomness / 180f)));
                    points[i] = Vector3.Scale(dir, strength) * ((n - i) / (float)(n - 1));
                }
                return p =>
                {
                    if (p <= 0f || p >= 1f)
                    {
                        apply(Vector3.zero);
                        return;
                    }
                    float x = p * n;
                    int i = Math.Min((int)x, n - 1);
                    apply(Vector3.LerpUnclamped(points[i], points[i + 1], x - i));
                };
            }, Ease.Linear);
    }
}
