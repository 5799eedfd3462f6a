/*
 * Opens outside links from menu buttons: the store review page, a mail draft for bug reports and a
 * more-apps page. Start loads the store URL from PlayerPrefs and prepares the mail subject. Each
 * Pre handler sets AdManager.IsExclusion when ads are on and then calls ReviewAction.
 */
using UnityEngine;


public class Review : MonoBehaviour
{

	public string email="None";
	public string subject;

	string StorURL;
	string AsobiURL;
	int ReviewDispNum;
	void Start ()
	{
		ReviewDispNum = PlayerPrefs.GetInt ("reviewdisp", 0);
		StorURL = PlayerPrefs.GetString ("reviewurl", "http://review.example/app");

		email = "support@mail.example";
		subject = "大正ロマン：不具合報告"; //（※）「件名」で日本語を使う場合、WWW.EscapeURL()関数を使って文字列をエスケープしてください。
		// EscapeURL encodes spaces as "+", which mail clients would show literally, so they are
		// turned into "%20" for the mailto link.
		subject = WWW.EscapeURL (subject).Replace("+", "%20");
		subject += "ver102";
		//strブラウザを開く為のURL
		AsobiURL = "http://apps.example/more";

	}

	public void PreReview ()
	{
		if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
		AudioController.Play ("btn_menu");
		ReviewAction ("Review");
	}

	public void PreReport ()
	{
		if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
		AudioController.Play ("btn_menu");
		ReviewAction ("Report");
	}

	public void PreAsobi ()
	{
		if (AdManager.IsAd) {
			AdManager.IsExclusion = true;
		}
		ReviewAction ("Asobi");
	}
	

	void ReviewAction (string menu)
	{
		switch (menu) {
		case "Review" :
			{
				//レビュー実施直前に起動して、フラグを立てておく
				if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
						PlayerPrefs.SetInt ("ReviewFin", 1);
					Application.OpenURL (StorURL);									
				} else if (PlayerPrefs.GetInt ("ReviewFin") == 1) {
					Application.OpenURL (StorURL);			
				}
	
	
			}
		break;
		case "Report" :
			{
				Application.OpenURL ("mailto:" + email + "?subject=" + subject);
			break;
			}
		case "Asobi" :
			{
				Application.OpenURL (AsobiURL);
			break;
			}
		}
	}


}
