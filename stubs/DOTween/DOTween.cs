/*
 * Stand-in for the DOTween tweening library (a plain stand-in, not the library): DOFade on a UI
 * Image or Text (the Graphic's color alpha), DOPunchScale on a Transform, OnComplete and SetDelay.
 * Running tweens are kept in one list and advanced once a frame by DOTween.Update with the scaled
 * Time.deltaTime, so they pause while Time.timeScale is 0. A tween takes its start value when it
 * starts (after its delay), calls its OnComplete callback when it ends, and stops silently without
 * the callback if its target was destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		private readonly Object m_Target;
		private readonly float m_Duration;
		private readonly Action m_Begin;
		private readonly Action<float> m_Apply;
		private float m_Delay;
		private float m_Elapsed;
		private bool m_Started;
		private TweenCallback m_OnComplete;

		internal Tween(Object target, float duration, Action begin, Action<float> apply)
		{
			m_Target = target;
			m_Duration = duration;
			m_Begin = begin;
			m_Apply = apply;
		}

		public Tween OnComplete(TweenCallback action)
		{
			m_OnComplete = action;
			return this;
		}

		public Tween SetDelay(float delay)
		{
			if (!m_Started)
			{
				m_Delay = delay;
			}
			return this;
		}

		// Moves the tween on by dt seconds; returns false once it has ended or lost its target.
		internal bool Step(float dt)
		{
			if (m_Target == null)
			{
				return false;
			}
			if (!m_Started)
			{
				if (m_Delay > dt)
				{
					m_Delay -= dt;
					return true;
				}
				dt -= m_Delay;
				m_Delay = 0f;
				m_Started = true;
				m_Begin();
			}
			m_Elapsed += dt;
			float t = m_Duration <= 0f ? 1f : Math.Min(1f, m_Elapsed / m_Duration);
			m_Apply(t);
			return t < 1f;
		}

		internal bool TargetAlive
		{
			get { return m_Target != null; }
		}

		internal void Complete()
		{
			m_OnComplete?.Invoke();
		}
	}

	public static class DOTween
	{
		private static readonly List<Tween> s_Tweens = new List<Tween>();

		internal static Tween Add(Tween tween)
		{
			s_Tweens.Add(tween);
			return tween;
		}

		// Once a frame: advances every running tween by dt. Tweens started by callbacks begin
		// on the next call.
		internal static void Update(float dt)
		{
			foreach (Tween tween in s_Tweens.ToArray())
			{
				bool running;
				try
				{
					running = tween.Step(dt);
				}
				catch (Exception e)
				{
					Host.Report(e);
					s_Tweens.Remove(tween);
					continue;
				}
				if (running)
				{
					continue;
				}
				s_Tweens.Remove(tween);
				if (tween.TargetAlive)
				{
					try
					{
						tween.Complete();
					}
					catch (Exception e)
					{
						Host.Report(e);
					}
				}
			}
		}

		internal static void ResetState()
		{
			s_Tweens.Clear();
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			return Fade(target, endValue, duration);
		}

		public static Tween DOFade(this Text target, float endValue, float duration)
		{
			return Fade(target, endValue, duration);
		}

		// The scale swings out by punch and back, vibrato swings over the duration, each swing
		// smaller than the last; elasticity (0..1) is how far it swings past the start on the way
		// back. It ends exactly at the start scale.
		public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			Vector3 start = Vector3.one;
			int swings = Math.Max(1, vibrato);
			return DOTween.Add(new Tween(target, duration,
				() => start = target.localScale,
				t =>
				{
					if (t >= 1f)
					{
						target.localScale = start;
						return;
					}
					float wave = (float)Math.Sin(t * Math.PI * (swings + 1));
					if (wave < 0f)
					{
						wave *= Math.Max(0f, Math.Min(1f, elasticity));
					}
					target.localScale = start + punch * (wave * (1f - t));
				}));
		}

		private static Tween Fade(Graphic target, float endValue, float duration)
		{
			float start = 0f;
			return DOTween.Add(new Tween(target, duration,
				() => start = target.color.a,
				t =>
				{
					Color color = target.color;
					color.a = start + (endValue - start) * t;
					target.color = color;
				}));
		}
	}
}
