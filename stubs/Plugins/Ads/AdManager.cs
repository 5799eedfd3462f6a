// Stand-in for the ad layer's AdManager and AdType: it answers like a free user with ads on, and
// each ad call prints one line (`[ad] BannerShow 上段バナー`) instead of showing an ad.
using System;
using UnityEngine;

public static class AdType
{
	[Flags]
	public enum AdInterstitialType
	{
		Nend = 1,
		Imobile = 2,
		ImobileText = 4,
		UnityAds = 8,
		Zucks = 16,
	}
}

public class AdManager : Singleton<AdManager>
{
	/// <summary>Ads are on: the player has not bought their removal.</summary>
	public static bool IsAd
	{
		get { return true; }
	}

	/// <summary>Raised by the game before it leaves the app or plays a video; this stand-in only holds it.</summary>
	public static bool IsExclusion;

	/// <summary>The networks FullScreenAdShow draws interstitials from.</summary>
	public AdType.AdInterstitialType InterstitialType = AdType.AdInterstitialType.Nend;

	static void Say(string method, string name = "")
	{
		Debug.Log(string.IsNullOrEmpty(name) ? "[ad] " + method : "[ad] " + method + " " + name);
	}

	public virtual void FullScreenAdShow() { Say("FullScreenAdShow"); }
	public void NendInterstitialShow() { Say("NendInterstitialShow"); }
	public void ImobileInterstitialShow() { Say("ImobileInterstitialShow"); }
	public void ImobileTextPopupShow() { Say("ImobileTextPopupShow"); }
	public void ZucksInterstitialShow() { Say("ZucksInterstitialShow"); }
	public void GoodAdShow() { Say("GoodAdShow"); }
	public void BannerShow(string name) { Say("BannerShow", name); }
	public void BannerHide(string name) { Say("BannerHide", name); }
	public void NendBannerHide(string name) { Say("NendBannerHide", name); }
	public void RectangleShow(string name) { Say("RectangleShow", name); }
	public void RectangleHide(string name) { Say("RectangleHide", name); }

	/// <summary>Plays a rewarded video; it is always watched to the end.</summary>
	public void UnityAdsShow()
	{
		Say("UnityAdsShow");
		UnityAdsUtility.Finish();
	}
}
