// Stand-in for DG.Tweening (DOTween): tweens that move their values over their durations, advanced
// every frame by the updater object that DOTween.Init keeps across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public class Tween
	{
		internal float m_Duration, m_Elapsed;
		internal Action m_OnStart;
		internal Action<float> m_Apply;
		bool m_Started;

		// Takes the start value on the first step; returns the time left over once complete, or a
		// negative number while running. DOTween's default ease, OutQuad, shapes the progress.
		internal virtual float Advance(float dt)
		{
			if (!m_Started) {
				m_Started = true;
				m_OnStart?.Invoke();
			}
			m_Elapsed += dt;
			float t = m_Duration > 0 ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1;
			m_Apply?.Invoke(t * (2 - t));
			return m_Elapsed - m_Duration;
		}
	}

	// Plays its tweens one after another.
	public class Sequence : Tween
	{
		readonly List<Tween> m_Tweens = new List<Tween>();

		public Sequence Append(Tween t)
		{
			DOTween.s_Tweens.Remove(t);
			m_Tweens.Add(t);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			m_Tweens.Add(new Tween { m_Duration = interval });
			return this;
		}

		internal override float Advance(float dt)
		{
			while (m_Tweens.Count > 0) {
				dt = m_Tweens[0].Advance(dt);
				if (dt < 0) {
					return dt;
				}
				m_Tweens.RemoveAt(0);
			}
			return dt;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> s_Tweens = new List<Tween>();
		static GameObject s_Updater;

		public static void Init()
		{
			if (s_Updater == null) {
				s_Updater = new GameObject("[DOTween]");
				s_Updater.AddComponent<Updater>();
				UnityEngine.Object.DontDestroyOnLoad(s_Updater);
			}
		}

		public static Sequence Sequence()
		{
			return Play(new Sequence());
		}

		internal static T Play<T>(T tween) where T : Tween
		{
			s_Tweens.Add(tween);
			return tween;
		}

		class Updater : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween t in s_Tweens.ToArray()) {
					if (t.Advance(Time.deltaTime) >= 0) {
						s_Tweens.Remove(t);
					}
				}
			}
		}
	}

	public static class DOVirtual
	{
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
		{
			return from + (to - from) * lifetimePercentage;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOFade(this Text target, float endValue, float duration)
		{
			float from = 0;
			return DOTween.Play(new Tween {
				m_Duration = duration,
				m_OnStart = () => from = target.color.a,
				m_Apply = t => { Color c = target.color; c.a = from + (endValue - from) * t; target.color = c; }
			});
		}

		public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping)
		{
			float from = 0;
			return DOTween.Play(new Tween {
				m_Duration = duration,
				m_OnStart = () => from = target.anchoredPosition.y,
				m_Apply = t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * t)
			});
		}
	}
}
