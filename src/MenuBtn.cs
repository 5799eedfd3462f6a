/*
 * Leaves the current scene for Title or StageSelect one second after HomeBtnGo or SelectBtnGo is
 * started.
 */
using UnityEngine;
using System.Collections;

public class MenuBtn: MonoBehaviour {

	public GameObject HomeBtn;
	public GameObject SelectBtn;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator HomeBtnGo(){
		yield return new WaitForSeconds(1.0f);
		menumove (true);
	}

	IEnumerator SelectBtnGo(){
		yield return new WaitForSeconds(1.0f);
		menumove (false);
	}

	void menumove(bool HomeBtnflg){
		// The Master object is destroyed first; outside Collection, AdWebViewIcon is sent
		// iconDestory before the load.
		Destroy (GameObject.Find ("/Master"));
		if(Application.loadedLevelName == "Collection"){
			Application.LoadLevel ("Title");
		} else {
			GameObject.Find ("AdWebViewIcon").SendMessage ("iconDestory");
			if (HomeBtnflg) {
				Application.LoadLevel ("Title");
			} else if (!HomeBtnflg) {
				Application.LoadLevel ("StageSelect");
			}
		}
	}

	void Gohomesean(){
		Application.LoadLevel ("Title");
	}
}
