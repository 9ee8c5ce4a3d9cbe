// Stand-in for DOTween (DG.Tweening): delayed calls, tweens and sequences driven by UnityEngine.Engine.Ticked
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Yoyo }
    public enum Ease { InOutSine }

    public class Tween
    {
        internal object id;
        internal TweenCallback onComplete;
        internal int loops = 1;
        // Unset: one way per loop, linear.
        internal LoopType? loopType;
        /// <summary>
        /// With ease unset, the stub moves linearly, while DOTween applies its default ease,
        /// OutQuad.
        /// </summary>
        internal Ease? ease;
        internal bool unscaled;
        internal float duration, time;

        internal virtual void Set(float t) { }

        // Moves the tween on by dt and sets its value; true once all loops are done.
        internal bool Step(float dt)
        {
            time += dt;
            float t = 1;
            bool done = loops > 0 && time >= duration * loops - 1e-4f;
            if (done)
            {
                if (loopType == LoopType.Yoyo && loops % 2 == 0) t = 0;
            }
            else if (duration > 0)
            {
                int n = Math.Max(0, Mathf.CeilToInt(time / duration) - 1);
                t = Mathf.Clamp01(time / duration - n);
                if (loopType == LoopType.Yoyo && n % 2 == 1) t = 1 - t;
            }
            Set(ease == Ease.InOutSine ? 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI) : t);
            return done;
        }
    }

    public class Tweener : Tween
    {
        Func<Action<float>> begin;
        Action<float> set;

        // begin reads the start value when the tween first runs and gives the setter.
        internal Tweener(float d, Func<Action<float>> begin)
        {
            duration = d;
            this.begin = begin;
            DOTween.tweens.Add(this);
        }

        internal override void Set(float t)
        {
            if (begin != null) (set ??= begin())(t);
        }
    }

    public class Sequence : Tween
    {
        internal List<Tween> list = new List<Tween>();
        int cur;

        // Completes children passed going forward, rewinds those passed going back.
        internal override void Set(float t)
        {
            if (list.Count == 0) return;
            float p = t * duration, s = 0;
            int i = 0;
            while (i < list.Count - 1 && p > s + list[i].duration) s += list[i++].duration;
            for (; cur < i; cur++) list[cur].Set(1);
            for (; cur > i; cur--) list[cur].Set(0);
            // Children are set directly, so their own ease, loops and OnComplete callbacks are
            // skipped. In DOTween, nested tweens keep their ease and loops and do call their
            // callbacks.
            list[i].Set(list[i].duration > 0 ? (p - s) / list[i].duration : 1);
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += Tick;
            Engine.Cleared += () => tweens.Clear();
        }

        static void Tick(float seconds)
        {
            foreach (var t in tweens.ToArray())
            {
                if (tweens.Contains(t) && t.Step(t.unscaled ? seconds : seconds * Time.timeScale))
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        public static int Kill(object id)
        {
            return tweens.RemoveAll(t => Equals(t.id, id));
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tweener(delay, null) { onComplete = callback, unscaled = ignoreTimeScale };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Light l, Color to, float d)
        {
            return new Tweener(d, () => { var a = l.color; return t => l.color = Color.Lerp(a, to, t); });
        }

        public static Tweener DOColor(this Material m, Color to, float d)
        {
            return new Tweener(d, () => { var a = m.color; return t => m.color = Color.Lerp(a, to, t); });
        }

        public static Tweener DOFade(this CanvasGroup g, float to, float d)
        {
            return new Tweener(d, () => { var a = g.alpha; return t => g.alpha = Mathf.Lerp(a, to, t); });
        }
    }

    public static class TweenSettingsExtensions
    {
        // The appended tween is driven by the sequence from now on.
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.tweens.Remove(t);
            s.list.Add(t);
            s.duration += t.duration;
            return s;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween
        {
            t.loops = loops;
            t.loopType = type;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween
        {
            t.onComplete = cb;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }
    }
}
