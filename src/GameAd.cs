/*
 * Extends AdManager with the game's interstitial choices. Each show method checks the
 * InterstitialType flags and calls the show method of every network whose flag is set.
 */
using UnityEngine;


public class GameAd : AdManager
{


	public virtual void MoreAppShow ()
	{
		//Preapareが終わっているものがあれば実行
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.UnityAds)) {
			// The exclusion flag is set only when this flag is present, but the interstitial on
			// the next line is shown either way.
			AdManager.IsExclusion = true;
		}
		NendInterstitialShow();
	}

	public override void FullScreenAdShow ()
	{
		//Preapareが終わっているものがあれば実行
		base. FullScreenAdShow ();
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Nend)) {
			NendInterstitialShow();
		}

		// These two flags are checked as a pair: one network's interstitial or its text popup runs
		// only when exactly one of them is set, and neither runs when both are.
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && !InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText)) {
			ImobileInterstitialShow();
		} 
		if (!InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText)) {
			ImobileTextPopupShow ();
		} 

		if (InterstitialType.HasFlag(AdType.AdInterstitialType.UnityAds)) {
			UnityAdsShow();
		}

		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Zucks)) {
			ZucksInterstitialShow();
		}
	}
}
