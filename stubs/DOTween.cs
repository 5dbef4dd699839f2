// Replacement for DOTween (not DOTween's code): tweens that really interpolate over time, updated
// each frame by a hidden behaviour. A tween takes its start value when it starts (after its delay); one
// whose target was destroyed stops without callbacks. Only the shortcuts that the game calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins
{
    /// <summary>How each kind of value goes from its start to its end at a progress of 0..1.</summary>
    public static class TweenPlugins
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * t;
        public static int Lerp(int a, int b, float t) => (int)Math.Round(a + (b - a) * t);

        /// <summary>Writes the end text over the start text, one character at a time, while the length goes from one to the other.</summary>
        public static string Lerp(string a, string b, float t)
        {
            int n = (int)Math.Round(b.Length * t);
            int length = Math.Min(a.Length, (int)Math.Round(a.Length + (b.Length - a.Length) * t));
            return b.Substring(0, n) + (length > n ? a.Substring(n, length - n) : "");
        }

        public static Vector3 Shake(Vector3 start, float strength, float t, bool fadeOut) =>
            t >= 1 ? start : start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * strength * (fadeOut ? 1 - t : 1);
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutExpo, OutBounce, InElastic }
    public enum RotateMode { Fast }
    public enum ScrambleMode { None }

    public class Tween
    {
        internal object target;
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> begin;
        internal bool started, completed, killed;
        Action<float> apply;
        TweenCallback onStart, onComplete;

        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween OnStart(TweenCallback action) { onStart = action; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal float Length => delay + duration;
        internal virtual bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Sets the tween at the given time since it was made (delay included).</summary>
        internal void GoTo(float time)
        {
            if (completed) return;
            elapsed = time;
            if (elapsed < delay) return;
            if (!started)
            {
                started = true;
                Begin();
                onStart?.Invoke();
            }
            float p = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            Apply(p);
            if (p < 1) return;
            completed = true;
            onComplete?.Invoke();
        }

        internal virtual void Begin() { apply = begin(); }
        internal virtual void Apply(float p) { apply(Eval(p)); }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InElastic:
                    if (t <= 0 || t >= 1) return t;
                    return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2);
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) => Insert(Duration(), t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Active.Remove(t);
            items.Add((atPosition, t));
            duration = Duration();
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween);
            duration = Duration();
            return this;
        }

        /// <summary>
        /// includeLoops is ignored because this stub has no loops; the length is simply the latest
        /// end among the items. In DOTween, a looped sequence reports its looped length when asked
        /// with true.
        /// </summary>
        public float Duration(bool includeLoops = true) => items.Count == 0 ? 0 : items.Max(i => i.at + i.tween.Length);

        internal override bool TargetGone => items.Any(i => i.tween.TargetGone);
        internal override void Begin() { }
        internal override void Apply(float p)
        {
            foreach (var i in items) i.tween.GoTo(p * duration - i.at);
        }
    }

    public static class DOTween
    {
        class TweenUpdater : MonoBehaviour
        {
            internal readonly List<Tween> tweens = new List<Tween>();

            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    if (t.killed || t.completed) continue;
                    if (t.TargetGone) t.killed = true;
                    else t.GoTo(t.elapsed + Time.deltaTime);
                }
                tweens.RemoveAll(t => t.killed || t.completed);
            }
        }

        static TweenUpdater updater;

        internal static List<Tween> Active
        {
            get
            {
                if (updater == null) updater = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
                return updater.tweens;
            }
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Active.Add(s);
            return s;
        }

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make(null, () => getter(), v => setter(v), endValue, duration, TweenPlugins.Lerp);

        internal static Tween Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var t = new Tween { target = target, duration = duration };
            t.begin = () =>
            {
                T start = get();
                return p => set(lerp(start, end, p));
            };
            Active.Add(t);
            return t;
        }

        /// <summary>Kills the running tweens of a target; with complete, they jump to their end first.</summary>
        internal static int Kill(object target, bool complete)
        {
            Tween[] found = Active.Where(t => ReferenceEquals(t.target, target) && !t.killed && !t.completed).ToArray();
            foreach (Tween t in found)
            {
                if (complete) t.GoTo(float.MaxValue);
                t.killed = true;
            }
            return found.Length;
        }
    }

    public static class Shortcuts
    {
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.position, v => t.position = v, endValue, duration, Vector3.Lerp);
        public static Tween DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Make(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue, duration, TweenPlugins.Lerp);
        public static Tween DOMoveZ(this Transform t, float endValue, float duration) =>
            DOTween.Make(t, () => t.position.z, v => t.position = new Vector3(t.position.x, t.position.y, v), endValue, duration, TweenPlugins.Lerp);
        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, Vector3.Lerp);
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Make(t, () => t.localPosition.y, v => t.localPosition.y = v, endValue, duration, TweenPlugins.Lerp);

        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Make(t, () => t.localRotation, q => t.localRotation = q, Quaternion.Euler(endValue), duration, Quaternion.Slerp);
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Make(t, () => t.rotation, q => t.rotation = q, Quaternion.Euler(endValue), duration, Quaternion.Slerp);
        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration, Vector3.Lerp);

        /// <summary>
        /// vibrato, randomness and snapping are ignored. Each frame adds a fresh random offset of
        /// up to strength per axis, shrinking with progress when fadeOut is set, and the shake ends
        /// back at the start position. DOTween instead uses vibrato to set how many shakes happen.
        /// </summary>
        public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, Vector3.zero, duration, (s, e, p) => TweenPlugins.Shake(s, strength, p, fadeOut));
        /// <summary>
        /// As with position, vibrato and randomness are ignored and each frame takes a new random
        /// rotation.
        /// </summary>
        public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
            DOTween.Make(t, () => t.localRotation, q => t.localRotation = q, Quaternion.identity, duration, (s, e, p) => s * Quaternion.Euler(TweenPlugins.Shake(Vector3.zero, strength, p, fadeOut)));

        public static Tween DOSizeDelta(this RectTransform t, Vector2 endValue, float duration) =>
            DOTween.Make(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration, Vector2.Lerp);
        public static Tween DOFade(this Image i, float endValue, float duration) =>
            DOTween.Make(i, () => i.color.a, a => i.color.a = a, endValue, duration, TweenPlugins.Lerp);
        /// <summary>
        /// richTextEnabled, scrambleMode and scrambleChars are ignored. The text is only
        /// overwritten character by character from the start, as TweenPlugins.Lerp does, unlike
        /// DOTween, which can scramble the characters it has not yet revealed.
        /// </summary>
        public static Tween DOText(this Text t, string endValue, float duration, bool richTextEnabled, ScrambleMode scrambleMode, string scrambleChars) =>
            DOTween.Make(t, () => t.text, s => t.text = s, endValue, duration, TweenPlugins.Lerp);
        public static Tween DOFlexibleSize(this LayoutElement l, Vector2 endValue, float duration) =>
            DOTween.Make(l, () => new Vector2(l.flexibleWidth, l.flexibleHeight), v => { l.flexibleWidth = v.x; l.flexibleHeight = v.y; }, endValue, duration, Vector2.Lerp);
        public static Tween DOColor(this Material m, Color endValue, string property, float duration) =>
            DOTween.Make(m, () => m.GetColor(property), c => m.SetColor(property, c), endValue, duration, Color.Lerp);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
