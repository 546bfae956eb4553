// Stand-in for DOTween: not its code, only what src/ calls. The frame loop moves each tween linearly to its end.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFieldOfView(this Camera target, float endValue, float duration)
        {
            float start = target.fieldOfView;
            Play(duration, t => target.fieldOfView = Mathf.Lerp(start, endValue, t));
        }

        public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = target.localRotation, end = Quaternion.Euler(endValue);
            Play(duration, t => target.localRotation = Quaternion.Slerp(start, end, t));
        }

        static void Play(float duration, Action<float> apply)
        {
            float elapsed = 0f;
            Engine.tweens.Add(deltaTime =>
            {
                elapsed += deltaTime;
                apply(Mathf.Clamp01(elapsed / duration));
                return elapsed >= duration;
            });
        }
    }
}
