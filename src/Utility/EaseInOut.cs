namespace Utility
{
	/// <summary>
	/// Easing between from and to; t runs from 0 (from) to 1 (to).
	/// </summary>
	public static class EaseInOut
	{
		public static float linear(float from, float to, float t)
		{
			return from + (to - from) * t;
		}

		/// <summary>
		/// Starts slowly and speeds up.
		/// </summary>
		public static float easeInCubic(float from, float to, float t)
		{
			return from + (to - from) * t * t * t;
		}

		/// <summary>
		/// Starts fast and slows down towards to.
		/// </summary>
		public static float easeOutCubic(float from, float to, float t)
		{
			t = t - 1.0f;

			return from + (to - from) * (t * t * t + 1.0f);
		}
	}
}
