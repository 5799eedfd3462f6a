/*
 * Plays the door sound and sets an open-door sprite once Flg has set the clear flag. Otherwise it
 * sets the character face to serifu_chara_bad and sends UpScreen with SerifuUp to BtnManager.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {

	GameObject Manager;
	GameObject BtnManager;
	GameObject ClearObj;

	CharacterManager CM;

	bool ClearFlg;
	public tk2dSprite DoorSprite;
	int StageNo;

	// Use this for initialization
	void Start () {
		// The stage number is everything after the first two characters of the scene name;
		// int.Parse throws if that part is not numeric.
		StageNo = int.Parse (Application.loadedLevelName.Substring(2));
		Manager = GameObject.Find ("Manager");
		BtnManager = GameObject.Find ("BtnManager");
		ClearObj = GameObject.Find ("ClearObj");
		CM = GameObject.Find ("CharacterManager").GetComponent<CharacterManager> ();
		DoorSprite = GameObject.Find ("Door").GetComponent<tk2dSprite>();
	}

	public void Flg(bool clearstat){
		if (!clearstat) {
			ClearFlg = false;
		} else if (clearstat) {
			ClearFlg = true;
		}
	}

	/// <summary>
	/// When cleared, this object's collider is switched off and stage 30 gets its own sprite.
	/// ClearObj's collider is enabled only after a 0.5 s wait.
	/// </summary>
	IEnumerator DoorMove(){
		if (ClearFlg) {
			Singleton<SoundManager>.Instance.PlaySE ("ドアが開く音");
			GetComponent<Collider> ().enabled = false;
			if(StageNo == 30){
				DoorSprite.SetSprite ("30_door_open");
			} else {
				DoorSprite.SetSprite ("2_door_open");
			}
			if(GameObject.Find ("Stage/Bg2/Bg2_Wall/TenkeySS")){
				GameObject.Find ("Stage/Bg2/Bg2_Wall/TenkeySS").SetActive (false);
			}
			yield return new WaitForSeconds (0.5f);

			ClearObj.GetComponent<Collider> ().enabled = true;
		} else if (!ClearFlg) {
			CM.CharaFaceChange ("serifu_chara_bad");
			BtnManager.SendMessage ("UpScreen", "SerifuUp");
		}
	}
}
