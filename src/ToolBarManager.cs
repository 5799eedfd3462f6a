using UnityEngine;

public class ToolBarManager : MonoBehaviour
{
	GameObject FooterBannerBase;
	GameObject HeaderBannerBase;
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;
	UIAnchor UiBottomToolBarAnchor;

	void Awake(){
		int PixelPos = PlayerPrefs.GetInt("toolpos",0);
		int CursorPos = PlayerPrefs.GetInt("cursorpos",0);
	
		BottomToolbar = GameObject.Find("BottomToolbar");
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		HeaderBannerBase = GameObject.Find("HeaderBannerBase");

		
		Vector3 pos1 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
		FooterBannerBase.transform.position = new Vector3(pos1.x, pos1.y, FooterBannerBase.transform.position.z);

		Vector3 pos2 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
		HeaderBannerBase.transform.position = new Vector3(pos2.x, pos2.y, 0);
		
		Vector3 FooterBannerBaseHeight =Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"), 0));
		Vector3 pos3 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
		Debug.Log(FooterBannerBase.transform.localPosition);
	}
	// Use this for initialization
	void Start(){
		#if UNITY_WEBPLAYER
		Debug.Log(Camera.main.WorldToScreenPoint(BottomToolbar.transform.localPosition));
		Debug.Log(Camera.main.WorldToScreenPoint(FooterBannerBase.transform.localPosition));
		#endif	
	}
}
