// Stand-in for the DOTween tweening asset (not its code): tweens, tweeners, sequences and their types.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutQuad, InBack, OutBack, Flash }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>A timeline: a delay, then `loops` loops (-1 = for ever) of one duration.</summary>
    public abstract class Tween
    {
        const float Eps = 1e-4f; // seconds: summed frame times that fall this short of an end reach it
        internal object target;
        internal float delay, delayElapsed, loopTime;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal bool unscaled, paused, started, killed;
        internal TweenCallback onComplete, onPlay;
        internal Sequence parent;
        internal int state; // inside a sequence: 0 before its start, 1 running, 2 at its end

        internal Tween() { }

        /// <summary>Length of one loop.</summary>
        internal abstract float Duration { get; }
        /// <summary>Takes the start values.</summary>
        internal abstract void Begin();
        /// <summary>Shows the given position (0..1) of a loop.</summary>
        internal abstract void RenderAt(int loop, float position);

        internal int LoopCount => loops < 0 ? 1 : loops; // infinite loops play once inside a sequence
        internal float FullDuration => delay + Duration * LoopCount;
        internal bool TargetDead => target is UnityEngine.Object o && o == null;

        internal void Render(int l, float t) => RenderAt(l, loopType == LoopType.Yoyo && l % 2 == 1 ? 1f - t : t);

        internal void Start()
        {
            started = true;
            Begin();
            DOTween.Invoke(onPlay);
        }

        /// <summary>Advances a tween that runs by itself.</summary>
        internal void Tick(float dt)
        {
            if (killed || paused)
                return;
            if (TargetDead)
            {
                killed = true;
                return;
            }
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Eps)
                    return;
                dt = Math.Max(0f, delayElapsed - delay);
                Start();
                if (killed || paused)
                    return;
            }
            float d = Duration;
            if (d <= 0f)
            {
                Render(loops < 0 ? 0 : loops - 1, 1f);
                if (loops >= 0)
                    Finish();
                return;
            }
            loopTime += dt;
            float end = d - Math.Min(Eps, d * 0.5f);
            while (loopTime >= end)
            {
                Render(loop, 1f); // each loop ends exactly on its end
                if (killed)
                    return;
                if (loops >= 0 && loop + 1 >= loops)
                {
                    Finish();
                    return;
                }
                loop++;
                loopTime = Math.Max(0f, loopTime - d);
            }
            Render(loop, loopTime / d);
        }

        /// <summary>Shows the time tc of this tween's own timeline, as its sequence asks.</summary>
        internal void Goto(float tc, bool forward)
        {
            if (killed)
                return;
            if (TargetDead)
            {
                killed = true;
                return;
            }
            float x = tc - delay;
            if (x < 0f || (x == 0f && !forward))
            {
                if (state != 0)
                {
                    state = 0;
                    Render(0, 0f);
                }
                return;
            }
            if (!started)
            {
                Start();
                if (killed)
                    return;
            }
            float d = Duration;
            int n = LoopCount;
            if (x >= d * n - Math.Min(Eps, d * 0.5f))
            {
                if (state != 2)
                {
                    state = 2;
                    Render(n - 1, 1f);
                    DOTween.Invoke(onComplete);
                }
                return;
            }
            state = 1;
            int l = Math.Min((int)(x / d), n - 1);
            Render(l, x / d - l);
        }

        void Finish()
        {
            killed = true;
            DOTween.Invoke(onComplete);
        }

        internal void DoKill(bool complete)
        {
            if (killed)
                return;
            if (!complete || parent != null || TargetDead)
            {
                killed = true;
                return;
            }
            try
            {
                if (!started)
                    Start();
                if (!killed)
                    Render(loops < 0 ? loop : loops - 1, 1f);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
            if (!killed)
                Finish();
        }
    }

    /// <summary>Moves one value from its start (taken when it starts) to its end.</summary>
    public class Tweener : Tween
    {
        internal float duration;
        internal Func<Action<float>> setup; // reads the start values, gives the setter of a position
        Action<float> apply;

        internal Tweener() { }

        internal override float Duration => duration;
        internal override void Begin() => apply = setup();
        internal override void RenderAt(int l, float u) => apply(DOTween.Evaluate(ease, u, overshoot));
    }

    /// <summary>Tweens placed on one timeline: Append after the others, Join with the last one.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
        float lastAt, lastT;

        internal Sequence() { ease = Ease.Linear; }

        internal override float Duration
        {
            get
            {
                float d = 0f;
                foreach (var i in items)
                    d = Math.Max(d, i.at + i.tween.FullDuration);
                return d;
            }
        }

        internal override void Begin() => lastT = 0f;

        internal override void RenderAt(int l, float u)
        {
            float t = u >= 1f ? Duration : DOTween.Evaluate(ease, u, overshoot) * Duration;
            bool forward = t >= lastT;
            lastT = t;
            if (forward)
                for (int i = 0; i < items.Count; i++)
                    items[i].tween.Goto(t - items[i].at, true);
            else
                for (int i = items.Count - 1; i >= 0; i--)
                    items[i].tween.Goto(t - items[i].at, false);
        }

        internal void Add(Tween t, bool join)
        {
            if (t == null || t == this || t.killed || t.parent != null || killed)
                return;
            float at = join ? lastAt : Duration;
            t.parent = this;
            items.Add((t, at));
            lastAt = at;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Holds nothing: the game's `using DG.Tweening.Plugins.Options;` line needs the namespace.</summary>
    public struct FloatOptions { }
}
