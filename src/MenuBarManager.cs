/*
 * Toggles MenuBg from a button. Opening hides the ad objects that the saved adEnable layout uses,
 * and closing shows them again; both go through messages to the BarManager object.
 */
using UnityEngine;

public class MenuBarManager : MonoBehaviour {
	
	public tk2dSprite MenubarSprite;
	public bool MenubarFlg;
	public tk2dSprite MenubarBtnSprite;
	public GameObject MenuBg;
	public GameObject AdWebViewIcon;
	public GameObject AdHeaderBanner;
	public GameObject BarManager;
	public int AdState;

	// Use this for initialization
	void Start () {
		//バナー広告CPCの情報を取得
		AdState = PlayerPrefs.GetInt("adEnable");
		// The button's collider is enabled only 13 seconds after Start.
		Invoke ("BtnColliderStart", 13);
	}

	void BtnColliderStart(){
		GetComponent<Collider> ().enabled = true;
	}

	void OnMouseDown() {
		if(!MenubarFlg){
			
			// AdState was read once in Start. Any value of 1 or more hides the icon, 1 and 3 hide
			// the top ad, and 2 and 3 hide the bottom ad.
			if(AdState >= 1){
				BarManager.SendMessage ("AdWEbViewIconOff");				
			}
			if(AdState == 1 || AdState == 3){
				BarManager.SendMessage("AdViewTopOff");
			}
			if(AdState == 2 || AdState == 3){
				BarManager.SendMessage("AdViewBottomOff");
			}
						
			MenubarBtnSprite.GetComponent<Collider> ().enabled = false;
			MenubarBtnSprite.color = new Color (MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 1.0f);
			MenuBg.SetActive (true);
			MenubarFlg = true;
		}else if(MenubarFlg){
			
			if(AdState >= 1){
				BarManager.SendMessage ("AdWEbViewIconOn");
			}
			if(AdState == 1 || AdState == 3){
				BarManager.SendMessage("AdViewTopOn");
			}
			if(AdState == 2 || AdState == 3){
				BarManager.SendMessage("AdViewBottomOn");
			}
			
			// Both branches disable the button sprite's collider; an open menu shows the sprite at
			// full alpha, a closed one at 0.265.
			MenubarBtnSprite.GetComponent<Collider> ().enabled = false;
			MenubarBtnSprite.color = new Color (MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 0.265f);
			MenuBg.SetActive (false);
			MenubarFlg = false;
		}
	}
}
