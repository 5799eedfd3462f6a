// Stand-in for the ad layer's UnityAdsUtility: holds the callbacks for the end of a rewarded video.
using System;

public static class UnityAdsUtility
{
	static Action finished;
	static Action skipped;

	public static void SetUnityAdsEventFinished(Action callback)
	{
		finished = callback;
	}

	public static void SetUnityAdsEventSkipped(Action callback)
	{
		skipped = callback;
	}

	/// <summary>A video was watched to its end.</summary>
	public static void Finish()
	{
		if (finished != null)
			finished();
	}

	/// <summary>A video was skipped.</summary>
	public static void Skip()
	{
		if (skipped != null)
			skipped();
	}
}
