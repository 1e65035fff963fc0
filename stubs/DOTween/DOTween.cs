// DOTween の代わり：ゲーム時間で値を線形に動かす小さな実装（ホストが毎フレーム進める）
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public enum LoopType
    {
        Restart,
    }

    public enum RotateMode
    {
        FastBeyond360,
    }

    public class Tween
    {
        internal float m_duration;
        internal Action m_begin;
        internal Action<float> m_apply;
        internal UnityEngine.Object m_target;
        Action m_onComplete;
        int m_loops = 1;
        float m_elapsed;
        bool m_started;

        internal Tween(float duration, Action begin = null, Action<float> apply = null)
        {
            m_duration = duration;
            m_begin = begin;
            m_apply = apply;
            DOTween.s_tweens.Add(this);
        }

        public Tween SetEase(Ease ease) => this;

        public Tween SetLoops(int loops, LoopType loopType)
        {
            m_loops = loops;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            m_onComplete = action;
            return this;
        }

        /// <summary>
        /// 時間を進める。終わったら余った時間を返し、まだなら負の値を返す
        /// </summary>
        internal virtual float Step(float dt)
        {
            if (!m_started)
            {
                m_started = true;
                m_begin?.Invoke();
            }
            m_elapsed += dt;
            while (m_elapsed >= m_duration && m_loops != 1 && m_duration > 0)
            {
                // 無限ループ（-1）か残りの回数だけ最初から
                m_elapsed -= m_duration;
                m_loops = m_loops < 0 ? m_loops : m_loops - 1;
            }
            m_apply?.Invoke(m_duration > 0 ? Math.Min(m_elapsed / m_duration, 1f) : 1f);
            if (m_elapsed < m_duration)
            {
                return -1f;
            }
            m_onComplete?.Invoke();
            return m_elapsed - m_duration;
        }
    }

    public class Sequence : Tween
    {
        readonly Queue<Tween> m_items = new Queue<Tween>();

        internal Sequence() : base(0)
        {
        }

        public Sequence Append(Tween tween)
        {
            DOTween.s_tweens.Remove(tween);
            m_items.Enqueue(tween);
            return this;
        }

        public Sequence AppendInterval(float interval) => Append(new Tween(interval));
        public Sequence AppendCallback(Action callback) => Append(new Tween(0).OnComplete(callback));

        internal override float Step(float dt)
        {
            while (m_items.Count > 0)
            {
                dt = m_items.Peek().Step(dt);
                if (dt < 0)
                {
                    return -1f;
                }
                m_items.Dequeue();
            }
            return base.Step(dt);
        }
    }

    public static class DOTween
    {
        internal static List<Tween> s_tweens = new List<Tween>();

        internal static void Clear() => s_tweens.Clear();

        internal static void Step(float dt)
        {
            foreach (var tween in s_tweens.ToList())
            {
                // 対象が破棄されたら止める
                if ((!(tween.m_target is null) && tween.m_target == null) || tween.Step(dt) >= 0)
                {
                    s_tweens.Remove(tween);
                }
            }
        }

        public static Sequence Sequence() => new Sequence();

        public static Tween ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tween(duration, () => from = getter().a, t =>
            {
                var c = getter();
                c.a = Mathf.Lerp(from, endValue, t);
                setter(c);
            });
        }

        internal static Tween To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return new Tween(duration, () => from = getter(), t => setter(from + (endValue - from) * t)) { m_target = target };
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback, bool ignoreTimeScale = true) => new Tween(delay).OnComplete(callback);
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            var tween = DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration);
            tween.m_target = target;
            return tween;
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(target, () => new Vector3(target.alpha, 0), v => target.alpha = v.x, new Vector3(endValue, 0), duration);

        public static Tween DOColor(this Image target, Color endValue, float duration) =>
            DOTween.To(target, () => new Vector3(target.color.r, target.color.g, target.color.b),
                v => target.color = new Color(v.x, v.y, v.z, target.color.a), new Vector3(endValue.r, endValue.g, endValue.b), duration);

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);

        public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z),
                new Vector3(endValue, 0), duration);
    }
}
