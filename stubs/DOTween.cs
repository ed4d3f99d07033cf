// Stand-in for DOTween (DG.Tweening), which is not served: no animation runs. It records each
// tween with its settings and whether it plays, no more.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal bool playing = true;
        public Vector3 endValue;
        public float duration;
        public Ease ease;
        public int loops = 1;
        public LoopType loopType;
        public bool IsPlaying() { return playing; }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        /// <summary>
        /// Gives an empty list when there is no match, where DOTween gives null.
        /// </summary>
        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            return tweens.Where(t => t.target == target && (!playingOnly || t.playing)).ToList();
        }
        public static void Clear() { tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // Never completes or is removed, unlike DOTween, which kills finished tweens by
            // default.
            var t = new Tweener { target = target, endValue = endValue, duration = duration };
            DOTween.tweens.Add(t);
            return t;
        }

        public static int DOPause(this Component target)
        {
            List<Tween> playing = DOTween.TweensByTarget(target, true);
            playing.ForEach(t => t.playing = false);
            return playing.Count;
        }

        public static int DOKill(this Component target)
        {
            return DOTween.tweens.RemoveAll(t => t.target == target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
    }
}
