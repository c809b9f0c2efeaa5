// Stand-in for the DOTween tweening asset (not its code): the tween list, its hidden updater and the eases.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        const string UpdaterName = "[DOTween]";
        static readonly List<Tween> tweens = new List<Tween>();
        internal static GameObject updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            ShortcutExtensions.Make(new Tweener(), null, duration, () =>
            {
                float s = getter();
                return p => setter(ShortcutExtensions.Lerp(s, endValue, p));
            });

        public static Sequence Sequence()
        {
            var s = new DG.Tweening.Sequence();
            Add(s);
            return s;
        }

        /// <summary>Kills the running tweens whose target is that object; gives their number.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            if (target == null)
                return 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && t.parent == null && ReferenceEquals(t.target, target))
                {
                    t.DoKill(complete);
                    n++;
                }
            }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && t.parent == null)
                {
                    t.DoKill(complete);
                    n++;
                }
            }
            return n;
        }

        internal static void Add(Tween t)
        {
            // The updater is gone when it was destroyed (also by Engine.Reset): the old tweens go with it.
            if (updater == null)
            {
                foreach (Tween old in tweens)
                    old.killed = true;
                tweens.Clear();
                updater = new GameObject(UpdaterName);
                updater.AddComponent<TweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            tweens.Add(t);
        }

        internal static void Update()
        {
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.parent != null)
                    continue;
                try
                {
                    t.Tick(t.unscaled ? udt : dt);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Eased position of t (0..1); 0 and 1 map exactly to 0 and 1 (Flash: see below).</summary>
        internal static float Evaluate(Ease ease, float t, float s)
        {
            // Flash: `s` moves between start and end; an even count ends on the start, an odd one on the end.
            int flashes = Math.Max(1, (int)Math.Round(s));
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return ease == Ease.Flash ? flashes % 2 : 1f;
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.Flash: return (float)Math.Abs(Math.Sin(t * flashes * Math.PI / 2));
                default: return t;
            }
        }
    }

    /// <summary>The hidden script that advances every tween once a frame.</summary>
    internal sealed class TweenUpdater : MonoBehaviour
    {
        void Update()
        {
            if (gameObject == DOTween.updater)
                DOTween.Update();
        }
    }
}
