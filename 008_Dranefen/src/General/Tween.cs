using System;

namespace Dranefen.General
{
	/// <summary>
	/// Easing of an animation's progress.
	/// </summary>
	public static class Tween
	{
		/// <summary>
		/// The zero default is EaseIn (the designers' default); callers treat Linear apart from the default.
		/// </summary>
		public enum TweenType
		{
			EaseIn = 0,
			EaseOut,
			EaseOutCubic,
			Quadratic,
			Linear
		}

		/// <summary>
		/// Eases a progress from 0 to 1. The force is the power of the curve (EaseIn, EaseOut, Quadratic);
		/// EaseOutCubic is always cubic and Linear returns the progress as it is.
		/// </summary>
		public static float Ease(TweenType type, float progress, int force)
		{
			switch (type)
			{
				case TweenType.EaseIn:
					return (float)Math.Pow(progress, force);
				case TweenType.EaseOut:
					return 1f - (float)Math.Pow(1f - progress, force);
				case TweenType.EaseOutCubic:
					return 1f - (float)Math.Pow(1f - progress, 3);
				case TweenType.Quadratic:
					// In and out: accelerates to the middle, then slows down.
					if (progress < 0.5f)
						return 0.5f * (float)Math.Pow(2f * progress, force);
					return 1f - 0.5f * (float)Math.Pow(2f * (1f - progress), force);
				default:
					return progress;
			}
		}
	}
}
