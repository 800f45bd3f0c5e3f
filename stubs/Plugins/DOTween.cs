// Stand-in for the DOTween plug-in (DG.Tweening): transform tweens that run over the frames on a
// hidden updater object, then call OnComplete; only the members the project calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal TweenCallback onComplete;
        internal abstract void Apply(float t);
    }

    public sealed class Tweener : Tween
    {
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 start, end;
        /// <summary>
        /// The value moves in a straight line from start to end as time passes. DOTween eases by
        /// default with OutQuad, so its values run ahead of these in the middle of a tween (0.75 of
        /// the way at half the duration).
        /// </summary>
        internal override void Apply(float t) => setter(start + (end - start) * t);
    }

    /// <summary>Advances every running tween each frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            if (!instance)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            var t = new Tweener { target = target, getter = getter, setter = setter, start = getter(), end = end, duration = duration };
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
                t.Apply(k);
                if (k < 1) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, here and in DOLocalMoveY. DOTween rounds
        /// the moved values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTweenComponent.Add(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, target.localPosition.y, target.localPosition.z), duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => DOTweenComponent.Add(target, () => target.localPosition, v => target.localPosition = v, new Vector3(target.localPosition.x, endValue, target.localPosition.z), duration);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTweenComponent.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        /// <summary>FastBeyond360 turns through the whole difference of the Euler angles, more than a turn if asked.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.eulerAngles;
            if (mode == RotateMode.Fast)
                for (int i = 0; i < 3; i++) { float d = Mathf.Repeat(endValue[i] - start[i] + 180, 360) - 180; endValue[i] = start[i] + d; }
            return DOTweenComponent.Add(target, () => start, v => target.eulerAngles = v, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
