// Stand-in for DOTween (the Unity tweening plug-in, namespace DG.Tweening): its tweens really move their value
// each frame over their duration, with their ease, driven by one hidden object that the first tween creates.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InCubic }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;

        /// <summary>Sets the value for a fraction of the way, already eased.</summary>
        internal abstract void Apply(float f);

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InCubic: return t * t * t;
                default: return t * (2f - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Action<float> apply;

        internal Tweener(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTween.Add(this);
        }

        internal override void Apply(float f) { apply(f); }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject driver;

        /// <summary>Fades the alpha of the colour that the getter reads and the setter writes to endValue.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float from = getter().a;
            return new Tweener(duration, f =>
            {
                Color c = getter();
                c.a = from + (endValue - from) * f;
                setter(c);
            });
        }

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                running.Clear();
                driver = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(driver);
                driver.AddComponent<DOTweenComponent>();
            }
            running.Add(t);
        }

        internal static void Step(float delta)
        {
            foreach (Tween t in running.ToArray())
            {
                t.elapsed += delta;
                float f = t.duration > 0f ? Mathf.Clamp01(t.elapsed / t.duration) : 1f;
                t.Apply(f >= 1f ? 1f : t.Eased(f));
                if (f >= 1f) running.Remove(t);
            }
        }
    }

    /// <summary>The hidden object's script that steps every running tween once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(duration, f => { if (target != null) target.localScale = from + (endValue - from) * f; });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }
}
