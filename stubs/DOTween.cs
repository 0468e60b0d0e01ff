// Small working replacement for DOTween (DG.Tweening): the called members only. A tween plays at once,
// goes from the value it finds when it starts to its end value over its duration (linear), advances
// each frame with the engine's scaled time, follows loops, yoyo and its sequence's timeline, calls
// OnComplete once at the end and stops when killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool killed, completed, started;
        float elapsed;
        int loopReached;

        internal float TotalDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Sets the state at this time within one loop.</summary>
        internal abstract void Apply(float time);

        /// <summary>Sets the state at this time since the tween began, loops included.</summary>
        internal void Goto(float time)
        {
            started = true;
            if (duration <= 0f)
            {
                Apply(0f);
                return;
            }
            int loop = time >= TotalDuration ? loops - 1 : (int)(time / duration);
            float inLoop = time >= TotalDuration ? duration : time - loop * duration;
            if (loop > loopReached)
            {
                Apply(LoopEnd(loopReached));
                loopReached = loop;
            }
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - inLoop : inLoop);
        }

        float LoopEnd(int loop) { return loopType == LoopType.Yoyo && loop % 2 == 1 ? 0f : duration; }

        internal void Advance(float delta)
        {
            elapsed += delta;
            Goto(Math.Min(elapsed, TotalDuration));
            if (elapsed >= TotalDuration) Complete();
        }

        void Complete()
        {
            if (completed) return;
            completed = true;
            if (onComplete != null) onComplete();
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (complete && !completed && loops >= 0)
            {
                Goto(TotalDuration);
                Complete();
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> setter;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        internal override void Apply(float time)
        {
            if (setter == null) setter = begin();
            setter(duration <= 0f ? 1f : time / duration);
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> timeline = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { DOTween.Add(this); }

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            timeline.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            timeline.Sort((a, b) => a.Key.CompareTo(b.Key));
            duration = timeline.Max(entry => entry.Key + entry.Value.TotalDuration);
            return this;
        }

        internal override void Apply(float time)
        {
            for (int i = timeline.Count - 1; i >= 0; i--)
                if (time < timeline[i].Key && timeline[i].Value.started) timeline[i].Value.Goto(0f);
            foreach (KeyValuePair<float, Tween> entry in timeline)
                if (time >= entry.Key) entry.Value.Goto(Math.Min(time - entry.Key, entry.Value.TotalDuration));
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween tween) { playing.Add(tween); }
        internal static void Remove(Tween tween) { playing.Remove(tween); }
        internal static void Clear() { playing.Clear(); }

        internal static void Step(float delta)
        {
            foreach (Tween tween in playing.ToArray())
                if (!tween.killed && !tween.completed) tween.Advance(delta);
            playing.RemoveAll(t => t.killed || t.completed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            // DOTween turns a loop count of 0 into 1, and any count below -1 into -1 (infinite).
            // This stub stores the count as given, in both overloads.
            tween.loops = loops;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(float duration, Func<float> get, Action<float> set, float end)
        {
            return new Tweener(duration, () =>
            {
                float start = get();
                // Every tween in this stub moves linearly. DOTween's default ease is OutQuad, so
                // motion under this stub follows a different curve from the game with the real
                // library.
                return p => set(Mathf.LerpUnclamped(start, end, p));
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(duration, () => target.fillAmount, v => target.fillAmount = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 start = target.localScale;
                return p => target.localScale = start + (Vector3.one * endValue - start) * p;
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector2 start = target.anchoredPosition;
                return p => target.anchoredPosition = start + (endValue - start) * p;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(duration, () => target.localPosition.x,
                x => target.localPosition = new Vector3(snapping ? Mathf.Round(x) : x, target.localPosition.y, target.localPosition.z), endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(duration, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, snapping ? Mathf.Round(y) : y, target.localPosition.z), endValue);
        }
    }
}
