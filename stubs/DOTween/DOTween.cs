// Stand-in for DOTween (DG.Tweening) and the DOTweenAnimation component of its paid edition: the
// members the project and the example scripts Basics.cs and Sequences.cs call. Nothing is drawn, so a
// tween does not ease through its values: at each leg's end on the engine stand-in's clock it jumps to
// that leg's end value (the end, or the start again on a yoyo leg back), then raises OnComplete once
// all its loops are done. Delays, loops, relative values and sequences (Append, Join, Insert) follow
// DOTween's timing; a tween whose target is destroyed is dropped, as in DOTween's safe mode.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four eases exist in this stub; DOTween's Ease enum has many more, such as Linear and
    /// InOutQuad.
    /// </summary>
    public enum Ease { OutQuad, InQuad, OutQuart, OutSine }

    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// DOTween's LogBehaviour also has Default and Verbose; the stub keeps only ErrorsOnly.
    /// </summary>
    public enum LogBehaviour { ErrorsOnly }

    public abstract class Tween
    {
        internal float delay, duration, elapsed, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, playing = true, killed, complete;
        internal object target;
        internal TweenCallback onComplete;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Shows the tween at time t after its start (before it: t < 0), and raises OnComplete when it
        // reaches its end.
        internal void Render(float t)
        {
            bool finished = t >= 0 && loops >= 0 && t >= duration * loops;
            int legs = t < 0 ? 0 : duration <= 0 ? Math.Max(loops, 1) : (int)Math.Min(Math.Floor(t / duration), loops < 0 ? int.MaxValue : loops);
            bool was = complete;
            complete = finished;
            Show(t, legs, finished);
            if (finished && !was && onComplete != null) Engine.Guard(() => onComplete());
        }

        internal abstract void Show(float t, int legs, bool finished);

        internal void Kill(bool complete)
        {
            if (complete && !this.complete && loops >= 0) Render(FullDuration);
            killed = true;
            TweenManager.active.Remove(this);
        }
    }

    public abstract class Tweener : Tween { }

    // A tween of one value through its getter and setter; the start is read when the tween starts.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, T> add;
        T from, to;
        int shown = -1;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.add = add;
        }

        internal override void Show(float t, int legs, bool finished)
        {
            if (shown < 0)
            {
                if (t < 0) return;
                from = getter();
                to = relative && add != null ? add(from, endValue) : endValue;
            }
            int state = legs > 0 && (loopType != LoopType.Yoyo || legs % 2 == 1) ? 1 : 0;
            if (state == shown) return;
            shown = state;
            setter(state == 1 ? to : from);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        float lastInsert;
        int shownLegs;

        internal void Add(float at, Tween t)
        {
            TweenManager.active.Remove(t);
            if (t.loops < 0) t.loops = 1;
            t.position = lastInsert = at + t.delay;
            t.delay = 0;
            children.Add(t);
            duration = Math.Max(duration, t.position + t.FullDuration);
        }

        internal float LastInsert { get { return lastInsert; } }

        // The nested tweens where the sequence is: each leg ended since the last frame shows its end
        // first. A nested tween keeps its end value on a yoyo leg back until the leg passes its start.
        internal override void Show(float t, int legs, bool finished)
        {
            if (t < 0) return;
            bool yoyo = loopType == LoopType.Yoyo;
            for (; shownLegs < legs; shownLegs++) Place(yoyo && shownLegs % 2 == 1 ? 0 : duration, yoyo && shownLegs % 2 == 1);
            if (!finished) Place(yoyo && legs % 2 == 1 ? duration - (t - legs * duration) : t - legs * duration, yoyo && legs % 2 == 1);
        }

        void Place(float local, bool back)
        {
            foreach (Tween child in (back ? Enumerable.Reverse(children) : children).ToArray())
                child.Render(!back ? local - child.position : local > child.position ? child.FullDuration : 0);
        }
    }

    // Moves the playing tweens on with each frame of the engine stand-in.
    internal static class TweenManager
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            if (!hooked)
            {
                hooked = true;
                Engine.frameHooks.Add(Update);
            }
            return t;
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, object target, Func<T, T, T> add)
        {
            return Add(new TweenerCore<T>(getter, setter, endValue, add) { duration = duration, target = target });
        }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.Kill(false);
                    continue;
                }
                if (!t.playing || t.killed) continue;
                t.elapsed += Time.deltaTime;
                t.Render(t.elapsed - t.delay);
                if (t.complete) active.Remove(t);
            }
        }
    }

    public static class DOTween
    {
        // Recycling, safe mode and logging: this stand-in always runs in safe mode and logs errors.
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        public static Sequence Sequence() { return TweenManager.Add(new Sequence()); }

        /// <summary>
        /// The stub has only the Vector3 overload of To; DOTween also has overloads for float,
        /// Vector2, Color and other types.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Make(getter, setter, endValue, duration, null, Vector3.Add);
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            return TweenManager.active.Any(t => !t.killed && !t.complete && Equals(t.target, targetOrId) && (t.playing || !alsoCheckIfIsPlaying));
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = TweenManager.active.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            return all.Length;
        }
    }

    public static class TweenSettingsExtensions
    {
        // Nothing eases here: the ease is accepted and the tween jumps as any other.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { return t.SetLoops(loops, LoopType.Restart); }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.LastInsert, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static float Duration(this Tween t, bool includeLoops = true) { return includeLoops ? t.FullDuration : t.duration; }
    }

    public static class ShortcutExtensions
    {
        static float Add(float a, float b) { return a + b; }

        internal static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.position, v => target.position = v, Snap(endValue, snapping), duration, target, Vector3.Add);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; },
                Snap(endValue, snapping), duration, target, Add);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; },
                Snap(endValue, snapping), duration, target, Add);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.localPosition, v => target.localPosition = v, Snap(endValue, snapping), duration, target, Vector3.Add);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make(() => target.localScale, v => target.localScale = v, endValue, duration, target, Vector3.Add);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return TweenManager.Make(() => target.localScale.x, x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; },
                endValue, duration, target, Add);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return TweenManager.Make(() => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; },
                endValue, duration, target, Add);
        }

        // Rotations turn nothing in the engine stand-in, so world and local rotation are one.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) { return target.DOLocalRotate(endValue, duration); }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make(() => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v),
                endValue, duration, target, Vector3.Add);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] found = TweenManager.active.Where(t => !t.killed && ReferenceEquals(t.target, target)).ToArray();
            foreach (Tween t in found) t.Kill(complete);
            return found.Length;
        }
    }

    public static class DOTweenModuleUI
    {
        static float Add(float a, float b) { return a + b; }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.anchoredPosition, v => target.anchoredPosition = v,
                (Vector2)ShortcutExtensions.Snap(endValue, snapping), duration, target, Vector2.Add);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y),
                ShortcutExtensions.Snap(endValue, snapping), duration, target, Add);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y),
                ShortcutExtensions.Snap(endValue, snapping), duration, target, Add);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(() => target.sizeDelta, v => target.sizeDelta = v,
                (Vector2)ShortcutExtensions.Snap(endValue, snapping), duration, target, Vector2.Add);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return TweenManager.Make(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, target, Add);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return TweenManager.Make(() => target.color, c => target.color = c, endValue, duration, target, null);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return TweenManager.Make(() => target.color, c => target.color = c, endValue, duration, target, null);
        }
    }

    // A tween set up in a scene (type, target, end value), which the code restarts and rewinds. The
    // blank one placed here animates no property: it runs its delay, duration and loops on the clock.
    public class DOTweenAnimation : MonoBehaviour
    {
        public float delay;
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType;
        // Raised when the tween completes, as the paid edition's onComplete event.
        public UnityEvent onComplete = new UnityEvent();
        float value;
        Tween tween;

        public void DORestart() { DORestart(false); }

        // fromHere: from the target's present state, which the blank animation does not have.
        public void DORestart(bool fromHere)
        {
            DORewind();
            tween = TweenManager.Make(() => value, v => value = v, 1f, duration, this, null).SetDelay(delay).SetLoops(loops, loopType).OnComplete(onComplete.Invoke);
        }

        public void DORewind()
        {
            tween?.Kill(false);
            tween = null;
            value = 0f;
        }
    }
}
