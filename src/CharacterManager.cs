/*
 * Shows dialogue speakers. CharaOn opens the dialogue or hint frame, CharaSelect picks which
 * character body and name plate to show, and CharaFaceChange swaps the face sprite. One string
 * drives both steps, so "woman_smile" picks the speaker by substring match and the face by exact
 * match. The PlayerPrefs key CharacterView (default "On") gates every body and face change, while
 * the name plates are shown regardless.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	
	/// <summary>
	/// Inspector-set references for one character: the body object that is toggled on and off, the
	/// face object holding a UISprite, and the text shown on the name plate.
	/// </summary>
	[System.Serializable]
	public struct Parameter
	{
		public GameObject chara_body;
		public GameObject chara_face;
		public string chara_name;
	}
	
	public Parameter woman;
	public Parameter villian;
	public Parameter maid;
	public Parameter hint;
	
	public void CharaOn(string character,string position){
		
		//セリフ枠の表示
		UIManager.Tool tool = GameManager.manager.ui.tool;
				
		// Names containing "hint_" use the hint frame; every other name, "unknown" included, opens
		// the regular dialogue frame.
		if (character.Contains ("hint_")) {
			GameManager.manager.ui.hint_frame.SetActive (true);
		} else {
			tool.serifu_frame.SetActive(true);
		}
		
		CharaSelect(character,position);
		
		if(PlayerPrefs.GetString("CharacterView","On") == "On"){
			CharaFaceChange(character);
		}
		
	}
	
	/// <summary>
	/// Only the dialogue frame is hidden; character bodies and the hint frame keep their state.
	/// </summary>
	public void CharaOff(){
		
		//セリフ枠の表示
		UIManager.Tool tool = GameManager.manager.ui.tool;
		tool.serifu_frame.SetActive(false);

	}
	
	/// <summary>
	/// Only "all" does anything; any other argument leaves every body as it is.
	/// </summary>
	public void CharaSprtOff(string chara = "all"){
		
		//全員消失
		if(chara == "all"){
			woman.chara_body.SetActive(false);
			villian.chara_body.SetActive(false);
			maid.chara_body.SetActive(false);
		}
			
	}
	
	//キャライベント//
	public void CharaSelect (string chara_name,string pos){


		// Names containing "unknown" skip this, so the previous speaker's body stays on screen.
		if(!chara_name.Contains("unknown")){
			Debug.Log (chara_name);
			CharaSprtOff ("all" );
		}
		
		// Frame 0 is used for woman, frame 1 for both villian and maid.
		GameObject woman_frame = GameManager.manager.ui.tool.name_frame[0];
		GameObject other_frame = GameManager.manager.ui.tool.name_frame[1];
		
		//UILabel For Woman
		UILabel woman_label = GameManager.manager.ui.tool.name_label [0].GetComponent<UILabel> ();
		//UILabel For Villian
		UILabel other_label = GameManager.manager.ui.tool.name_label [1].GetComponent<UILabel> ();

		//誰かが話してる場合
		woman_frame.SetActive(false);
		// Both plates are turned off first, so at most one is visible after the checks below. The
		// checks run in the order woman, villian, maid, so a name containing more than one of
		// these takes the first match; villian and maid share plate 1.
		other_frame.SetActive(false);
		

		//セリフ出演者によっての名前表示
		if (chara_name.Contains("woman"))
		{

			if(PlayerPrefs.GetString("CharacterView","On") == "On"){
				woman.chara_body.SetActive(true);
			}
			woman_frame.SetActive(true);
			woman_label.text = woman.chara_name;
			
		}else 
		if (chara_name.Contains("villian"))
		{
			
			if(PlayerPrefs.GetString("CharacterView","On") == "On"){
				villian.chara_body.SetActive(true);
			}
			
			
			other_frame.SetActive(true);
			other_label.text = villian.chara_name;
		
		}else 
		
		if (chara_name.Contains("maid"))
		{
			
		//縁談中のウエイトレス
			if(PlayerPrefs.GetString("CharacterView","On") == "On"){
				maid.chara_body.SetActive(true);
			}
			other_frame.SetActive(true);
			other_label.text = maid.chara_name;
				
		}else {
			
			// Names matching none of the three, such as the "unknown" and "hint_" names, only log
			// here. Their plates are set, if at all, by CharaFaceChange, which runs only while
			// CharacterView is "On".
			Debug.Log("Error Dont Select Charactor");
			
		}

		CharaPosition(pos);
		
	}
	
	public void CharaPosition(string pos){
		
		switch (pos){
			
		//LeftSide 左側//
		case "Left" :
			break;
			
		//RightSide 右側//
		case "Right" :
			break;
			
		//Center 中央//
		case "Center" :
			break;
		}
	}
	
	//表情変更//
	public void CharaFaceChange(string facename){
			


		// All four face components are fetched up front, so every Parameter's chara_face must be
		// assigned even when only one character's face is changing.
		UISprite wface = woman.chara_face.GetComponent<UISprite> ();
		UISprite vface = villian.chara_face.GetComponent<UISprite> ();
		UISprite mface = maid.chara_face.GetComponent<UISprite> ();
		UISprite hface = hint.chara_face.GetComponent<UISprite> ();
		
		//Facenameによる表情変更
		switch(facename)
		{
			//非表示
		case "woman_non": {
				// A "_non" suffix hides that character's body instead of changing a face.
				woman.chara_body.SetActive (false);
				break;
			}
			//少女１番
		case "woman_censure": {

				wface.spriteName = "characters_moderngirl_censure";
				break;
			}
			
		case "woman_serious": {
					wface.spriteName = "characters_moderngirl_serious";
				break;
			}
			
		case "woman_silence": {
					wface.spriteName = "characters_moderngirl_silence";
				break;
			}
			
		case "woman_smile": {
					wface.spriteName = "characters_moderngirl_smile";
				break;
			}
			
		case "woman_surprise": {
				wface.spriteName = "characters_moderngirl_surprise";
				break;
			}		
			
		case "woman_think": {
					wface.spriteName = "characters_moderngirl_think";
				break;
			}
			
			//青年１番
		case "villian_non": {
				villian.chara_body.SetActive (false);
				break;
			}
		case "villian_censure": {
					vface.spriteName = "characters_man_gu";
				break;
			}
		case "villian_serious": {
						vface.spriteName = "characters_man_uguu";
				break;
			}
		case "villian_silence": {
					vface.spriteName = "characters_man_guwa";
				break;
			}
		case "villian_smile": {
					vface.spriteName = "characters_man_mu";
				break;
			}
		case "villian_surprise": {
					vface.spriteName = "characters_man_serious";
				break;
			}
						
		//ウエイトレス
		case "maid_non": {
				maid.chara_body.SetActive (false);
				break;
			}
			
		case "maid_smile": {
					mface.spriteName = "characters_waitress_smile";
				break;
			}
			
		case "maid_star": {
					mface.spriteName = "characters_waitress_star";
				break;
			}
		
		case "maid_think": {
					mface.spriteName = "characters_waitress_think";
				break;
			}


			
			

		//hint_ギャッセン氏
		case "hint_smile": {
					// The hint faces reuse the maid's sprite names, applied to the hint
					// character's own face sprite.
					hface.spriteName = "characters_waitress_smile";
				break;
			}
			
		case "hint_star": {
					hface.spriteName = "characters_waitress_star";
				break;
			}
		
		case "hint_think": {
					hface.spriteName = "characters_waitress_think";
				break;
			}
		
			
		case "unknown": {
				// "unknown" reopens plate 0, which CharaSelect left hidden, with placeholder text;
				// "unknown_b" does the same on plate 1.
				GameManager.manager.ui.tool.name_frame[0].SetActive(true);
				GameManager.manager.ui.tool.name_label [0].GetComponent<UILabel> ().text = "???";
				break;
			}
			
		case "unknown_b": {
				GameManager.manager.ui.tool.name_frame[1].SetActive(true);
				GameManager.manager.ui.tool.name_label [1].GetComponent<UILabel> ().text = "上司";
				break;
			}	
		
		// Any other name, including speaker names with no listed face, leaves every sprite
		// unchanged.
		default :
		
		break;
			
				
		}
	
		
	}

}
