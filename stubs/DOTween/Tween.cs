// Stand-in for DOTween's Tween, Tweener, Sequence and RotateMode: plain tweens stepped once a frame by DG.Tweening.DOTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>How DOLocalRotate reads its end value.</summary>
    public enum RotateMode
    {
        /// <summary>Goes from the start angles to the end angles as written, past 360 if need be.</summary>
        FastBeyond360
    }

    /// <summary>Anything the frame step can play: a Tweener or a Sequence.</summary>
    public abstract class Tween
    {
        /// <summary>Time over which a tween counts as having reached its duration (float sums of
        /// Time.deltaTime can fall a hair short).</summary>
        internal const double Epsilon = 1e-4;

        internal UnityEngine.Object target;
        internal bool begun;
        internal bool killed;
        internal bool nested;

        internal Tween()
        {
        }

        /// <summary>True when the tween has a target and that target (or its GameObject) is destroyed.</summary>
        internal bool TargetGone
        {
            get
            {
                if ((object)target == null)
                    return false;
                if (target == null)
                    return true;
                Component component = target as Component;
                return component != null && component.gameObject == null;
            }
        }

        /// <summary>Called once, when the tween starts to play: reads its start value.</summary>
        internal virtual void Begin()
        {
            begun = true;
        }

        /// <summary>Moves the tween on by dt seconds. Returns -1 while it still runs, or, once it has
        /// reached its end value, the part of dt left over (0 or more).</summary>
        internal abstract double Advance(double dt);
    }

    /// <summary>One value going from its start (read when the tween begins) to its end, linearly.</summary>
    public class Tweener : Tween
    {
        private readonly double duration;
        private readonly Action begin;
        private readonly Action<float> apply;
        private double elapsed;

        /// <param name="begin">reads the start value</param>
        /// <param name="apply">sets the value for a fraction 0..1; at exactly 1 it must set the end value</param>
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin()
        {
            base.Begin();
            begin();
        }

        internal override double Advance(double dt)
        {
            if (!begun)
                Begin();
            elapsed += dt;
            if (elapsed >= duration - Epsilon)
            {
                apply(1f);
                return Math.Max(0.0, elapsed - duration);
            }
            apply((float)(elapsed / duration));
            return -1;
        }
    }

    /// <summary>Plays its appended tweens one after another; time left over when one ends goes to
    /// the next. An appended tween whose target is destroyed is skipped.</summary>
    public class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private int index;

        internal Sequence()
        {
        }

        internal void Add(Tween tween)
        {
            children.Add(tween);
        }

        internal override double Advance(double dt)
        {
            if (!begun)
                Begin();
            while (index < children.Count)
            {
                Tween child = children[index];
                if (child.killed || child.TargetGone)
                {
                    child.killed = true;
                    index++;
                    continue;
                }
                double left = child.Advance(dt);
                if (left < 0)
                    return -1;
                child.killed = true;
                index++;
                dt = left;
            }
            return dt;
        }
    }
}
