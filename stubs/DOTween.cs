// Stand-in for DOTween (DG.Tweening): the tweens the game starts on transforms, UI graphics and the camera,
// run in game time by a hidden "[DOTween]" object. An Ease is accepted; the motion stays linear.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public enum Ease { Linear, InBack, OutBack, InExpo, OutQuart }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    /// <summary>
    /// One value of a target moving from its start to its end; the start is read when the tween starts moving
    /// (after its delay). A shake moves at random within <c>shake</c> around the start and ends there.
    /// </summary>
    public class Tweener {
        internal readonly UnityEngine.Object target;
        internal int loops = 1;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        Vector3 start, end;
        internal Vector3? shake;
        bool started, from;
        float duration, delay, elapsed;
        LoopType loopType;
        TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) {
            this.target = target; this.get = get; this.set = set; this.end = end; this.duration = duration;
            DOTweenRunner.Tweens.Add(this);
        }

        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>The target jumps to the given value now and moves back to the value it had.</summary>
        public Tweener From() {
            start = end; end = get(); from = true;
            set(start);
            return this;
        }

        void Begin() {
            if(!started && !from) {
                start = get();
            }
            started = true;
        }

        internal void Tick(float dt) {
            if(target == null) {
                DOTweenRunner.Tweens.Remove(this);
                return;
            }
            elapsed += dt;
            float t = elapsed - delay;
            if(t < 0) {
                return;
            }
            Begin();
            if(loops >= 0 && t >= duration * loops) {
                Complete();
                return;
            }
            int pass = (int)(t / duration);
            float k = t / duration - pass;
            if(loopType == LoopType.Yoyo && pass % 2 == 1) {
                k = 1 - k;
            }
            Vector3 s = shake.GetValueOrDefault();
            set(shake.HasValue ? start + new Vector3(R(s.x), R(s.y), R(s.z)) : start + (end - start) * k);
        }

        static float R(float s) { return UnityEngine.Random.Range(-s, s); }

        /// <summary>Sets the value the last loop ends at, drops the tween and runs OnComplete.</summary>
        internal void Complete() {
            DOTweenRunner.Tweens.Remove(this);
            Begin();
            set(shake.HasValue || loopType == LoopType.Yoyo && loops % 2 == 0 ? start : end);
            if(onComplete != null) {
                onComplete();
            }
        }
    }

    /// <summary>The hidden object whose Update advances every tween by the frame's game time.</summary>
    class DOTweenRunner : MonoBehaviour {
        static DOTweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>The running tweens; a new runner (and list) is made when the last one was destroyed.</summary>
        internal static List<Tweener> Tweens {
            get {
                if(runner == null) {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    runner = go.AddComponent<DOTweenRunner>();
                }
                return runner.tweens;
            }
        }

        void Update() {
            foreach(Tweener t in tweens.ToArray()) {
                if(tweens.Contains(t)) {
                    t.Tick(Time.deltaTime);
                }
            }
        }
    }

    public static class ShortcutExtensions {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) {
            return new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) {
            return new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) {
            return new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) {
            return new Tweener(t, () => new Vector3(0, t.localPosition.y, 0),
                v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue, 0), duration);
        }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) {
            return new Tweener(t, () => new Vector3(0, t.position.y, 0),
                v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);
        }
        /// <summary>Fades the alpha of the graphic's color.</summary>
        public static Tweener DOFade(this Graphic g, float endValue, float duration) {
            return new Tweener(g, () => new Vector3(g.color.a, 0, 0),
                v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }
        /// <summary>Shakes the local position in x and y; vibrato and randomness are accepted.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness) {
            return new Tweener(t, () => t.localPosition, v => t.localPosition = v, Vector3.zero, duration) {
                shake = new Vector3(strength, strength, 0)
            };
        }
        public static Tweener DOShakePosition(this Camera c, float duration, Vector3 strength, int vibrato, float randomness) {
            Transform t = c.transform;
            return new Tweener(c, () => t.localPosition, v => t.localPosition = v, Vector3.zero, duration) { shake = strength };
        }
        /// <summary>Sends the target's tweens (all but endless ones) to their end.</summary>
        public static void DOComplete(this Component target) {
            foreach(Tweener t in DOTweenRunner.Tweens.ToArray()) {
                if(t.target == target && t.loops >= 0) {
                    t.Complete();
                }
            }
        }
        public static void DOKill(this Component target) {
            DOTweenRunner.Tweens.RemoveAll(t => t.target == target);
        }
    }
}
