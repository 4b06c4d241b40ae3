// Stand-in for DOTween (DG.Tweening), the tweening plug-in: only the members the scripts call. Each
// tween takes its value from the start to the end over its duration on the Unity stand-in's clock,
// frame by frame, then calls its OnComplete. All eases run linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public enum Ease { Linear, InSine, OutSine, OutQuad, InBounce, InOutBack }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool relative, speedBased;
		/// <summary>What a speed-based tween's speed is per second of: characters for DOText.</summary>
		internal float distance = 1;
		internal TweenCallback onComplete;
		/// <summary>Reads the start value when the tween starts and returns the setter for a fraction 0..1.</summary>
		internal Func<bool, Action<float>> setup;
		Action<float> apply;

		internal bool Update(float deltaTime)
		{
			if (target is UnityEngine.Object o && o == null) return false;
			if (apply == null) {
				apply = setup(relative);
				// Outside DOText the distance stays 1, so a speed-based move lasts 1/speed seconds
				// whatever its length, whereas DOTween divides the actual distance by the speed.
				if (speedBased) duration = distance / duration;
			}
			elapsed += deltaTime;
			int loop = duration <= 0 ? int.MaxValue : (int)(elapsed / duration);
			if (loops >= 0 && loop >= loops) {
				Complete();
				return false;
			}
			float f = (elapsed - loop * duration) / duration;
			apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f);
			return true;
		}

		internal void Complete()
		{
			if (apply == null) apply = setup(relative);
			apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
			try {
				onComplete?.Invoke();
			} catch (Exception e) {
				UnityEngine.Debug.LogError(e);
			}
		}
	}

	public class Tweener : Tween
	{
	}

	public class Sequence : Tween
	{
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static T Play<T>(T tween, object target, float duration, Func<bool, Action<float>> setup) where T : Tween
		{
			tween.target = target;
			tween.duration = duration;
			tween.setup = setup;
			tweens.Add(tween);
			return tween;
		}

		internal static void Step(float deltaTime)
		{
			foreach (var t in tweens.ToList())
				if (tweens.Contains(t) && !t.Update(deltaTime)) tweens.Remove(t);
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Play(new Tweener(), null, duration, relative => {
				float start = getter(), end = relative ? start + endValue : endValue;
				return f => setter(start + (end - start) * f);
			});
		}

		/// <summary>Stops the target's tweens where they are, or at their end when complete is true.</summary>
		public static int Kill(object target, bool complete = false)
		{
			var killed = tweens.Where(t => ReferenceEquals(t.target, target)).ToList();
			foreach (var t in killed) {
				tweens.Remove(t);
				if (complete) t.Complete();
			}
			return killed.Count;
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Move(Transform t, float duration, Func<Vector3, bool, Func<float, Vector3>> path, bool local = false)
		{
			return DOTween.Play(new Tweener(), t, duration, relative => {
				var start = local ? t.localPosition : t.position;
				var at = path(start, relative);
				return f => {
					if (local) t.localPosition = at(f);
					else t.position = at(f);
				};
			});
		}

		static Func<float, Vector3> Through(Vector3 start, Vector3[] points, bool relative)
		{
			var all = new[] { start }.Concat(points.Select(p => relative ? start + p : p)).ToArray();
			return f => {
				float along = f * (all.Length - 1);
				int i = Math.Min((int)along, all.Length - 2);
				return Vector3.Lerp(all[i], all[i + 1], along - i);
			};
		}

		public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			return DOTween.Play(new Sequence(), t, duration, relative => {
				var start = t.position;
				var end = relative ? start + endValue : endValue;
				return f => t.position = Vector3.Lerp(start, end, f) + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * f)));
			});
		}

		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			// The path type, mode and resolution are ignored, so a CatmullRom path still runs in
			// straight lines between its points, where DOTween curves it.
			return Move(t, duration, (start, relative) => Through(start, path, relative));
		}

		public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor = null)
		{
			return Move(t, duration, (start, relative) => Through(start, path, relative), true);
		}

		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return Move(t, duration, (start, relative) => f => new Vector3(start.x + ((relative ? 0 : -start.x) + endValue) * f, start.y, start.z));
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return Move(t, duration, (start, relative) => f => new Vector3(start.x, start.y + ((relative ? 0 : -start.y) + endValue) * f, start.z));
		}

		/// <summary>Shakes around the start and ends where it began.</summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1)
		{
			return Move(t, duration, (start, relative) => f => f >= 1 ? start
				: start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * (1 - f)));
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.Play(new Tweener(), t, duration, relative => {
				var start = t.rotation;
				var end = relative ? start + endValue : endValue;
				return f => t.rotation = Vector3.Lerp(start, end, f);
			});
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// Tweens t.rotation through DORotate, where DOTween tweens the local rotation.
			return t.DORotate(endValue, duration, mode);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		/// <summary>Types the string out a character at a time over what is there.</summary>
		public static Tweener DOText(this Text target, string endValue, float duration)
		{
			var tween = new Tweener { distance = endValue.Length };
			return DOTween.Play(tween, target, duration, relative => {
				var start = target.text;
				return f => {
					int n = (int)Math.Round(endValue.Length * f);
					target.text = endValue.Substring(0, n) + (start.Length > n ? start.Substring(n) : string.Empty);
				};
			});
		}

		static Tweener Tint(object target, DOGetter<Color> getter, DOSetter<Color> setter, Func<Color, Color> end, float duration)
		{
			return DOTween.Play(new Tweener(), target, duration, relative => {
				var start = getter();
				var to = end(start);
				return f => setter(Color.Lerp(start, to, f));
			});
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Tint(target, () => target.color, c => target.color = c, c => new Color(c.r, c.g, c.b, endValue), duration);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Tint(target, () => target.color, c => target.color = c, c => endValue, duration);
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return Tint(target, () => target.color, c => target.color = c, c => endValue, duration);
		}

		public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
		{
			var tween = DOTween.To(() => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration);
			tween.target = target;
			return tween;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }

		/// <summary>
		/// The ease is returned unused.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

		/// <summary>-1 loops for ever.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		/// <summary>The duration becomes a speed: the tween takes its distance over that speed.</summary>
		public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
