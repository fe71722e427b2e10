/*
 * Working replacement for the DOTween engine asset (DG.Tweening): tweens and sequences that move
 * their values over the host's simulated time, linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float delay, duration, elapsed;
		internal TweenCallback onComplete;
		internal bool started, completed, killed;
		internal float span => delay + duration;

		internal virtual void Begin() { }
		internal abstract void Apply(float position);

		/// <summary>Moves the tween to a time since its start, its delay included.</summary>
		internal void Goto(float position)
		{
			if (killed || completed || position < delay) return;
			if (!started)
			{
				started = true;
				Begin();
			}
			Apply(Math.Min(position - delay, duration));
			if (position >= span)
			{
				completed = true;
				onComplete?.Invoke();
			}
		}
	}

	public class Tweener : Tween
	{
		readonly Action begin;
		readonly Action<float> apply;

		internal Tweener(float duration, Action begin, Action<float> apply)
		{
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
		}

		internal static Tweener To<T>(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
		{
			T start = default;
			// Progress here is t / duration with no easing, while DOTween's default ease is
			// OutQuad.
			return DOTween.Add(new Tweener(duration, () => start = getter(), t => setter(lerp(start, end, duration <= 0f ? 1f : t / duration))));
		}

		internal override void Begin() => begin();
		internal override void Apply(float position) => apply(position);
	}

	public sealed class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> parts = new List<(float, Tween)>();

		public Sequence Append(Tween t) => Insert(duration, t);

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.active.Remove(t);
			parts.Add((atPosition, t));
			duration = Math.Max(duration, atPosition + t.span);
			return this;
		}

		internal override void Apply(float position)
		{
			foreach (var (at, tween) in parts) tween.Goto(position - at);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();

		/// <summary>
		/// This does nothing. DOTween's Init sets up its tween engine and returns an object for
		/// further settings; here, tweens update from the moment they are created.
		/// </summary>
		public static void Init() { }
		public static Sequence Sequence() => Add(new Sequence());

		internal static T Add<T>(T tween) where T : Tween
		{
			active.Add(tween);
			return tween;
		}

		/// <summary>Called by the engine once a frame.</summary>
		internal static void Update(float deltaTime)
		{
			foreach (Tween t in active.ToList())
			{
				t.elapsed += deltaTime;
				t.Goto(t.elapsed);
				if (t.completed || t.killed) active.Remove(t);
			}
		}

		internal static void Clear() => active.Clear();
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Stops the tween where it is, or first completes it; a null tween is left alone.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null) return;
			if (complete) t.Goto(t.span);
			t.killed = true;
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// snapping is ignored here, while DOTween rounds the moved values to whole numbers when it
		/// is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Tweener.To(() => target.position, v => target.position = v, endValue, duration, Vector3.Lerp);

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			Tweener.To(() => target.localScale, v => target.localScale = v, endValue, duration, Vector3.Lerp);

		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
			Tweener.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, (x, y, t) => x + (y - x) * t);

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
			Tweener.To(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
	}
}
