/*
 * Shows server-hosted hint pages in a native web view laid over the game. Awake creates the web
 * view, Start works out the top margin from this object's screen position, and Show loads the page
 * for the pressed hint button, gated by stored unlock flags and a point balance. Visibility lives
 * in a static flag shared by all instances and is mirrored to the web view and an optional frame.
 * Optional show and hide coroutines let callers animate around it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(WebViewObject))]

public class HintWebView : MonoBehaviour
{
	WebViewObject webviewobj;
	bool isinit;
	int top;

	[SerializeField]
	bool isanswer;

	[SerializeField]
	string hint_mode;

	[SerializeField]
	GameObject frame;

	public Func<IEnumerator> show_delegate;
	public Func<IEnumerator> hide_delegate;


	// Use this for initialization
	void Awake ()
	{

		webviewobj = gameObject.GetComponent<WebViewObject> ();
		if (webviewobj != null) {
			// The callback only logs messages that the page sends from JavaScript.
			webviewobj.Init (msg => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));	
			});
		}
		if (frame != null) {
			frame.SetActive (false);
		}



	}

	// Use this for initialization
	void Start ()
	{
		// The native view needs its margin in screen pixels measured from the top. An object at
		// screen y 1500.3 on a 1920-pixel-tall screen gives ceil(419.7) = 420. This requires a
		// camera tagged "UICamera".
		Camera pCamera = GameObject.FindGameObjectWithTag ("UICamera").GetComponent<Camera> ();
		Vector3 wordpos = pCamera.WorldToScreenPoint (transform.position);
		top = Mathf.CeilToInt (Screen.height - wordpos.y);
	}

	/// <summary>
	/// The flag is static, so every HintWebView reads and writes the same visibility.
	/// </summary>
	public static  bool IsView{ get; private set; }

	public bool IsVisibility {
		get{ return IsView; }
		set{ 
			IsView = value;

			if (webviewobj != null) {
				webviewobj.SetVisibility (value);
			} else {
				// Without a web view the flag is forced back to false, which keeps the frame below
				// hidden.
				IsView = false;
				Debug.LogWarning ("HintWebView---->WebViewObject Err!!");
			}

			if (frame != null) {
				frame.SetActive(IsView);
			}
		}
	}


	public void Init (int id)
	{
		
	
		if (webviewobj != null) {
			// isinit makes Init load only once per instance, and it is set before SetMargins so a
			// failed margin call does not cause a reload. Margins are set only here, so Show
			// depends on Init having run for the offset.
			if (!isinit) {
				try {
					String url = PublicMethod.StringBuild (
						ServerExamination.BaseURL, "/hint.php", "?os=", "android",
						"&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
						"&answer=" + hint_mode
					);
					webviewobj.LoadURLWithData (url);
					Debug.Log (url);
					try {
						isinit = true;
						webviewobj.SetMargins (0, top, 0, 0);

					} catch (Exception er) {
						Debug.LogWarning (PublicMethod.StringBuild ("HintWebView---->Init SetMargins Err!!\n", er.Message));
					}
				} catch (Exception er) {
					Debug.LogWarning (PublicMethod.StringBuild ("HintWebView---->Init LoadURLWithData Err!!\n", er.Message));

				}

			}

		} 
	}

	public void Show(GameObject hint_btn){

		// The pressed button's name selects the page. The first hint opens freely. The second hint
		// opens if already unlocked for this stage or if Point is at least 1, and the answer
		// likewise with at least 2. Any other name does nothing.
		if (hint_btn.name	== "Btn_Hint_01") {
			hint_mode = "hint1";
			String url = PublicMethod.StringBuild (
				ServerExamination.BaseURL, "/hint.php", "?os=", "android",
				"&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
				"&answer=" + hint_mode
			);
			webviewobj.LoadURLWithData (url);
			IsVisibility = true;

			AdManager.Instance.RectangleHide (string.Empty); //シネマコン広告を非表示

			if (show_delegate != null) {
				StartCoroutine (IShowEventStart ());
			}
		} else if (hint_btn.name == "Btn_Hint_02") {
			if (PlayerPrefs.GetString ("Hint_St" + GameManager.stage_num, "off") == "on") {
				hint_mode = "hint2";
				String url = PublicMethod.StringBuild (
					ServerExamination.BaseURL, "/hint.php", "?os=", "android",
					"&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
					"&answer=" + hint_mode
				);
				webviewobj.LoadURLWithData (url);
				IsVisibility = true;
				AdManager.Instance.RectangleHide (string.Empty); //シネマコン広告を非表示

				if (show_delegate != null) {
					StartCoroutine (IShowEventStart ());
				}
			} else if (PlayerPrefs.GetInt ("Point", 0) >= 1) {
				// Invoke writes this stage's unlock flag 0.1 seconds later; from then on the
				// stored "on" branch opens the page without checking points.
				Invoke ("InvokeSetHint", 0.1f);

				hint_mode = "hint2";
				String url = PublicMethod.StringBuild (
					ServerExamination.BaseURL, "/hint.php", "?os=", "android",
					"&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
					"&answer=" + hint_mode
				);
				webviewobj.LoadURLWithData (url);
				IsVisibility = true;
				AdManager.Instance.RectangleHide (string.Empty); //シネマコン広告を非表示

				if (show_delegate != null) {
					StartCoroutine (IShowEventStart ());
				}
			}
		} else if (hint_btn.name == "Btn_Answer") {
			if (PlayerPrefs.GetString ("Answer_St" + GameManager.stage_num, "off") == "on") {
				hint_mode = "answer";
				String url = PublicMethod.StringBuild (
					ServerExamination.BaseURL, "/hint.php", "?os=", "android",
					"&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
					"&answer=" + hint_mode
				);
				webviewobj.LoadURLWithData (url);
				IsVisibility = true;
				AdManager.Instance.RectangleHide (string.Empty); //シネマコン広告を非表示

				if (show_delegate != null) {
					StartCoroutine (IShowEventStart ());
				}
			} else if (PlayerPrefs.GetInt ("Point", 0) >= 2) {
				Invoke ("InvokeSetAnswer", 0.1f);

				hint_mode = "answer";
				String url = PublicMethod.StringBuild (
					ServerExamination.BaseURL, "/hint.php", "?os=", "android",
					"&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff",
					"&answer=" + hint_mode
				);
				webviewobj.LoadURLWithData (url);
				IsVisibility = true;
				AdManager.Instance.RectangleHide (string.Empty); //シネマコン広告を非表示

				if (show_delegate != null) {
					StartCoroutine (IShowEventStart ());
				}
			}

		}



	}

	IEnumerator IShowEventStart(){

		// Runs the caller's show coroutine after the page has been made visible.
		yield return StartCoroutine (show_delegate ());

	}

	public void Hide(){
		StartCoroutine (IHideEventStart ());
	}

	IEnumerator IHideEventStart(){

		if (hide_delegate != null) {
			// The hide coroutine completes before the view is hidden, so a closing animation plays
			// over the still-visible page.
			yield return StartCoroutine (hide_delegate ());
		} 

		IsVisibility = false;

	}
	void InvokeSetHint(){
		PlayerPrefs.SetString ("Hint_St" + GameManager.stage_num, "on");
	}
	void InvokeSetAnswer(){
		PlayerPrefs.SetString ("Answer_St" + GameManager.stage_num, "on");
	}




}
