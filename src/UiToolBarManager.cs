using UnityEngine;

public class UiToolBarManager : MonoBehaviour {
	GameObject FooterBannerBase;
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;
	UIAnchor BottomToolBarAnchor;
	UIAnchor BottomCursorBarAnchor;

	void Awake(){
		int PixelPos = PlayerPrefs.GetInt("toolpos",0);
		int CursorPos = PlayerPrefs.GetInt("cursorpos",0);
	
		BottomToolbar = GameObject.Find("BottomToolbar");
		BottomCursorbar = GameObject.Find("BottomCursorbar");
		TopToolBar = GameObject.Find("TopToolbar");
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		BottomToolBarAnchor = GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>();
		BottomCursorBarAnchor = GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>();

		
		Vector3 pos1 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 0));
		FooterBannerBase.transform.position = new Vector3(pos1.x, pos1.y, FooterBannerBase.transform.position.z);
		
		Vector3 FooterBannerBaseHeight =Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"), 0));

		BottomToolBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer>().bounds.max.y - FooterBannerBase.GetComponent<Renderer>().bounds.min.y  + PixelPos;
		BottomCursorBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer>().bounds.max.y - FooterBannerBase.GetComponent<Renderer>().bounds.min.y  + CursorPos;

		Vector3 pos3 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
		TopToolBar.transform.position = new Vector3(pos3.x, pos3.y, TopToolBar.transform.position.z);
		Debug.Log(FooterBannerBase.transform.localPosition);

	}
	// Use this for initialization
	void Start () {
		#if UNITY_WEBPLAYER
		Debug.Log(Camera.main.WorldToScreenPoint(BottomToolbar.transform.localPosition));
		Debug.Log(Camera.main.WorldToScreenPoint(FooterBannerBase.transform.localPosition));
		#endif
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
