// Stand-in for DOTween (DG.Tweening): a small working tween engine. A tween starts from the current
// value and reaches its target when its duration has passed in scaled time, linearly unless an ease
// is set. Tweens run by themselves through an object of their own in the player loop; a tween whose
// target has been destroyed stops without its callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutBounce }

	public class Tween
	{
		internal Object target;
		internal float duration;
		internal double elapsed;
		internal Action<float> apply;
		internal Ease ease;
		internal bool complete;
		TweenCallback onUpdate, onComplete;

		public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tween SetEase(Ease shape) { ease = shape; return this; }

		/// <summary>What a coroutine yields to wait for this tween's end.</summary>
		public CustomYieldInstruction WaitForCompletion() => new Completion(this);

		class Completion : CustomYieldInstruction
		{
			readonly Tween tween;
			public Completion(Tween tween) { this.tween = tween; }
			public override bool keepWaiting => !tween.complete && DOTween.tweens.Contains(tween);
		}

		internal void Step(float dt)
		{
			elapsed += dt;
			float t = duration <= 0 || elapsed >= duration - 1e-6 ? 1 : (float)(elapsed / duration);
			apply(ease == Ease.OutBounce ? Bounce(t) : t);
			onUpdate?.Invoke();
			if (t < 1) return;
			complete = true;
			DOTween.tweens.Remove(this);
			onComplete?.Invoke();
		}

		static float Bounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		internal static Tween Add(Object target, float duration, Action<float> apply)
		{
			if (!runner)
			{
				runner = new GameObject("[DOTween]");
				runner.AddComponent<Runner>();
				Object.DontDestroyOnLoad(runner);
			}
			var tween = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(tween);
			return tween;
		}

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween t in tweens.ToList())
				{
					if (!t.target) tweens.Remove(t);
					else if (tweens.Contains(t)) t.Step(Time.deltaTime);
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float t) => a + (b - a) * t;

		static Vector3 Angles(Vector3 from, Vector3 to, float t)
		{
			float Angle(float a, float b) => a + (((b - a) % 360 + 540) % 360 - 180) * t;
			return t >= 1 ? to : new Vector3(Angle(from.x, to.x), Angle(from.y, to.y), Angle(from.z, to.z));
		}

		public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = t.position;
			return DOTween.Add(t, duration, k => t.position = Vector3.Lerp(start, endValue, k));
		}

		public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = t.localPosition;
			return DOTween.Add(t, duration, k => t.localPosition = Vector3.Lerp(start, endValue, k));
		}

		public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			float start = t.localPosition.x;
			return DOTween.Add(t, duration, k => t.localPosition = new Vector3(Lerp(start, endValue, k), t.localPosition.y, t.localPosition.z));
		}

		public static Tween DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			float start = t.localPosition.y;
			return DOTween.Add(t, duration, k => t.localPosition = new Vector3(t.localPosition.x, Lerp(start, endValue, k), t.localPosition.z));
		}

		public static Tween DORotate(this Transform t, Vector3 endValue, float duration)
		{
			Vector3 start = t.eulerAngles;
			return DOTween.Add(t, duration, k => t.rotation = Quaternion.Euler(Angles(start, endValue, k)));
		}

		public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration)
		{
			Vector3 start = t.localEulerAngles;
			return DOTween.Add(t, duration, k => t.localRotation = Quaternion.Euler(Angles(start, endValue, k)));
		}

		public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
		{
			Vector3 start = t.localScale;
			return DOTween.Add(t, duration, k => t.localScale = Vector3.Lerp(start, endValue, k));
		}

		public static Tween DOScale(this Transform t, float endValue, float duration) => t.DOScale(Vector3.one * endValue, duration);

		public static Tween DOFillAmount(this Image image, float endValue, float duration)
		{
			float start = image.fillAmount;
			return DOTween.Add(image, duration, k => image.fillAmount = Lerp(start, endValue, k));
		}

		public static Tween DOColor(this Image image, Color endValue, float duration)
		{
			Color start = image.color;
			return DOTween.Add(image, duration, k => image.color = Color.Lerp(start, endValue, k));
		}

		public static Tween DOValue(this Slider slider, float endValue, float duration, bool snapping = false)
		{
			float start = slider.value;
			return DOTween.Add(slider, duration, k => slider.value = Lerp(start, endValue, k));
		}

		public static Tween DOFade(this Material material, float endValue, float duration)
		{
			Color start = material.color;
			return DOTween.Add(material, duration, k => material.color = new Color(start.r, start.g, start.b, Lerp(start.a, endValue, k)));
		}
	}
}
