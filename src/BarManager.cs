/*
 * Lays out the bottom tool bar and the ad views for the ad layout saved in PlayerPrefs under
 * adEnable, then shows or hides those ad objects on request. Start reads the saved tool margin and
 * runs AdGo once. AdGo measures the top edge of the NendAdBanner sprite, reports it to Toolarea
 * outside StageSelect, and places objects at screen edges converted to world points. The other
 * methods are message targets that forward VisibilityOn or VisibilityOff to the ad objects, either
 * by adEnable or for all of them.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {

	public GameObject BottomBar;
	public GameObject AdWebViewIcon;
	public GameObject AdViewTop;
	public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	public GameObject Toolarea;

	public float tool_margin;

	public Vector3 BottomPos;
	public Vector3 AdViewBottomPos;
	public float BottomPos_y = 0;
	private float AdViewTop_pos_z;
	private Vector3 AdViewTop_pos;


	void Awake(){

	}

	// Use this for initialization
	void Start () {
		// Vertical offset added above the banner edge in layouts 2 and 3; it is 0 when nothing has
		// been saved.
		tool_margin = PlayerPrefs.GetFloat ("toolPos", 0);

		AdGo ();
	}

	void AdGo(){
		NendAdBanner = GameObject.Find ("NendAdBanner");
		tk2dSprite adtk = NendAdBanner.GetComponent<tk2dSprite>();
		// BottomPos_y is the world y of the banner sprite's upper renderer bound, where content
		// above a bottom banner may start.
		BottomPos_y = adtk.GetComponent<Renderer>().bounds.max.y;

		// Toolarea receives this height in every scene except StageSelect.
		if(Application.loadedLevelName != "StageSelect"){
			Toolarea.SendMessage ("AdAreaGet", BottomPos_y);
		}

		Debug.Log ("adEnable" +PlayerPrefs.GetInt ("adEnable"));

		// Layout 0 places only the bottom bar at the screen's bottom centre. Layout 1 adds the top
		// ad view. Layout 2 lifts the bottom bar above the banner and puts the bottom ad view at
		// the screen bottom. Layout 3 does both. Any other value positions and starts nothing.
		switch(PlayerPrefs.GetInt ("adEnable")){
		case 0:
			BottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, 0, 0));
			BottomBar.transform.position = new Vector3 (BottomPos.x, BottomPos.y, BottomBar.transform.position.z);	
			break;
		case 1:
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			// The Vector2 becomes a point with z 0, so the z saved just above is put back and the
			// view keeps its depth.
			AdViewTop_pos = Camera.main.ScreenToWorldPoint (new Vector2(Screen.width*0.5f, Screen.height));
			AdViewTop.transform.position = new Vector3 (AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			
			BottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, 0, 0));
			BottomBar.transform.position = new Vector3 (BottomPos.x, BottomPos.y, BottomBar.transform.position.z);

			AdViewTop.SendMessage ("DispStart");
			AdWebViewIcon.SendMessage ("AdcpcDisp");
			break;
		case 2:
            // BottomPos_y is turned into a screen y and back, so the bar gets the screen's
            // horizontal centre at the banner's height; tool_margin is then added.
            BottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, Camera.main.WorldToScreenPoint (new Vector3 (0, BottomPos_y, 0)).y, 0));
			BottomBar.transform.position = new Vector3 (BottomPos.x, BottomPos.y+tool_margin, BottomBar.transform.position.z);	

			AdViewBottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, 0, 0));
			AdViewBottom.transform.position = new Vector3 (AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);
			
			AdViewBottom.SendMessage ("DispStart");
			AdWebViewIcon.SendMessage ("AdcpcDisp");
			break;
		case 3:
			BottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, Camera.main.WorldToScreenPoint (new Vector3 (0, BottomPos_y, 0)).y, 0));
			BottomBar.transform.position = new Vector3 (BottomPos.x, BottomPos.y+tool_margin, BottomBar.transform.position.z);	
			
			AdViewTop_pos_z = AdViewTop.transform.position.z;
			AdViewTop_pos = Camera.main.ScreenToWorldPoint (new Vector2(Screen.width*0.5f, Screen.height));
			AdViewTop.transform.position = new Vector3 (AdViewTop_pos.x, AdViewTop_pos.y, AdViewTop_pos_z);
			
			AdViewBottomPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * 0.5f, 0, 0));
			AdViewBottom.transform.position = new Vector3 (AdViewBottomPos.x, AdViewBottomPos.y, AdViewBottom.transform.position.z);
			
			AdViewTop.SendMessage ("DispStart");
			AdViewBottom.SendMessage ("DispStart");
			AdWebViewIcon.SendMessage ("AdcpcDisp");
			break;
		}	
	}

	/// <summary>
	/// AdOn also shows the web view icon for layouts 1–3, but AdOff leaves the icon as it is.
	/// </summary>
	void AdOn(){
		switch(PlayerPrefs.GetInt ("adEnable")){
		case 1:
			AdWebViewIcon.SendMessage ("VisibilityOn");
			AdViewTop.SendMessage ("VisibilityOn");			
			break;
		case 2:
			AdWebViewIcon.SendMessage ("VisibilityOn");
			AdViewBottom.SendMessage ("VisibilityOn");			
			break;
		case 3:
			AdWebViewIcon.SendMessage ("VisibilityOn");
			AdViewTop.SendMessage ("VisibilityOn");
			AdViewBottom.SendMessage ("VisibilityOn");			
			break;
		}	
	}

	void AdOff(){
		switch(PlayerPrefs.GetInt ("adEnable")){
		case 1:
			AdViewTop.SendMessage ("VisibilityOff");
			break;
		case 2:
			AdViewBottom.SendMessage ("VisibilityOff");
			break;
		case 3:
			AdViewTop.SendMessage ("VisibilityOff");
			AdViewBottom.SendMessage ("VisibilityOff");
			break;
		}	
	}

	/// <summary>
	/// AdDisplayOn and AdDisplayOff ignore adEnable and message all three ad objects.
	/// </summary>
	void AdDisplayOn(){
		AdViewTop.SendMessage ("VisibilityOn");
		AdViewBottom.SendMessage ("VisibilityOn");
		AdWebViewIcon.SendMessage ("VisibilityOn");
	}

	void AdDisplayOff(){
		AdViewTop.SendMessage ("VisibilityOff");
		AdViewBottom.SendMessage ("VisibilityOff");
		AdWebViewIcon.SendMessage ("VisibilityOff");
	}
	
	/// <summary>
	/// Single-object toggles, which MenuBarManager sends by name through SendMessage.
	/// </summary>
	void AdWEbViewIconOn(){
		AdWebViewIcon.SendMessage ("VisibilityOn");
	}
	void AdViewBottomOn(){		
		AdViewBottom.SendMessage ("VisibilityOn");	
	}
	void AdViewTopOn(){
		AdViewTop.SendMessage ("VisibilityOn");
	}
	
	void AdWEbViewIconOff(){
		AdWebViewIcon.SendMessage ("VisibilityOff");
	}
	void AdViewBottomOff(){		
		AdViewBottom.SendMessage ("VisibilityOff");	
	}
	void AdViewTopOff(){
		AdViewTop.SendMessage ("VisibilityOff");
	}
}
