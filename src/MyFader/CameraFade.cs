namespace MyFader
{
	/// <summary>
	/// State of the camera fade. No script starts a camera fade, so IsActive stays false.
	/// </summary>
	public static class CameraFade
	{
		static bool fading;

		/// <summary>A fade is running and not locked.</summary>
		public static bool IsActive
		{
			get { return !IsFadeLock && fading; }
		}

		public static bool IsFadeLock { get; set; }
	}
}
