/*
 * Keeps the player's point balance in PlayerPrefs under "Point". Hints and answers spend from it,
 * and each finished or skipped Unity Ads video adds 10. Every change rewrites the menu label as
 * "×" followed by the balance.
 */
using UnityEngine;

public class PointManager : MonoBehaviour
{
	public void InitSetting()
	{
		MovieAdCheck();
		MovieAdSkip();
	}

	public void Change(int val)
	{
		// A missing key counts as 0; val may be negative.
		int point = PlayerPrefs.GetInt("Point",0);
		point+=val;
		PlayerPrefs.SetInt("Point",point);
	}

	public void Hint02_Point()
	{
		// Spends 1 point only when this stage's hint flag is not "on" and the balance covers it;
		// otherwise nothing changes.
		if( PlayerPrefs.GetString("Hint_St" + GameManager.stage_num,"off") != "on" &&
			PlayerPrefs.GetInt("Point",0)>=1)
			{
				Change(-1);
				GameManager.manager.ui.menu.point.text="×"+PlayerPrefs.GetInt("Point",0);
			}
	}

	public void Answer_Point()
	{
		// Same rule as the hint, but the answer costs 2 points.
		if( PlayerPrefs.GetString("Answer_St" + GameManager.stage_num,"off") != "on" &&
			PlayerPrefs.GetInt("Point",0)>=2)
			{
				Change(-2);
				GameManager.manager.ui.menu.point.text="×"+PlayerPrefs.GetInt("Point",0);
			}
	}

	public void MovieAdCheck()
	{
		UnityAdsUtility.SetUnityAdsEventFinished(UnityAdsEventFinished);
	}

	void UnityAdsEventFinished()
	{
		Change(10);
		GameManager.manager.ui.menu.point.text="×"+PlayerPrefs.GetInt("Point",0);
	}

	public void MovieAdSkip()
	{
		UnityAdsUtility.SetUnityAdsEventSkipped(UnityAdsEventSkipped);
	}

	void UnityAdsEventSkipped()
	{
		Change(10);
		GameManager.manager.ui.menu.point.text="×"+PlayerPrefs.GetInt("Point",0);
	}
}
